/*
 * Runs the installer's borderless main window: it takes its title and topmost setting from Config,
 * lets the user drag it from anywhere with the left button, and exposes the active page's size as
 * static values. On closing, it cancels the close while App.CloseDisabled is set, and reports a
 * declined offer if the user never accepted.
 */
using System.ComponentModel;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using InstallerWpfApp.Source;

namespace InstallerWpfApp
{
    public partial class MainWindow : Window
    {
        public static double PageSetWidth
        {
            get
            {
                // Reads whichever page PageSet reports as active at the moment of the call, so the
                // value follows page changes.
                return PageSet.GetActivePage().Width;
            }
        }

        public static double PageSetHeight
        {
            get
            {
                return PageSet.GetActivePage().Height;
            }
        }

        public MainWindow()
        {
            InitializeComponent();
            Title = Config.WindowTitle;
            Topmost = Config.UsingTopmostWindow();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling does not skip the check below, so the decline report can go out even when
            // the window stays open.
            if (App.CloseDisabled)
            {
                e.Cancel = true;
            }

            // Se l'utente ha chiuso la finetra senza accettare l'offerta per installare il browser,
            // inviare la chiamata di impression per segnalare il refuse da parte dell'utente.
            if (!App.UserAcceptedInstall && App.InstallOptions != null)
            {
                // Requires App.InstallOptions to exist; SendOfferDeclined sends at most once per
                // process, so repeated close attempts report once.
                Impression.SendOfferDeclined();
            }
        }
    }
}
