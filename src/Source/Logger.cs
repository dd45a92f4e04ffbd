/*
 * Appends timestamped, thread-tagged lines to a single UTF-8 file under one lock. Init must be
 * called before any lines are written; it records the file once and deletes any existing copy.
 * With _enabled false, both methods return at once, so nothing is written.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace InstallerWpfApp.Source
{
    public static class Logger
    {
        private static bool _enabled = false;
        private static object _lock = new object();
        private static bool _initialized = false;
        private static string _file;

        public static void Init(string file)
        {
            if (!_enabled) return;
            lock (_lock)
            {
                // Repeated Init calls keep the first file name and do not delete the file again.
                if (_initialized) return;
                _file = file;
                if (File.Exists(file))
                    File.Delete(file);
                _initialized = true;
            }
        }

        public static void WriteLine(string str)
        {
            if (!_enabled) return;
            // Formats the line outside the lock, so the lock is held only for the file write;
            // lines logged before Init are dropped.
            string tmp = String.Format("[{0:yyyy-MM-dd HH:mm:ss:fff}] Thread [{1}]: {2}{3}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, str, Environment.NewLine);
            lock (_lock)
            {
                if (!_initialized) return;
                File.AppendAllText(_file, tmp, Encoding.UTF8);
            }
        }
    }
}
