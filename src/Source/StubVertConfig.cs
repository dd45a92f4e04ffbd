using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using InstallerWpfApp.Source.ChildVerticals;

namespace InstallerWpfApp.Source
{
    public class StubVertical
    {
        public string AppGuid { get; set; } // Appearing in registry
        public string AppName { get; set; } // Appearing in registry, for example
        public string AppNameSpaces {get;set;} // Desktop shortcut

        // May be used for support page name
        public string VertName { get; set; } // Name vertical

        // Large display name
        public string VertLabel { get; set; }

        // Used in uninstall list 
        public string BrowserLabelText { get; set; } // "Browser", "Secure Browser"

        public string IID { get; set; }
        public string Domain { get; set; }
        public string ImpressionUrl { get; set; }
        public string TermsUrl { get; set; }
        public string PrivacyUrl { get; set; }
        public string ChangelogUrl { get; set; }
        public string AboutUrl { get; set; }
        public string UninstallUrl { get; set; }
    }

    public static class StubVertConfig
    {
        // Just ANY ONE of these variables can change the stub's identity

        public const string HtmlUrl1 = "https://installer-pages.example/installing/step1.html?iid={IID}&appname={AppName}" ;
        public const string HtmlUrl2 = "https://installer-pages.example/installing/step2.html?iid={IID}&appname={AppName}" ;

        /// <summary>
        /// Placeholders: {domain}, {options}, {event}, {webId}, {version}.
        /// </summary>
        private const string kImpressionUrlBase_ = "https://api.{domain}/inst/{options}/status/{event}?id={webId}&v={version}"; 

        private const string kTermsUrl_ = "https://{domain}/terms";
        private const string kPrivacyUrl_ = "https://{domain}/privacy";
        private const string kChangelogUrl_ = "https://{domain}/changelog";
        private const string kAboutUrl_ = "https://{domain}/about";
        private const string kUninstallUrl_ = "https://{domain}/uninstall";

        /// <summary>
        /// Selects the config entry. Any value without a key in config makes every property below
        /// throw KeyNotFoundException.
        /// </summary>
        public static string StubVertical = "wave";

        public static string AppGuid { get { return config[StubVertical].AppGuid; } }
        public static string AppName { get { return config[StubVertical].AppName; } }
        public static string AppNameSpaces { get { return config[StubVertical].AppNameSpaces; } }

        public static string VertName { get { return config[StubVertical].VertName; } } // Name vertical

        public static string VertLabel { get { return config[StubVertical].VertLabel; } }
        public static string BrowserLabelText { get { return config[StubVertical].BrowserLabelText; } }

        public static string IID { get { return config[StubVertical].IID; } }
        public static string Domain { get { return config[StubVertical].Domain; } }
        public static string ImpressionUrl { get { return config[StubVertical].ImpressionUrl; } }
        public static string TermsUrl { get { return config[StubVertical].TermsUrl; } }
        public static string PrivacyUrl { get { return config[StubVertical].PrivacyUrl; } }
        public static string ChangelogUrl { get { return config[StubVertical].ChangelogUrl; } }
        public static string AboutUrl { get { return config[StubVertical].AboutUrl; } }
        public static string UninstallUrl { get { return config[StubVertical].UninstallUrl; } }

        //
        // C# Helper function
        // //

        public static SolidColorBrush CreateSolidColorBrush(string color) {
            var convert = new System.Windows.Media.BrushConverter();
            // A color string that cannot be parsed throws. A non-solid brush string makes the cast
            // fail.
            return (SolidColorBrush)convert.ConvertFrom(color);
        }

        public static void RunDebugAsserts() {
        }

        /// <summary>
        /// This must come before the brush fields below only through the class's field order. The
        /// properties read it lazily.
        /// </summary>
        private static Dictionary<string, StubVertical> config = new Dictionary<string, StubVertical> {
            { "wave", new StubVertical {
                AppGuid = "{YOUR-APP-GUID}",
                AppName = "WaveBrowser",
                AppNameSpaces = "Wave Browser",
                VertName = "Wave", 
                VertLabel = "Wave", 
                BrowserLabelText = "Browser", 
                IID = "WaveBrowser", 
                Domain = "product-api.example",
                ImpressionUrl = kImpressionUrlBase_, 
                TermsUrl = "https://product-site.example/terms", 
                PrivacyUrl = "https://product-site.example/privacy", 
                ChangelogUrl = "https://product-site.example/changelog", 
                AboutUrl = "https://product-site.example/about", 
                UninstallUrl = "https://product-site.example/uninstall",
            }
        } };

        // Colors
        public static readonly SolidColorBrush WhiteBrush = CreateSolidColorBrush("#FFFFFFFF");
        public static readonly SolidColorBrush BlackBrush = CreateSolidColorBrush("#FF000000");

        // This is for the main title of the app in the upper left of the install window.
        // subject to be overridden.
        public static readonly SolidColorBrush VertNameLabelTextColor = BlackBrush;

        // This is the label to the right of it, in gray.
        public static readonly SolidColorBrush BrowserLabelTextColor = CreateSolidColorBrush("#FF636363");

        public static readonly SolidColorBrush TaglineTextColor = CreateSolidColorBrush("#FF505050");

        public static readonly SolidColorBrush ThisWillInstallTextColor = CreateSolidColorBrush("#FF111111");
        public static readonly SolidColorBrush PleaseReadTheFollowingTextColor = CreateSolidColorBrush("#FF7C7C7D");

        public static readonly SolidColorBrush CheckboxLabelTextColor = CreateSolidColorBrush("#FF505050");
        public static readonly SolidColorBrush AcceptTermsTextColor = CreateSolidColorBrush("#FF505050");
        public static readonly SolidColorBrush TermsPrivacyLinkColor = CreateSolidColorBrush("#FF505050");
        public static readonly SolidColorBrush AboveProgressBarTextColor = BlackBrush; // "Your new, secure..."

        // Color used for "vertical name" above the main content; appears on 1st page of install process
        public static readonly SolidColorBrush VertNameLabelTextColorFirstPage = WhiteBrush;

        public static readonly SolidColorBrush AcceptTermsTextColorFirstPage = CreateSolidColorBrush("#FFBCBCBC");

        /// <summary>
        /// This is an alias of the first-page accept color, so both always match.
        /// </summary>
        public static readonly SolidColorBrush TermsPrivacyLinkColorFirstPage = AcceptTermsTextColorFirstPage;

        // Text like "Uncheck all," "Options" on the first page
        public static readonly SolidColorBrush OptionsTextColorFirstPage = TermsPrivacyLinkColor;

        // For wrapping the "Browser" label located at the top right of the screen,
        // Example: "          Browser"

        // left = 20px for the wrapping
        // top = -14px for the wrapping
        // right = -15px for the wrapping
        // bottom = 0px for the wrapping
        public static readonly Thickness BrowserLabelMargin = new Thickness(20, -14, -15, 0);

        // Install button coloring

        // Stores the desired color set at design time
        private static readonly ChildVerticalColors DesignTimeTestColors = ChildVerticalColorsConfig.ColorsGreen;

        // The install button's font text color
        // To change this, first change the DesignTime static above
        // .. or override it at run time for testing a specific theme
        public static SolidColorBrush InstallButtonTextColor = DesignTimeTestColors.InstallButtonTextColor;

        // The install button's background color
        public static SolidColorBrush InstallButtonColor = DesignTimeTestColors.InstallButtonColor;

        // The install button's background color on hover
        public static SolidColorBrush InstallButtonHoverColor = DesignTimeTestColors.InstallButtonHoverColor;
    }
}
