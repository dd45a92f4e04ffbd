/*
 * Sets the TLS versions for new connections and downloads a URL's whole body into memory with one
 * GET request. Init comes first, and DownloadData logs any failure and rethrows it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;

namespace InstallerWpfApp.Source
{
    public static class WebRequestHelper
    {
        /// <summary>
        /// Must run before the first request. ServicePointManager settings apply to connections
        /// created after this call. A runtime that rejects the TLS 1.3 flag gets TLS 1.2 alone.
        /// </summary>
        public static void Init()
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }
            catch (NotSupportedException)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
        }

        /// <summary>
        /// Returns the full body as a byte array. Any error is logged with the URL and rethrown, so
        /// a return is never null. That includes a non-success status, which GetResponse raises as
        /// a WebException.
        /// </summary>
        public static byte[] DownloadData(string url)
        {
            byte[] fileBytes = null;
            WebResponse response = null;

            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                // Timeout limits waiting for the response and ReadWriteTimeout limits each read of
                // the body, both at 10 s. A large body that keeps arriving can therefore take
                // longer than 10 s in total.
                request.Timeout = 10 * 1000;
                request.ReadWriteTimeout = 10 * 1000;
                request.Method = "GET";
                request.AllowAutoRedirect = true;
                // NoCacheNoStore neither reads from nor writes to the local cache, so every call
                // reaches the server.
                request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
                request.UserAgent = Config.RequestUserAgent;

                response = request.GetResponse();
                using (Stream responseStream = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    responseStream.CopyTo(ms);
                    fileBytes = ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine($"DownloadData failed for url: {url} Exception: {ex}");
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
            finally
            {
                // response is still null if the failure came before GetResponse returned. Closing
                // it here frees the connection on both the success and failure paths.
                if (response != null)
                {
                    response.Close();
                }
            }

            return fileBytes;
        }
    }
}
