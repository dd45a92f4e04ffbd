/*
 * Gathers installer-wide settings and text: registry paths, the HTTP user agent, timeouts, label
 * layout, window text and the long disclosure shown before installing. Most strings are
 * properties, not constants, because they splice in StubVertConfig values, so each read reflects
 * whatever StubVertConfig holds at that moment. The one mutable field, ActivePageSet, is shared
 * state that ChildVerticalsConfig can switch.
 */
using System;
using System.Windows;
using System.Reflection;

namespace InstallerWpfApp.Source
{
    public static class Config
    {
        /// <summary>
        /// A subkey path with no hive; the code that opens it chooses the hive. The doubled
        /// backslashes are C# escapes, so the real path has single ones.
        /// </summary>
        public const string RegistryUpdaterKey = "SOFTWARE\\Beltavo\\SWUpdater";
        public static string RequestUserAgent => string.Format("{0}Installer/{1}", StubVertConfig.VertName, Assembly.GetExecutingAssembly().GetName().Version);

        /// <summary>
        /// Uninstall key for this app. It changes whenever AppName changes.
        /// </summary>
        public static string RegistryBrowserUninstallKey => "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + StubVertConfig.AppName;

        /// <summary>
        /// Thickness takes left, top, right and bottom, so this is only a 14-unit top gap in
        /// device-independent units.
        /// </summary>
        public static readonly Thickness VertLabelMargin = new Thickness(0, 14, 0, 0);
        public const Visibility BrowserLabelVisibility = Visibility.Visible;

        public const string Tagline = "A simplified browsing experience with search powered by Yahoo";

        public static string ThisWillInstallText => "This will install " + StubVertConfig.AppNameSpaces + " on your computer";
        /// <summary>
        /// For example, an AppNameSpaces of "My App" gives "My App Setup".
        /// </summary>
        public static string WindowTitle => StubVertConfig.AppNameSpaces + " Setup";

        /// <summary>
        /// 5 * 60 * 1000 = 300000 ms, which is five minutes. Both limits are in milliseconds and
        /// are far longer than the 10-second per-request limits in WebRequestHelper.
        /// </summary>
        public const int DownloadTimeoutMillis = 5 * 60 * 1000;
        public const int InstallTimeoutMillis = 5 * 60 * 1000;

        public const string CloseConfirmText = "Are you sure you want to close the installer?";

        /// <summary>
        /// Empty, so in AppDescriptionText the "\r\n" on each side of it join into one blank line
        /// between paragraphs. A non-empty value would appear as its own line, with no blank line
        /// around it.
        /// </summary>
        public static string SetAsDefaultBrowserEULA => "";

