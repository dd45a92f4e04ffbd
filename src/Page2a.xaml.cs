/*
 * Code-behind for a variant of the install page that also shows an image chosen by the child
 * vertical config. It reads and writes the shared App.InstallOptions checkboxes. It hands install
 * and close to App and links to terms and privacy pages. Its options button switches PageSet to
 * page 1 and navigates there, resizing the window when the sizes differ.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using InstallerWpfApp.Source;

namespace InstallerWpfApp
{
    /// <summary>
    /// Interaction logic for Page2a.xaml
    /// </summary>
    public partial class Page2a : Page
    {
        /// <summary>
        /// The size comes from the PageSet entry named "Page2a", not from this page's XAML.
        /// </summary>
        public static double PageSetWidth { get { return PageSetPage.GetPage("Page2a").Width; } }
        public static double PageSetHeight { get { return PageSetPage.GetPage("Page2a").Height; } }

        public Page2a()
        {
            InitializeComponent();
            // Relies on ChildVerticalsConfig having been initialised in App.OnStartup; Image1Path
            // is treated as a relative resource URI.
            var cvInfo = ChildVerticalsConfig.GetChildVerticalMappedToExeName();
            this.imgVertical.Source = new BitmapImage(new Uri(cvInfo.Image1Path, UriKind.Relative));
            // Restores the shared option values into the checkboxes, so choices made on another
            // page show here too.
            App.InstallOptions.SetCheckboxStateFromOptions(cbImportFromBrowser, cbStartWithWindows, cbSetAsDefaultBrowser, cbRunInBackground);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            App.OnCloseClick(this);
        }

        private void Hyperlink_RequestNavigate_Terms(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Util.OpenUrlInDefaultBrowser(StubVertConfig.TermsUrl);
            // Handling the event stops the hyperlink from navigating in the installer frame, so
            // the link opens only in the default browser.
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate_Privacy(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Util.OpenUrlInDefaultBrowser(StubVertConfig.PrivacyUrl);
            e.Handled = true;
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            App.OnOfferAccepted(this);
        }

        private void cbOption_Click(object sender, RoutedEventArgs e)
        {
            // Saves all four checkbox states together on each click, keeping the shared options in
            // step with the page.
            App.InstallOptions.SetOptionsFields(this.cbImportFromBrowser.IsChecked.Value,
                this.cbStartWithWindows.IsChecked.Value,
                this.cbSetAsDefaultBrowser.IsChecked.Value,
                this.cbRunInBackground.IsChecked.Value);
        }

        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            Impression.SendOptionsClicked();

            var currentPage = PageSet.GetActivePage();
            // Page index 1 is the options page in PageSet; the previous page is kept only to
            // compare sizes.
            PageSet.SetActivePage(1);
            var nextPage = PageSet.GetActivePage();
            var uri = new Uri(nextPage.Name + ".xaml", UriKind.RelativeOrAbsolute);
            // Hides the main window before navigating so the user doesn't see the page swap and
            // resize happen.
            Application.Current.MainWindow.Visibility = Visibility.Hidden;
            NavigationService.Navigate(uri);
            // Resizing and re-centering happen only when width or height differ, and the sizes are
            // truncated to whole numbers.
            if (currentPage.Width != nextPage.Width || currentPage.Height != nextPage.Height)
            {
                App.SetWindowSizeAndCenter((int)nextPage.Width, (int)nextPage.Height);
            }
        }
    }
}
