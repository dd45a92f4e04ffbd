using System.IO;
using InstallerWpfApp.Properties;

namespace InstallerWpfApp.Source
{
    /// <summary>
    /// Reports the free space of the install volume once for each change in volume or free byte
    /// count.
    /// </summary>
    internal static class DriveSpace
    {
        // This is used for history in ShouldSendFreeSpaceImpression to avoid sending
        // multiple notifications for the same volume if the user modifies install path.
        private static string previousReportedVolume_ = null;
        private static long previousReportedFreeBytes_ = -1;

        /// <summary>
        /// Returns false on any exception, including an empty path or a missing drive.
        /// </summary>
        private static bool GetFreeSpaceBytes(string path, out string volume, out long freeBytes)
        {
            volume = null;
            freeBytes = -1;
            try
            {
                // DriveInfo expects a volume path. Completely arbitrarily strings are invalid.
                volume = Directory.GetDirectoryRoot(path);

                var di = new DriveInfo(volume);
                freeBytes = di.AvailableFreeSpace;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool ShouldSendFreeSpaceImpression(string volume, long freeBytes)
        {
            // A new free-byte count on the same volume also counts as a change, so repeated calls
            // can send again.
            if (previousReportedVolume_ != volume || previousReportedFreeBytes_ != freeBytes)
            {
                return true;
            }
            return false;
        }

        internal static void MaybeSendFreeSpaceImpression(string installPath)
        {
            string volume;
            long freeBytes;
            if (!GetFreeSpaceBytes(installPath, out volume, out freeBytes)) return;
            if (!ShouldSendFreeSpaceImpression(volume, freeBytes)) return;
            Impression.SendFreeSpaceImpression(freeBytes);
            // History is updated after the send, which swallows its own errors, so a failed
            // request still counts as reported.
            previousReportedVolume_ = volume;
            previousReportedFreeBytes_ = freeBytes;
        }
    }
}
