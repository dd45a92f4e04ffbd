/*
 * Holds the three install-button brushes for one color scheme, all built once by
 * StubVertConfig.CreateSolidColorBrush when the scheme is constructed.
 */
using System.Windows.Media;

namespace InstallerWpfApp.Source.ChildVerticals
{
    public class ChildVerticalColors
    {
        public SolidColorBrush InstallButtonTextColor { get; private set; }
        public SolidColorBrush InstallButtonColor { get; private set; }
        public SolidColorBrush InstallButtonHoverColor { get; private set; }

        /// <summary>
        /// Callers pass a color name such as White or an #AARRGGBB hex string. The setters are
        /// private, so a scheme stays fixed after construction.
        /// </summary>
        public ChildVerticalColors(string installButtonTextColor, string installButtonColor, string installButtonHoverColor)
        {
            InstallButtonTextColor = StubVertConfig.CreateSolidColorBrush(installButtonTextColor);
            InstallButtonColor = StubVertConfig.CreateSolidColorBrush(installButtonColor);
            InstallButtonHoverColor = StubVertConfig.CreateSolidColorBrush(installButtonHoverColor);
        }
    }
}
