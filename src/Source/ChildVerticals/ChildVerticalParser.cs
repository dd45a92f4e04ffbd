/*
 * Reads the running program's file name once and pulls two keys from its words: a color key and a
 * vertical key. A lazily created single instance holds both keys. Its constructor parses the name
 * and swallows any failure, which leaves both keys at "". Both searches first strip the extension
 * and any part from the last '(' on, then take the first lower-cased space-separated word that
 * matches.
 */
using System.IO;
using System;

namespace InstallerWpfApp.Source.ChildVerticals
{
    public class ChildVerticalParser
    {
        private static ChildVerticalParser instance_;
        public static ChildVerticalParser Instance()
        {
            if (instance_ == null)
            {
                instance_ = new ChildVerticalParser();
            }

            return instance_;
        }

        public string ChildVerticalKey { get; private set; } = "";
        public string ColorsKey { get; private set; } = "";

        /// <summary>
        /// Any exception, for example from an empty argument array, leaves both keys at "", which
        /// the callers read as green and generic.
        /// </summary>
        private ChildVerticalParser()
        {
            try
            {
                ParseExeName();
            }
            catch
            {
            }
        }

        private void ParseExeName()
        {
            string exeName = Path.GetFileName(Environment.GetCommandLineArgs()[0])?.Trim();
            if (string.IsNullOrEmpty(exeName))
            {
                return;
            }

            // Worked example: "Setup c2 print (3).exe" loses ".exe" here and " (3)" below, which
            // leaves "Setup c2 print". That gives color key c2 and vertical key print.
            int index = exeName.LastIndexOf('.');
            if (index > -1)
            {
                exeName = exeName.Substring(0, index).Trim();
            }

            // Removes everything from the last '(' on, so a suffix such as " (3)" does not stick
            // to the last word and spoil its match.
            index = exeName.LastIndexOf('(');
            if (index > -1)
            {
                exeName = exeName.Substring(0, index).Trim();
            }

            ColorsKey = FindFirstColorMapping(exeName);
            ChildVerticalKey = FindFirstVerticalMapping(exeName);
        }

        /// <summary>
        /// Returns the first word whose lower-case form is a Mappings key, or "" if none is. The
        /// empty Mappings key can never match a word, because empty words are removed by the split.
        /// </summary>
        private static string FindFirstColorMapping(string exe)
        {
            string[] split = exe.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string val in split)
            {
                string key = val.Trim();
                if (key == "")
                {
                    continue;
                }

                key = key.ToLower();
                if (ChildVerticalColorsConfig.Mappings.ContainsKey(key))
                {
                    return key;
                }
            }

            return "";
        }

        /// <summary>
        /// Any word that names an enum member counts, ignoring case, including general and pro,
        /// which are remapped later. Numeric words, such as a version number, do not count.
        /// </summary>
        private static string FindFirstVerticalMapping(string exe)
        {
            string[] split = exe.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string val in split)
            {
                string key = val.Trim();
                if (key == "")
                {
                    continue;
                }

                key = key.ToLower();
                // Enum.IsDefined compares names case-sensitively, and every ChildVerticalType name
                // is lower-case, so the lower-cased word must equal a name exactly.
                if (Enum.IsDefined(typeof(ChildVerticalType), key))
                {
                    return key;
                }
            }

            return ChildVerticalType.generic.ToString().ToLower();
        }
    }
}
