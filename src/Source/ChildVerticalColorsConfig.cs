/*
 * Picks the install button's text, fill and hover brushes from a word in the program's own file
 * name and copies them into StubVertConfig. ChildVerticalParser supplies the lower-case color key,
 * Mappings turns it into one of seven preset brush sets, and InitColorsMappedToExeName writes that
 * set into the shared static button settings. Code that reads those settings sees the chosen
 * colors only after that call has run.
 */
using InstallerWpfApp.Source.ChildVerticals;
using System.Collections.Generic;

namespace InstallerWpfApp.Source
{
    public static class ChildVerticalColorsConfig
    {
        public static readonly ChildVerticalColors ColorsGreen = new ChildVerticalColors("White", "#FF55B33E", "#FF499935");
        public static readonly ChildVerticalColors ColorsBlue = new ChildVerticalColors("White", "#FF096BFB", "#FF0964E5");
        public static readonly ChildVerticalColors ColorsLightOrange = new ChildVerticalColors("White", "#FFF69026", "#FFD87D22");
        public static readonly ChildVerticalColors ColorsRed = new ChildVerticalColors("White", "#FFEF2B1E", "#FFD8251C");
        public static readonly ChildVerticalColors ColorsYellow = new ChildVerticalColors("White", "#FFF9DD30", "#FFE2C72D");
        public static readonly ChildVerticalColors ColorsLightPurple = new ChildVerticalColors("White", "#FF6F42FB", "#FF653DE5");
        public static readonly ChildVerticalColors ColorsPink = new ChildVerticalColors("White", "#FFFF1DAA", "#FFE51B9B");

        /// <summary>
        /// Keys are the lower-case words the parser looks for in the file name, and the empty key
        /// is the fallback, so an unmatched name gets green. Lookup is case-sensitive, which is why
        /// the parser lower-cases each word before checking it.
        /// </summary>
        public static readonly Dictionary<string, ChildVerticalColors> Mappings = new Dictionary<string, ChildVerticalColors>()
        {
            { "", ColorsGreen },
            { "c1", ColorsGreen },
            { "c2", ColorsBlue },
            { "c3", ColorsLightOrange },
            { "c4", ColorsRed },
            { "c5", ColorsYellow },
            { "c6", ColorsLightPurple },
            { "c7", ColorsPink }
        };

        /// <summary>
        /// Example: a file named "Setup c4.exe" gives ColorsKey c4 and so the red set; a name with
        /// no matching word gives "" and the green set.
        /// </summary>
        public static ChildVerticalColors GetColorsMappedToExeName()
        {
            string key = ChildVerticals.ChildVerticalParser.Instance().ColorsKey ?? "";
            if (Mappings.ContainsKey(key))
            {
                return Mappings[key];
            }

            // The parser only returns a Mappings key or "", so these two fallbacks matter only if
            // the dictionary's contents are changed at run time.
            if (Mappings.ContainsKey(""))
            {
                return Mappings[""];
            }

            return ColorsGreen;
        }

        /// <summary>
        /// Overwrites all three StubVertConfig button brushes at once; the first call also creates
        /// the parser, which reads the file name once.
        /// </summary>
        public static void InitColorsMappedToExeName()
        {
            ChildVerticalColors colors = GetColorsMappedToExeName();
            StubVertConfig.InstallButtonTextColor = colors.InstallButtonTextColor;
            StubVertConfig.InstallButtonColor = colors.InstallButtonColor;
            StubVertConfig.InstallButtonHoverColor = colors.InstallButtonHoverColor;
        }
    }
}
