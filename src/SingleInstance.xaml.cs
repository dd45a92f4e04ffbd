/*
 * Dialog shown when another instance already holds the single-instance mutex; OK just closes it.
 */
using System.Windows;
using System.Windows.Controls;
using InstallerWpfApp.Source;

namespace InstallerWpfApp
{
    /// <summary>
    /// Interaction logic for SingleInstance.xaml
    /// </summary>
    public partial class SingleInstance : Window
    {
        public SingleInstance()
        {
            InitializeComponent();
            this.Title = Config.WindowTitle;
            // Stays on top only when the config asks for it.
            this.Topmost = Config.UsingTopmostWindow();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
