/*
 * Checks that the embedded updater setup bytes form an executable that carries a file version, and
 * that the readme resource is non-empty text.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace InstallerWpfApp.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EmbeddedUpdaterSetupHasAFileVersionAndReadmeIsText()
        {
            // As App does for -verify=true: extract to a temp file and read its version.
            var setupExe = (byte[])Properties.Resources.ResourceManager.GetObject("SWUpdaterSetup");
            // FileVersionInfo reads only from a path, so the bytes go to a temp file, which
            // finally deletes even when the assertion fails.
            var fileName = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(fileName, setupExe);
                Assert.False(string.IsNullOrEmpty(FileVersionInfo.GetVersionInfo(fileName).FileVersion));
            }
            finally
            {
                File.Delete(fileName);
            }

            // The as cast gives null if readme is not stored as a string, which fails the check.
            Assert.False(string.IsNullOrEmpty(Properties.Resources.ResourceManager.GetObject("readme") as string));
        }
    }
}
