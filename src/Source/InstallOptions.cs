/*
 * Holds the user's install choices both as four flags and as a two-digit hex code. Bit 0 is
 * import, bit 1 is start with Windows, bit 2 is default browser and bit 3 is run in background.
 * The default "0B" is 11, which means bits 0, 1 and 3 are set, matching the property defaults.
 * GetConfigDataFromChrStubStartedImpression loads server values, and SetOptionsFields keeps
 * OptionsHex in step with the flags whenever they change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using InstallerWpfApp.Properties;

namespace InstallerWpfApp.Source
{
    public class InstallOptions
    {
        public const string OPTIONS_DEFAULT_HEX = "0B";

        public string WebId { get; set; }
        public string OptionsHex { get; set; } = OPTIONS_DEFAULT_HEX;
        public bool ImportFromBrowser { get; set; } = true;
        public bool SetAsDefaultBrowser { get; set; }
        public bool StartWhenWindowsStarts { get; set; } = true;
        public bool RunInBackground { get; set; } = true;
        /// <summary>
        /// Computed when the object is created, so it depends on the company name readable at that
        /// moment.
        /// </summary>
        public string InstallPath { get; set; } = GetDefaultInstallPath();

        public static int GetOptionsDecimal(string optionsHex)
        {
            if(string.IsNullOrEmpty(optionsHex))
            {
                return 0;
            }
            // Parses as base 16: "0B" gives 11. Non-hex text throws a FormatException.
            return Convert.ToInt32(optionsHex, 16);
        }

        public static string GetCompanyName()
        {
            string defaultCompanyName = "Beltavo Software";
            try
            {
                // Falls back to the literal default when reading version info throws.
                defaultCompanyName = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).CompanyName;
            }
            catch
            {
            }
            // The cleaned name is used only for this emptiness test; the name returned is the one
            // read, not the cleaned one.
            if (string.IsNullOrEmpty((defaultCompanyName ?? "").Trim().ConvertToValidPath()))
            {
                defaultCompanyName = "Beltavo Software";
            }
            return defaultCompanyName;
        }

        public static string GetDefaultInstallPath()
        {
            // Installs into a folder named after the company inside the user profile.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), GetCompanyName());
        }

        public void GetConfigDataFromChrStubStartedImpression()
        {
            StubStartedResponse response = Impression.SendStubStarted();
            this.WebId = response.WebId;
            this.OptionsHex = response.OptionsHex;
            int options = InstallOptions.GetOptionsDecimal(this.OptionsHex);
            // Bit 2 is ignored and the default-browser option is forced to false. For example,
            // "0F" sets the other three flags, then SetOptionsFields recomputes OptionsHex as
            // "0B".
            SetOptionsFields(options.IsBitSet(0), options.IsBitSet(1), false, options.IsBitSet(3));
        }

        /// <summary>
        /// A null argument leaves that flag unchanged, while OptionsHex is always rebuilt from the
        /// current flags.
        /// </summary>
        public void SetOptionsFields(
            bool? importFromBrowser,
            bool? startWithWindows,
            bool? setAsDefaultBrowser,
            bool? runInBackground)
        {
            if (importFromBrowser != null)
            {
                this.ImportFromBrowser = importFromBrowser.Value;
            }
            if (startWithWindows != null)
            {
                this.StartWhenWindowsStarts = startWithWindows.Value;
            }
            if (setAsDefaultBrowser != null)
            {
                this.SetAsDefaultBrowser = setAsDefaultBrowser.Value;
            }
            if (runInBackground != null)
            {
                this.RunInBackground = runInBackground.Value;
            }
            this.OptionsHex = GetOptionsAsHex();
        }

        public void SetCheckboxStateFromOptions(
            CheckBox cbImportFromBrowser,
            CheckBox cbStartWithWindows,
            CheckBox cbSetAsDefaultBrowser,
            CheckBox cbRunInBackground)
        {
            // Null checkboxes are skipped, so a page may pass only the controls it has.
            if (cbImportFromBrowser != null)
            {
                cbImportFromBrowser.IsChecked = ImportFromBrowser;
            }
            if (cbStartWithWindows != null)
            {
                cbStartWithWindows.IsChecked = StartWhenWindowsStarts;
            }
            if (cbSetAsDefaultBrowser != null)
            {
                cbSetAsDefaultBrowser.IsChecked = SetAsDefaultBrowser;
            }
            if (cbRunInBackground != null)
            {
                cbRunInBackground.IsChecked = RunInBackground;
            }
        }


        public string GetOptionsAsHex()
        {
            // Only bits 0 to 3 are used, so the value fits in one byte even though 20 bits are
            // allocated.
            var bitArray = new BitArray(20);
            bitArray.Set(0, ImportFromBrowser);
            bitArray.Set(1, StartWhenWindowsStarts);
            bitArray.Set(2, SetAsDefaultBrowser);
            bitArray.Set(3, RunInBackground);
            string res = bitArray.ConvertToHexadecimal();
            if (res.Length < 2)
            {
                // Keeps the code two digits long: all four flags set gives "F", which becomes
                // "0F", and none set gives "00".
                res = res.PadLeft(2, '0');
            }
            return res;
        }
    }
}
