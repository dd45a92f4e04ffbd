// Stand-in for the maker's updater setup program (SWUpdaterSetup.exe), which can't be had here.
// It does only what OmahaSetup.Run relies on: "/install <args>" with non-empty args prints what
// it was given and exits 0; any other command line exits non-zero. It installs nothing.
using System;

namespace SWUpdaterSetup
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "/install" && args[1].Length > 0)
            {
                Console.WriteLine("install: " + args[1]);
                return 0;
            }

            Console.Error.WriteLine("usage: SWUpdaterSetup /install \"<args>\"");
            return 1;
        }
    }
}
