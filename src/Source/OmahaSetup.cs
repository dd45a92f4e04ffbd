/*
 * Installs the updater for the current user: Run records the install path and a packed options
 * string under the product's ClientState registry key, writes the embedded setup executable to the
 * temp folder and runs it with /install and the SetupExtraArgs string, then waits for it and
 * reports the start and the exit code through Impression. SetupExtraArgs starts as name=value
 * pairs joined with '&' from DefaultArgs, callers may replace it before Run, and Run drops any
 * pair that lacks a key or a value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using Microsoft.Win32;

namespace InstallerWpfApp.Source
{
    // Installs the Omaha-based updater by running its embedded setup executable externally
    public class OmahaSetup
    {
        /// <summary>
        /// Add throws ArgumentException on a repeated key, so each name can be added only once.
        /// </summary>
        public readonly Dictionary<string, string> DefaultArgs = new Dictionary<string, string>();
        public readonly string RegistryProdKey;
        /// <summary>
        /// Read by Run when it builds the command line, so a value assigned before Run replaces the
        /// defaults built in the constructor.
        /// </summary>
        public string SetupExtraArgs { get; set; }

        public OmahaSetup()
        {
            DefaultArgs.Add("bundlename", StubVertConfig.AppName);
            DefaultArgs.Add("appguid", StubVertConfig.AppGuid);
            DefaultArgs.Add("appname", StubVertConfig.AppName);
            DefaultArgs.Add("needsadmin", "False");
            DefaultArgs.Add("lang", "en");
            DefaultArgs.Add("usagestats", "1"); 
            SetupExtraArgs = ArgsToFormUrlEncoded(DefaultArgs);
            RegistryProdKey = Config.RegistryUpdaterKey + @"\ClientState\" + StubVertConfig.AppGuid;
        }

        /// <summary>
        /// Joins the pairs as key=value separated by '&amp;' with no escaping, and an empty
        /// dictionary gives an empty string; a value holding '&amp;' or '=' is later split apart by
        /// SetupExtraArgs_RemoveEmptyValues.
        /// </summary>
        public string ArgsToFormUrlEncoded(Dictionary<string, string> args)
        {
            var sb = new StringBuilder();
            foreach (var key in args.Keys)
            {
                var val = args[key];
                if (sb.Length > 0)
                    sb.Append("&");
                sb.Append(key).Append('=').Append(val);
            }
            return sb.ToString();
        }
        public void SetupExtraArgs_RemoveEmptyValues()
        {
            var dict = new Dictionary<string, string>();
            foreach (var keyValStr in SetupExtraArgs.Split( // appguid=blah&appname=soap&usagestats=1
                "&".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                // With RemoveEmptyEntries, 'lang=' splits into one part and 'a=b=c' into three, so
                // both are dropped, and a repeated key keeps its last value; for example
                // 'appguid=X&appname=&usagestats=1' becomes 'appguid=X&usagestats=1'.
                var keyValue = keyValStr.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (keyValue.Length == 2 && keyValue[0] != "" && keyValue[1] != "")
                    dict[keyValue[0]] = keyValue[1];
            }
            SetupExtraArgs = ArgsToFormUrlEncoded(dict);
        }

        public void Run()
        {
            // Opens the 32-bit view of the current user hive, and CreateSubKey opens the product
            // key or creates it if it does not exist.
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
            using (var key = baseKey.CreateSubKey(RegistryProdKey))
            {
                // Omaha may release for a particular ap a registry key that has a custom install path
                key.SetValue("CustomInstallPath", App.InstallOptions.InstallPath, RegistryValueKind.String);
                // For WebId 'w7' and OptionsHex '1F' this stores '/R /DWID=w7-1F'.
                var storedAppOptions = "/R /DWID=" + App.InstallOptions.WebId + "-" + App.InstallOptions.OptionsHex;
                key.SetValue("SWUSetupOptions", storedAppOptions, RegistryValueKind.String);
            }

            var omahaSetupExeFile = Path.Combine(App.SetupTempPath, "SWUpdaterSetup.exe");
            var fileBytes = Properties.Resources.SWUpdaterSetup;
            // Overwrites any file already at that path.
            File.WriteAllBytes(omahaSetupExeFile, fileBytes);

            // Must run before the ProcessStartInfo is built, because Arguments reads
            // SetupExtraArgs.
            SetupExtraArgs_RemoveEmptyValues();

            var psi = new ProcessStartInfo
            {
                FileName = omahaSetupExeFile,
                Arguments = @"/install """ + SetupExtraArgs + "\"",
                WorkingDirectory = App.SetupTempPath,
            };

            var p = Process.Start(psi);
            Impression.SendSwupdStarted();

            // Blocks the calling thread with no timeout, so the finish impression and its exit
            // code are sent only after the setup exits.
            p.WaitForExit();
            Impression.SendSwupdFinished(p.ExitCode);
        }
    }
}
