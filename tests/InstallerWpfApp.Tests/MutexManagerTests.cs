/*
 * Shows that the SingleAppInstancePerUser mutex held by one MutexManager refuses a second manager
 * in the same process until the first releases it.
 */
using InstallerWpfApp.Source;
using Xunit;

namespace InstallerWpfApp.Tests
{
    public class MutexManagerTests
    {
        [Fact]
        public void SecondManagerIsRefusedUntilTheFirstReleases()
        {
            var first = new MutexManager();
            var second = new MutexManager();
            try
            {
                Assert.True(first.TryAcquireMutex(MutexType.SingleAppInstancePerUser));
                Assert.False(second.TryAcquireMutex(MutexType.SingleAppInstancePerUser));

                first.ReleaseAllMutexes();
                Assert.True(second.TryAcquireMutex(MutexType.SingleAppInstancePerUser));
            }
            finally
            {
                // Releasing both in finally keeps a failed assertion from leaving the mutex held
                // for later tests. A second release on first must not throw.
                first.ReleaseAllMutexes();
                second.ReleaseAllMutexes();
            }
        }
    }
}
