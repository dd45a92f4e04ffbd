/*
 * Holds the installer's shared state and drives its flow. OnStartup does one of two things. In
 * verify mode it extracts the embedded setup program, prints its version and exits. Otherwise it
 * loads install options and picks the first page. Pages read the static properties and call back
 * into OnOfferAccepted, OnCloseClick and the window sizing helpers. OnOfferAccepted prepares a
 * temp folder, checks the install path, reports acceptance, runs OmahaSetup and writes a readme,
 * in that order. OnExit removes the temp folder and releases the mutexes held through
 * MutexManager.
 */
using System;
using System.Windows;
using System.IO;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Navigation;
using InstallerWpfApp.Source;
using Forms = System.Windows.Forms;

namespace InstallerWpfApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        public static string VertWindowTitle { get { return Config.WindowTitle; } }
        /// <summary>
        /// Stays null until OnOfferAccepted builds it, so DeleteSetupTempPath does nothing if the
        /// user never accepts.
        /// </summary>
        public static string SetupTempPath { get; set; }
        /// <summary>
        /// Created in OnStartup and shared by every page, so checkbox choices made on one page
        /// survive navigation to another.
        /// </summary>
        public static InstallOptions InstallOptions { get; set; }
        public static OmahaSetup OmahaSetup { get; set; }
        /// <summary>
        /// Set from the install path before the app name is appended, so the readme lands in the
        /// chosen parent folder rather than the app subfolder.
        /// </summary>
        public static string ReadmePath { get; set; }
        public static Uri FirstXamlPage { get; set; }
        public static bool CloseDisabled { get; set; }
        public static bool UserAcceptedInstall { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // A second instance for the same user shows the notice dialog and shuts down before
            // any logging or option loading happens.
            if (!MutexManager.Instance.TryAcquireMutex(MutexType.SingleAppInstancePerUser))
            {
                var singleInstance = new SingleInstance();
                singleInstance.ShowDialog();
                Application.Current.Shutdown();
                return;
            }

            StubVertConfig.RunDebugAsserts();
            Logger.Init("wpf_log.txt");
            WebRequestHelper.Init();

            CmdLineArgs.Parse();
            var verify = CmdLineArgs.GetValue("verify");
            // Only the exact string "true" enables verify mode; any other value, or none, runs the
            // normal installer.
            if (verify == "true")
            {
                // Extract the embedded setup program to the temp folder and verify it.
                var exitCode = 0;
                string fileName = null;
                try
                {
                    // Extract the embedded installer.
                    byte[] setupExe = global::InstallerWpfApp.Properties.Resources.SWUpdaterSetup;
                    // GetTempFileName already creates an empty file, so once fileName is set there
                    // is always a file for the finally block to delete.
                    fileName = Path.GetTempFileName();
                    File.WriteAllBytes(fileName, setupExe);

                    // Check its validity as an EXE Windows file as well as its version.
                    var versionInfo = FileVersionInfo.GetVersionInfo(fileName);
                    string version = versionInfo.FileVersion;
                    Console.Out.WriteLine("SWUpdaterSetup version: " + version);
                }
                catch (Exception exception)
                {
                    exitCode = 1;
                    Console.Error.WriteLine(string.Format("Error: {0}", exception));
                }
                finally
                {
                    try
                    {
                        if (fileName != null)
                        {
                            // Deleting the temporary file.
                            File.Delete(fileName);
                        }
                    }
                    catch
                    {
                        // Don't let this cause problems if the file could not be deleted.
                    }
                }
                // The process exit code reports the verify result: 0 when the version was read, 1
                // on any exception.
                Application.Current.Shutdown(exitCode);
                return;
            }

            InstallOptions = new InstallOptions();
            try
            {
                // A failure here is ignored, so the installer continues with whatever
                // InstallOptions holds after construction.
                InstallOptions.GetConfigDataFromChrStubStartedImpression();
            }
            catch
            { }

            OmahaSetup = new OmahaSetup();

            ChildVerticalColorsConfig.InitColorsMappedToExeName();
            ChildVerticalsConfig.InitChildVerticalMappedToExeName();

            PageSet.SetActivePage(0);
            // Builds a relative URI from the active page's name, so a page named X is loaded from
            // X.xaml.
            FirstXamlPage = new Uri(PageSet.GetActivePage().Name + ".xaml", UriKind.RelativeOrAbsolute);
        }

        protected override void OnNavigating(NavigatingCancelEventArgs e)
        {
            // Cancelling every Back navigation keeps the user from returning to an earlier page
            // through keyboard or mouse back commands.
            if (e.NavigationMode == NavigationMode.Back)
            {
                //this disables the back key functionality
                e.Cancel = true;
            }
        }

        public static void ShowFolderPicker(TextBox tbInstallPath)
        {
            using (var dialog = new Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == Forms.DialogResult.OK)
                {
                    // The company name is always appended to the chosen folder, so picking C:\Apps
                    // gives C:\Apps\<company name>.
                    var path = Path.Combine(dialog.SelectedPath, InstallOptions.GetCompanyName());
                    // For an existing folder, answering No leaves both the text box and
                    // InstallPath unchanged; cancelling the dialog changes nothing either.
                    if (Directory.Exists(path))
                    {
                        var message = "The path...\n" + path + "\n...already exists. Are you sure you want to use it?";
                        var title = Config.WindowTitle;
                        var result = MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            tbInstallPath.Text = path;
                            InstallOptions.InstallPath = path;
                        }
                    }
                    else
                    {
                        tbInstallPath.Text = path;
                        InstallOptions.InstallPath = path;
                    }
                }
            }
        }

        private static void EnsureInstallPathEndsWithAppName()
        {
            string appName = Extensions.RemoveSpaces(StubVertConfig.AppName);
            // Appends the app name only when the path doesn't already end with it, so calling this
            // twice is harmless: with app name X, C:\Apps becomes C:\Apps\X and stays so on the
            // next call.
            if (!InstallOptions.InstallPath.EndsWith(appName))
            {
                InstallOptions.InstallPath = Path.Combine(InstallOptions.InstallPath, appName);
            }
        }

        public static void OnOfferAccepted(DependencyObject page)
        {
            // Captured before EnsureInstallPathEndsWithAppName so the readme path excludes the app
            // folder.
            ReadmePath = InstallOptions.InstallPath;
            EnsureInstallPathEndsWithAppName();

            var pageWin = Window.GetWindow(page);
            // The page window is hidden, not closed, while setup runs; it is closed only at the
            // end, after the readme step.
            pageWin.Hide();

            // Create a temp folder
            string rootPath = null;
            try
            {
                rootPath = Path.GetTempPath();
            }
            catch
            {
                MessageBox.Show("Unable to access temp path for install. Quitting.", Config.WindowTitle,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
                return;
            }

            SetupTempPath = Path.Combine(rootPath, Extensions.ConvertToValidPath(Extensions.RemoveSpaces(StubVertConfig.VertName)));
            Logger.WriteLine("SetupTempPath: " + SetupTempPath);
            // Removes any folder left by an earlier run before recreating it empty.
            DeleteSetupTempPath();
            try
            {
                // create the folder
                Directory.CreateDirectory(SetupTempPath);
            }
            catch
            {
                MessageBox.Show("Unable to create temp path for install. Quitting.", Config.WindowTitle,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
                return;
            }

            // Temporally create the user input install path directory,
            // in order to fail and offer the default install path, if the user has no permissions
            try
            {
                // The install path is created and removed again only to prove it can be written;
                // an existing folder is trusted without this check.
                if (!Directory.Exists(InstallOptions.InstallPath))
                {
                    Directory.CreateDirectory(InstallOptions.InstallPath);
                    // Ok, we have successfully created the user input install path directory
                    try
                    {
                        Directory.Delete(InstallOptions.InstallPath);
                    }
                    catch
                    {
                        // Just an empty directory was created, so ignore any problems
                    }
                }
            }
            catch
            {
                // We don't have the permission to install into the user input install path
                var defaultInstPath = InstallOptions.GetDefaultInstallPath();
                // When the failing path already equals the default, no prompt is shown and
                // installation continues with it.
                if (InstallOptions.InstallPath != defaultInstPath)
                {
                    var message = "No permissions to install into:\n  " + InstallOptions.InstallPath +
                                   " !\n\nUse the default install path:\n  " + defaultInstPath + " ?";
                    var title = Config.WindowTitle;
                    var result = MessageBox.Show(message, title, MessageBoxButton.YesNo,
                                                 MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Both paths switch to the default, so the readme follows the new
                        // location.
                        InstallOptions.InstallPath = defaultInstPath;
                        ReadmePath = defaultInstPath;
                    }
                    else
                    {
                        MessageBox.Show("No permissions to install into:\n  " + InstallOptions.InstallPath + " !\n\nSetup will exit.",
                            Config.WindowTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                        Application.Current.Shutdown();
                        return;
                    }
                }
            }
            // Called again because the default path set above may not end with the app name yet.
            EnsureInstallPathEndsWithAppName();

            UserAcceptedInstall = true;
            // send it early so that it still gets sent even if user kills the process
            try
            {
                // Must finish before OmahaSetup.Run, since the response supplies the extra
                // arguments that run uses.
                var response = Impression.SendOfferAccepted();
                OmahaSetup.SetupExtraArgs = response.OmahaSetupExtraArgs;
            }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("Impression.SendOfferAccepted failed. {0}", ex));
            }

            try
            {
                DriveSpace.MaybeSendFreeSpaceImpression(InstallOptions.InstallPath);
            }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("MaybeSendFreeSpaceImpression failed. {0}", ex));
            }

            try
            {
                // A failed run is logged and reported, but the readme step and window close still
                // happen.
                OmahaSetup.Run();
            }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("Error running OmahaSetup: {0}", ex));
                MessageBox.Show("An error has occurred. Please try running the installer again.", 
                    Config.WindowTitle, MessageBoxButton.OK, 
                    MessageBoxImage.Error);
            }

            try
            {
                // The readme is written only when the resource exists as a string; writing
                // failures are logged and ignored.
                var readmeContent = global::InstallerWpfApp.Properties.Resources.ResourceManager.GetObject("readme") as string;
                if (readmeContent != null)
                {
                    File.WriteAllText(ReadmePath + "\\readme.txt", readmeContent);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine("Error creating readme.txt: " + e.Message);
            }

            pageWin.Close();
        }

        public static void OnCloseClick(DependencyObject page)
        {
            // Only a Yes answer closes the page's window; No leaves the installer open.
            if (MessageBoxResult.Yes == MessageBox.Show(Config.CloseConfirmText, 
                Config.WindowTitle, MessageBoxButton.YesNo,
                    MessageBoxImage.Question))
            {
                SendCloseEvent(page);
            }            
        }

        public static void CenterWindow(int width, int height)
        {
            var app = Application.Current;
            // Uses the screen that holds the main window, so centering happens on that monitor.
            var screen = Forms.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(app.MainWindow).Handle);
            PresentationSource source = PresentationSource.FromVisual(app.MainWindow);

            double scaleFactorWidth = 1;
            double scaleFactorHeight = 1;
            // TransformFromDevice turns device pixels into WPF units; without a presentation
            // source the scale stays 1. At 150% scaling M11 is about 0.667, so a 1920-pixel
            // working area becomes 1280 units.
            if (source != null && source.CompositionTarget != null)
            {
                scaleFactorWidth = source.CompositionTarget.TransformFromDevice.M11;
                scaleFactorHeight = source.CompositionTarget.TransformFromDevice.M22;
            }

            var workingArea = screen.WorkingArea;
            int wWidth = (int)Math.Floor(workingArea.Width * scaleFactorWidth);
            int wHeight = (int)Math.Floor(workingArea.Height * scaleFactorHeight);
            
            // Continuing the 150% example with width 600 and working area left 0: 1280 / 2 - 600 /
            // 2 + 0 = 340. The int division drops any half unit from odd sizes.
            app.MainWindow.Left = wWidth / 2 - width / 2 + (workingArea.Left * scaleFactorWidth);
            app.MainWindow.Top = wHeight / 2 - height / 2 + (workingArea.Top * scaleFactorHeight);
        }

        public static void SetWindowSizeAndCenter(int width, int height)
        {
            var app = Application.Current;
            // Size is set before centering so the window is placed using its new dimensions.
            app.MainWindow.Width = width;
            app.MainWindow.Height = height;
            CenterWindow(width, height);
        }

        public static void SendCloseEvent(DependencyObject page)
        {
            var pageWin = Window.GetWindow(page);
            pageWin.Close();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // This also runs after verify mode and single-instance exits, where SetupTempPath is
            // still null and the delete returns at once.
            DeleteSetupTempPath();
            MutexManager.Instance.ReleaseAllMutexes();
            base.OnExit(e);
        }

        public static void DeleteSetupTempPath()
        {
            if (string.IsNullOrWhiteSpace(SetupTempPath))
                return;
            try
            {
                if (Directory.Exists(SetupTempPath))
                {
                    var di = new DirectoryInfo(SetupTempPath);
                    // Deletes recursively; errors are logged rather than thrown so exit and setup
                    // can continue.
                    di.Delete(true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine(string.Format("DeleteSetupTempPath failed. {0}", e));
            }
        }
    }
}
