/*
 * Wraps a vertical type and derives its image path: generic has none, and print, for example,
 * gives Img/Verticals/print.png.
 */
namespace InstallerWpfApp.Source.ChildVerticals
{
    public class ChildVertical
    {
        public ChildVerticalType ChildVertType { get; set; }

        public string Image1Path => ChildVertType == ChildVerticalType.generic ? null : $"Img/Verticals/{ChildVertType}.png";

        public ChildVertical(ChildVerticalType childVertType)
        {
            ChildVertType = childVertType;
        }
    }
}
