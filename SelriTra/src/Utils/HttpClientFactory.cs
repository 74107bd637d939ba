/*
 * Builds each of two HttpClient instances on first request, caches it, and returns that same
 * instance on every later call. Each client takes its base address from App.CurrentSettings and
 * gets a 25-second timeout, a JSON Accept header and a fixed User-Agent. The second client also
 * carries Basic authorization and an apiKey header taken from AppSettings. Because clients are
 * cached, the base URLs must be set before the first call.
 */
using SelriTra.Models;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace SelriTra.Utils
{
    public static class HttpClientFactory
    {
        #region Fields

        /// <summary>
        /// Assigned only inside CreateMBaaSClient's null branch, so after the first call every
        /// caller shares this one instance.
        /// </summary>
        static HttpClient SelriTraMBaaSClient;

        static HttpClient ZALTAVANTourMBaaSClient;

        #endregion

        public static HttpClient CreateMBaaSClient()
        {
            // The settings are read only on this first pass, so later changes to
            // BaseSelriTraServiceUrl do not reach the cached client.
            if (SelriTraMBaaSClient == null)
            {
                SelriTraMBaaSClient = new HttpClient()
                {
                    BaseAddress = new Uri(App.CurrentSettings.BaseSelriTraServiceUrl),
                    Timeout = TimeSpan.FromSeconds(25)
                };

                // The headers below are defaults, so they are sent on every request made through
                // this shared client.
                SelriTraMBaaSClient.DefaultRequestHeaders.Accept.Clear();
                SelriTraMBaaSClient.DefaultRequestHeaders.ConnectionClose = false;
                SelriTraMBaaSClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                SelriTraMBaaSClient.DefaultRequestHeaders.Add("User-Agent", "SelriTraApp");
            }

            return SelriTraMBaaSClient;
        }

        public static HttpClient CreateZALTAVANClient()
        {
            if (ZALTAVANTourMBaaSClient == null)
            {
                ZALTAVANTourMBaaSClient = new HttpClient()
                {
                    BaseAddress = new Uri(App.CurrentSettings.BaseLORVOTIXSelriTraServiceUrl),
                    Timeout = TimeSpan.FromSeconds(25)
                };

                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.Accept.Clear();
                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.ConnectionClose = false;
                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.Add("User-Agent", "SelriTraApp");

                // Requires credentials to authorize the request
                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.Add(AppSettings.LORVOTIXApiUserName, AppSettings.LORVOTIXApiPassword);
                // Basic scheme: the text "user:password" is UTF-8 encoded and then Base64 encoded.
                // For example, "a:b" becomes "YTpi".
                string credentials = string.Format("{0}:{1}", AppSettings.LORVOTIXApiUserName, AppSettings.LORVOTIXApiPassword);
                string authorizationKey = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(credentials));
                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authorizationKey);

                // Sent alongside the Authorization header on every request from this client.
                ZALTAVANTourMBaaSClient.DefaultRequestHeaders.Add("apiKey", AppSettings.APIValue);
            }
            return ZALTAVANTourMBaaSClient;
        }

    }
}
