/*
 * Turns the parser's vertical key into a ChildVertical and folds general and pro into generic. For
 * a generic result it also switches the shared Config.ActivePageSet to PageSet1; otherwise the
 * page set keeps its value.
 */
using InstallerWpfApp.Source.ChildVerticals;
using System;

namespace InstallerWpfApp.Source
{
    public static class ChildVerticalsConfig
    {
        public static ChildVertical GetChildVerticalMappedToExeName()
        {
            // An empty key, left by a failed parse, fails TryParse, so the type falls back to
            // generic.
            if (!Enum.TryParse(ChildVerticalParser.Instance().ChildVerticalKey ?? "generic", true, out ChildVerticalType childVertType))
            {
                childVertType = ChildVerticalType.generic;
            }

            if (childVertType == ChildVerticalType.general || childVertType == ChildVerticalType.pro)
            {
                childVertType = ChildVerticalType.generic;
            }

            return new ChildVertical(childVertType);
        }

        public static void InitChildVerticalMappedToExeName()
        {
            if (GetChildVerticalMappedToExeName().ChildVertType == ChildVerticalType.generic)
            {
                Config.ActivePageSet = PageSetType.PageSet1;
            }
        }
    }
}
