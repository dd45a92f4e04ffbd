/*
 * Shows the options page of the offer. On construction it copies the current App.InstallOptions
 * into the checkboxes and the path box and makes the main window visible. Checkbox clicks and the
 * install button write the choices back, and the install button then hands control to
 * App.OnOfferAccepted. The hyperlinks open the configured terms, privacy and changelog addresses
 * in the default browser.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using InstallerWpfApp.Source;

namespace InstallerWpfApp
{
    public partial class Page1b : Page
    {
        public static double PageSetWidth
        {
            get
            {
                // Looks up the size by the fixed name "Page1b" rather than asking for the active
                // page as MainWindow does.
                return PageSetPage.GetPage("Page1b").Width;
            }
        }

        public static double PageSetHeight
        {
            get
            {
                return PageSetPage.GetPage("Page1b").Height;
            }
        }

        public Page1b()
        {
            InitializeComponent();
            // App.InstallOptions must already be created before this page is built, or this line
            // throws.
            App.InstallOptions.SetCheckboxStateFromOptions(cbImportFromBrowser, cbStartWithWindows, cbSetAsDefaultBrowser, cbRunInBackground);
            tbInstallPath.Text = App.InstallOptions.InstallPath;
            Application.Current.MainWindow.Visibility = Visibility.Visible;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            App.OnCloseClick(this);
        }

        private void Hyperlink_RequestNavigate_Terms(object sender, RequestNavigateEventArgs e)
        {
            Util.OpenUrlInDefaultBrowser(StubVertConfig.TermsUrl);
            // Marking the event handled stops the Hyperlink from attempting its own navigation.
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate_Privacy(object sender, RequestNavigateEventArgs e)
        {
            Util.OpenUrlInDefaultBrowser(StubVertConfig.PrivacyUrl);
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate_Changelog(object sender, RequestNavigateEventArgs e)
        {
            Util.OpenUrlInDefaultBrowser(StubVertConfig.ChangelogUrl);
            e.Handled = true;
        }

        private void cbOption_Click(object sender, RoutedEventArgs e)
        {
            // The third argument is always false, so any click resets SetAsDefaultBrowser whatever
            // that checkbox shows. IsChecked.Value throws if a checkbox is ever in the
            // indeterminate (null) state.
            App.InstallOptions.SetOptionsFields(cbImportFromBrowser.IsChecked.Value, cbStartWithWindows.IsChecked.Value, false, cbRunInBackground.IsChecked.Value);
        }

        private void tbInstallPath_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.ShowFolderPicker(tbInstallPath);
            // Handled keeps the click from also placing a caret in the text box after the picker
            // closes.
            e.Handled = true;
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            App.InstallOptions.SetOptionsFields(cbImportFromBrowser.IsChecked.Value, cbStartWithWindows.IsChecked.Value, false, cbRunInBackground.IsChecked.Value);
            // The path is taken as typed or picked, with no validation here.
            App.InstallOptions.InstallPath = tbInstallPath.Text;
            App.OnOfferAccepted(this);
        }
    }
}
