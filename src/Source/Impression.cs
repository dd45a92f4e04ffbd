/*
 * Reports installer events to a server by filling the StubVertConfig.ImpressionUrl template and
 * fetching it through WebRequestHelper. Every sender catches and logs its own exceptions, so none
 * of them throws to the caller. SendStubStarted is meant to run first; its reply supplies the
 * WebId and the options hex. SendOfferAccepted adds installation details to the query, turns the
 * ini-style reply into the Omaha setup extra args, and may write a wuid value to the registry. The
 * started, accepted and declined events are each sent once per process; the other events may
 * repeat.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Microsoft.Win32;

namespace InstallerWpfApp.Source
{
    public class StubStartedResponse
    {
        public string WebId { get; set; }
        /// <summary>
        /// The default means a failed or unparsable reply still yields usable options.
        /// </summary>
        public string OptionsHex { get; set; } = InstallOptions.OPTIONS_DEFAULT_HEX;
    }

    public class OfferAcceptedResponse
    {
        public string OmahaSetupExtraArgs { get; set; }

        public OfferAcceptedResponse()
        {
            // The existing setup args act as the fallback whenever the request fails or returns
            // nothing.
            OmahaSetupExtraArgs = App.OmahaSetup.SetupExtraArgs;
        }
    }

    public static class Impression
    {
        /// <summary>
        /// Each flag is set after the attempt even if it failed, so a failed event is never
        /// retried.
        /// </summary>
        private static bool stubStartedCalled_ = false;
        private static bool offerAcceptedCalled_ = false;
        private static bool offerDeclinedCalled_ = false;

        private static string GetImpressionUrl(string eventName)
        {
            // "chr_stub_started" should always be called first and never passes the 
            // options to the server since these might have been changed in the installer.
            string options = InstallOptions.GetOptionsDecimal(App.InstallOptions.OptionsHex).ToString();
            if (eventName == "chr_stub_started")
            {
                options = "0";
            }

            StringBuilder url = new StringBuilder(StubVertConfig.ImpressionUrl);
            url.Replace("{domain}", StubVertConfig.Domain);
            // Placeholders missing from the template are left as they are, and a null WebId
            // becomes empty.
            url.Replace("{webId}", App.InstallOptions.WebId ?? "");
            url.Replace("{event}", eventName);
            url.Replace("{options}", options);
            url.Replace("{version}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            return url.ToString();
        }

        /* SendStubStarted should always be called first, and it's also required for registering the WebId in the backend */
        public static StubStartedResponse SendStubStarted()
        {
            StubStartedResponse result = new StubStartedResponse();

            if (stubStartedCalled_)
            {
                // A repeat call returns fresh defaults, not the values parsed the first time.
                return result;
            }

            try
            {
                string url = GetImpressionUrl("chr_stub_started");
                Logger.WriteLine(string.Format("SendStubStarted url: {0}", url));
                byte[] responseBytes = WebRequestHelper.DownloadData(url);
                if (responseBytes == null || responseBytes.Length == 0)
                {
                    // Throwing sends an empty reply to the catch below, so the defaults are
                    // returned and the flag is still set.
                    throw new Exception("SendStubStarted failed: (empty response)");
                }

                string response = Encoding.UTF8.GetString(responseBytes);
                Logger.WriteLine("SendStubStarted response string: " + response);

                /* get the webId from the response by name: */
                string tidKey = "\"tid\":\"";
                // Uses a plain text search instead of a JSON parser, so it needs exactly "tid":"
                // with no spaces. For example, "tid":"abc-0b" gives WebId "abc" and options "0B".
                int posTidKey = response.IndexOf(tidKey);
                if (posTidKey > -1)
                {
                    int posTidKeyEnd = response.IndexOf("\"", posTidKey + tidKey.Length);
                    if (posTidKeyEnd > -1)
                    {
                        string[] parts = response.Substring(posTidKey + tidKey.Length, posTidKeyEnd - (posTidKey + tidKey.Length)).Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        result.WebId = parts.Length == 0 ? "" : parts[0];
                        if (result.WebId == "")
                        {
                            result.WebId = null;
                        }
                        if (parts.Length > 1 && parts[1].Length > 0)
                        {
                            // Padding and keeping the last two characters keep the hex two digits
                            // long: "7" becomes "07", and "10B" becomes "0B".
                            string options = parts[1].Trim().PadLeft(2, '0');
                            result.OptionsHex = options.Substring(options.Length-2, 2).ToUpper();
                            if (!result.OptionsHex.IsValidHex())
                            {
                                result.OptionsHex = InstallOptions.OPTIONS_DEFAULT_HEX;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine(string.Format("SendStubStarted failed: {0}", e));
            }

            // Set even after a failure, so later calls go straight to the early return.
            stubStartedCalled_ = true;

            return result;
        }

        public static void SendOptionsClicked()
        {
            try
            {
                string url = GetImpressionUrl("chr_options_clicked");
                Logger.WriteLine(string.Format("SendOptionsClicked url: {0}", url));
                WebRequestHelper.DownloadData(url);
            }
            catch (Exception e)
            {
                Logger.WriteLine(string.Format("SendOptionsClicked failed: {0}", e));
            }
        }

        /* gets the omaha 'extraargs' for installation of omaha */
        public static OfferAcceptedResponse SendOfferAccepted()
        {
            OfferAcceptedResponse result = new OfferAcceptedResponse();

            if (offerAcceptedCalled_)
            {
                return result;
            }

            try
            {
                StringBuilder url = new StringBuilder(GetImpressionUrl("chr_offer_accepted"));

                // Asks the server for the key=value line format that the parsing below expects.
                url.Append("&format=ini");

                try
                {
                    // Uses the 32-bit view of HKCU. new_inst is 1 when the browser's uninstall key
                    // is missing, and the parameter is left out entirely if the registry cannot be
                    // read.
                    using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                    {
                        using (RegistryKey uninstallKey = baseKey.OpenSubKey(Config.RegistryBrowserUninstallKey))
                        {
                            bool newInst = (uninstallKey == null);
                            url.Append("&new_inst=").Append(newInst ? "1" : "0");
                        }
                    }
                }
                catch
                {
                    Logger.WriteLine("WARNING: Attempt to access RegistryBrowserUninstallKey failed");
                }

                try
                {
                    string os = SysInfo.Instance.GetOSInfo();
                    // The OS string is URL-encoded because it is placed straight into the query.
                    url.Append("&os=").Append(HttpUtility.UrlEncode(os));
                }
                catch
                {
                    Logger.WriteLine("WARNING: GetOSInfo failed");
                }

                Logger.WriteLine(string.Format("SendOfferAccepted url: {0}", url));
                byte[] responseBytes = WebRequestHelper.DownloadData(url.ToString());
                string response = "";
                if (responseBytes != null && responseBytes.Length > 0)
                {
                    response = Encoding.UTF8.GetString(responseBytes);
                    Logger.WriteLine("SendOfferAccepted response: " + response);

                    // A reply containing '>' is treated as non-ini content and emptied, which
                    // leaves only the default args.
                    if (response.Contains(">"))
                        response = "";
                    
                    string[] kvps = response.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    // Works on a copy, so the shared DefaultArgs are not changed.
                    var d = new Dictionary<string, string>(App.OmahaSetup.DefaultArgs);
                    for (int i = 0; i < kvps.Length; ++i)
                    {
                        // Lines that do not split into exactly two parts are ignored. For example,
                        // "vertical=a=b" and "vertical=" are both skipped.
                        string[] kvp = kvps[i].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (kvp.Length == 2)
                        {
                            string k = kvp[0];
                            // Only these four keys can add to or override the defaults; any other
                            // key except wuid is dropped.
                            if (k == "experiments" || k == "usagestats" || k == "installdataindex" || k == "vertical")
                            {
                                string v = kvp[1];
                                if (d.ContainsKey(k))
                                {
                                    d[k] = v;
                                }
                                else
                                {
                                    d.Add(k, v);
                                }
                            }
                            else if (k == "wuid") {
                                // wuid never enters the args; it is normalised to have braces and
                                // then stored in the registry.
                                string v = kvp[1].Trim();
                                if (!v.StartsWith("{")) {
                                    Logger.WriteLine("WARNING: start curly backet missing in wuid: [" + v + "]");
                                    v = "{" + v;
                                }
                                if (!v.EndsWith("}"))
                                {
                                    Logger.WriteLine("WARNING: end curly backet missing in wuid: [" + v + "]");
                                    v = v + "}";
                                }
                                // After bracing, the value must be exactly 38 characters long, or
                                // it is discarded and nothing is written.
                                if (v.Length != 38) {
                                    Logger.WriteLine("WARNING: malformed wuid: [" + v + "] This could cause a wrong behaviour in the installation process");
                                    v = "";
                                }
                                if (v != "") {
                                    /* copy wuid into Registry */
                                    using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                                    {
                                        // CreateSubKey opens the key or creates it if it is
                                        // missing.
                                        using (RegistryKey updaterKey = baseKey.CreateSubKey(Config.RegistryUpdaterKey))
                                        {
                                            updaterKey.SetValue(k, v, RegistryValueKind.String);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    /* encode the VERTICAL field with form url encoding for sake of easier backend implementation */
                    result.OmahaSetupExtraArgs = App.OmahaSetup.ArgsToFormUrlEncoded(d);
                }
                else
                {
                    // With an empty reply, the result keeps the setup args set by its constructor.
                    Logger.WriteLine("SendOfferAccepted response empty");
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine(string.Format("SendOfferAccepted failed: {0}", e));
            }

            offerAcceptedCalled_ = true;

            return result;
        }

        public static void SendFreeSpaceImpression(long freeBytes)
        {
            try
            {
                string url = GetImpressionUrl("ins_user_space");
                // Appends the free byte count as a plain decimal number.
                url += string.Format("&sp={0}", freeBytes);
                Logger.WriteLine(string.Format("SendFreeSpaceImpression url: {0}", url));
                WebRequestHelper.DownloadData(url);
            }
            catch(Exception e)
            {
                Logger.WriteLine(string.Format("SendFreeSpaceImpression failed: {0}", e));
            }
        }

        public static void SendSwupdStarted()
        {
            try
            {
                string url = GetImpressionUrl("chr_swupd_started");
                Logger.WriteLine(string.Format("SendSwupdStarted url: {0}", url));
                WebRequestHelper.DownloadData(url);
            }
            catch(Exception e)
            {
                Logger.WriteLine(string.Format("SendSwupdStarted failed: {0}", e));
            }
        }

        public static void SendSwupdFinished(int swupdExitCode)
        {
            try
            {
                string url = GetImpressionUrl("chr_swupd_finished");
                // Adds the updater's exit code to the event.
                url += string.Format("&swexcr={0}", swupdExitCode);

                Logger.WriteLine(string.Format("SendSwupdFinished url: {0}", url));
                WebRequestHelper.DownloadData(url);
            }
            catch(Exception e)
            {
                Logger.WriteLine(string.Format("SendSwupdFinished failed: {0}", e));
            }
        }


        public static void SendOfferDeclined()
        {
            // Guards against repeat sends, for example when the window's close handler runs more
            // than once.
            if (offerDeclinedCalled_)
            {
                return;
            }

            try
            {
                string url = GetImpressionUrl("chr_offer_declined");
                Logger.WriteLine(string.Format("SendOfferDeclined url: {0}", url));
                WebRequestHelper.DownloadData(url);
            }
            catch (Exception e)
            {
                Logger.WriteLine(string.Format("SendOfferDeclined failed: {0}", e));
            }

            offerDeclinedCalled_ = true;
        }
    }
}