        /// <summary>
        /// Rebuilt by concatenation on every read from StubVertConfig's VertName, AppNameSpaces,
        /// AboutUrl and UninstallUrl, plus SetAsDefaultBrowserEULA. Paragraphs and bullets are
        /// separated by "\r\n\r\n". Changing any of those values changes this text without editing
        /// this line.
        /// </summary>
        public static string AppDescriptionText => "Easily transition from your current default browser to " + StubVertConfig.VertName + " by importing your existing browser settings. The settings import feature is optional from the installer screen. To enable easy access, the installer will attempt to pin " + StubVertConfig.VertName + " to the Windows taskbar. You can undo this by right clicking the pinned icon and choosing to unpin.\r\n\r\nYou acknowledge that " + StubVertConfig.AppNameSpaces + " offers multiple features that utilize the extension platform. These features are standard when the browser is installed and they can be disabled or re-enabled at any time from the browser extensions page, but they cannot be removed. More information about these features can be found at " + StubVertConfig.AboutUrl + ".\r\n\r\n• " + StubVertConfig.VertName + " Ad Blocker provides the user with a modern browsing experience by working in the background to automatically block ads and trackers. It makes Internet navigation safer and faster, while protecting the user's privacy.\r\n\r\n• " + StubVertConfig.VertName + " VPN, once enabled, provides a secure and encrypted browsing experience. Users can browse anonymously, thus limiting their digital footprint. " + StubVertConfig.VertName + " VPN currently supports secure connections through regions around the world.\r\n\r\n• " + StubVertConfig.VertName + " Secure Browsing empowers users to navigate the internet confidently by proactively blocking access to dangerous or malicious websites, safeguarding against potential threats and ensuring a secure online experience.\r\n\r\n• " + StubVertConfig.VertName + " Pop-up Blocker improves your browsing experience by preventing unwanted pop-ups from windows notifications.\r\n\r\n• " + StubVertConfig.VertName + " AI Assistant allows the user to unlock the power of smarter browsing. Wave's integrated AI Assistant is your trusted companion, ready to provide instant answers through its chatbot features. It also streamlines tasks, such as content summarizing, making your browsing experience more efficient and enjoyable. This feature may be turned off within the Control Center.\r\n\r\n• Reader View provides a simplified web page, without distractions and clutter.\r\n\r\n• Tab Capture is an easy way to screenshot the user's current browser tab. Capture the visible area or select a custom one, then edit and annotate the picture.\r\n\r\n• " + StubVertConfig.VertName + " Notifier integrates with popular email services, like Yahoo Mail and Gmail. It shows notifications for new emails if the user is logged into one of the supported services. Its behavior can be customized using the extension's options page.\r\n\r\n• Chat Notifier can show notifications for unread messages if the user is logged into one of the supported services, like Facebook Messenger. Its behavior can be customized using the extension's options page.\r\n\r\n• Content Notifier keeps users informed about the latest updates from their subscriptions on supported services, like YouTube. Notifications are showcased in the browser sidebar, and can be easily deactivated from the extension's options.\r\n\r\n• Translate provides quick translations in the browser's sidebar. Users can simply type in the text box, select text on the current page and choose to translate from the context menu, or enable automatic translations, so that any text highlighted in the active tab is directly translated in the sidebar.\r\n\r\n• Stock Tracker lets users monitor their stock portfolios using real-time information from the Yahoo Finance portal. This functionality seamlessly integrates into the browser sidebar, enabling users to stay updated on their stocks while continuing their browsing activities.\r\n\r\n• PDF Annotator offers a friendly interface for viewing, annotating, and filling forms in PDF files.\r\n\r\n• When a user searches from the default search engine, Enhanced Results Search will open the resulting page in an alternate reading pane. This allows the user to view their selected results and search engine results page simultaneously to compare or quickly select a different result. This feature helps the user find their preferred result quickly. This feature may be turned off within the Control Center.\r\n\r\n• Browser Guardian automatically blocks extensions that attempt to change the default settings of the browser. Including but not limited to browser default search changes, new tab page changes, and network changes. This feature may be turned off within the Control Center.\r\n\r\nBy default, " + StubVertConfig.AppNameSpaces + " starts with Windows. The user can have quick access to browsing or search powered by Yahoo, immediately after log in. Users can opt out of this feature via option below or disabled via the browser settings page. Separately from the browser, the updater component runs periodically for the single purpose of keeping the browser up to date. In order to minimize security risks, this behavior is not optional and can be disabled only by uninstalling " + StubVertConfig.AppNameSpaces + ".\r\n\r\nBy default, " + StubVertConfig.AppNameSpaces + " will run in background, which will provide users the ability to open windows quicker after restart, startup, or wake from sleep. Users can opt out via option below or the feature can be disabled via system tray and/or browser settings page. This functionality is based on Chromium's background mode and has not been altered in any way outside of the scope defined here.\r\n" + SetAsDefaultBrowserEULA + "\r\nNotifications are used to show information which may be relevant to the user or specific to their location. They are displayed on the computer's desktop even when the browser is minimized and can alert users about new emails, weather events, news updates, and more. This feature can be disabled using the installation options below or the browser settings pages after installation.\r\n\r\nBy clicking \"Accept and Install\" you understand and acknowledge that you are choosing to install the " + StubVertConfig.AppNameSpaces + " software on your system. The software needs to communicate with our servers to deliver the functionality described above and to record anonymous usage data and statistics, allowing us to improve the product.\r\n\r\n" + StubVertConfig.AppNameSpaces + " default search is powered by Yahoo. Users can easily change to any other search engine by using the built-in settings page. " + StubVertConfig.AppNameSpaces + " generates revenue through advertisements on Yahoo search results page. We do recommend that users maintain the default search engine to support further development of " + StubVertConfig.AppNameSpaces + ". " + StubVertConfig.AppNameSpaces + " will not collect, interfere or alter in any way user queries or search results pages. Searches are sent directly to Yahoo and search suggestions are provided by Yahoo. " + StubVertConfig.AppNameSpaces + " employs partnerships in the form of sponsored extensions, new tab page quick links, and sidebar features which are clearly labeled 'sponsored'.\r\n\r\nThe browser's installation can be cancelled at various points of the flow. However, technical requirements may limit this option during some phases of the installation. If the user wants to remove the application, they may easily do so at any time by going to the Add/Remove Programs section in Windows. Detailed instructions can be found at " + StubVertConfig.UninstallUrl + ".";
        
        public static string StartWithWindowsText => "Start " + StubVertConfig.AppNameSpaces + " when you log in to Windows";

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public static bool UsingTopmostWindow()
        {
            return true;
        }

        public static readonly bool CallParentProcessIsBrowser = false;
        /// <summary>
        /// Mutable and starts at PageSet2. ChildVerticalsConfig.InitChildVerticalMappedToExeName
        /// sets it to PageSet1 for a generic vertical, so its value depends on whether that call
        /// has already run.
        /// </summary>
        public static PageSetType ActivePageSet = PageSetType.PageSet2;
    }
}
