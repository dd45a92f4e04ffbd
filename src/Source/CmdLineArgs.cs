/*
 * Collects command-line arguments of the form -key=value into a static dictionary that GetValue
 * reads. Parse must run first, because before that the dictionary is null and GetValue throws.
 */
using System;
using System.Collections.Generic;

namespace InstallerWpfApp.Source
{
    public static class CmdLineArgs
    {
        private static Dictionary<string, string> _keyValuePairs;

        public static string GetValue(string key)
        {
            string result;
            // An absent key leaves result null, so callers get null rather than an exception.
            _keyValuePairs.TryGetValue(key, out result);
            return result;
        }

        public static void Parse()
        {
            _keyValuePairs = new Dictionary<string, string>();
            string[] args = null;
            try
            {
                args = Environment.GetCommandLineArgs();
            }
            catch
            {
                // Just ignore it
            }

            if (null == args)
            {
                return;
            }

            // Starts at 1 because element 0 is the program path.
            for (int i = 1; i < args.Length; ++i)
            {
                string arg = args[i].Trim();
                if (!arg.StartsWith("-"))
                {
                    continue;
                }
                int pos = arg.IndexOf('=');
                // Skips arguments with no '=' and ones with an empty value. For example,
                // "-lang=it" gives key "lang" and value "it", while "-lang=" is ignored.
                if (pos <= 0 || pos == arg.Length - 1)
                {
                    continue;
                }
                string key = arg.Substring(1, pos - 1);
                string value = arg.Substring(pos + 1);
                // Add throws on a repeated key. Keys are case-sensitive, and the value keeps any
                // later '=' characters.
                _keyValuePairs.Add(key, value);
            }
        }
    }
}
