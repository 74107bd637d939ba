/*
 * Builds two shared HttpClient instances, one per service base URL. Each is created on its first
 * request and returned unchanged after that, so the configuration passed on later calls is
 * ignored. Both come from CreateBaseHttpClient, which routes requests through Sentry's message
 * handler and sets the base address, a 25-second timeout, and JSON, no-cache and user-agent
 * headers. The second client then adds Basic authentication built from a fixed user name and the
 * configured password, plus an API key header.
 */
using Sentry;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using QUATEZO.Models.Configs;
using System.Text;

namespace QUATEZO.Services
{
	public static class HttpClientFactory
    {
        const string ContentType = "application/json";
        const string UserAgentName = "User-Agent";
        const string HeaderScheme = "Basic";
        const string LORVOTIXApiUserName = "demo-account";
        const string ApiKeyName = "apiKey";
        /// <summary>
        /// Shared by every request of both clients; a request that runs longer is cancelled by
        /// HttpClient.
        /// </summary>
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(25);

        /// <summary>
        /// Each cached client stays null until its Create method first runs, and is then reused for
        /// the rest of the process.
        /// </summary>
        private static HttpClient _quatezoHttpClient;
        private static HttpClient _lorvotixHttpClient;

        public static HttpClient CreateMBaaSClient(ServerConfiguration serverConfiguration)
        {
            if (_quatezoHttpClient == null)
            {
                _quatezoHttpClient = CreateBaseHttpClient(serverConfiguration.BaseSelriTraServiceUrl, serverConfiguration.UserAgent);
            }
            return _quatezoHttpClient;
        }

        public static HttpClient CreateZALTAVANClient(ServerConfiguration serverConfiguration)
        {
            if (_lorvotixHttpClient == null)
            {
                _lorvotixHttpClient = CreateBaseHttpClient(serverConfiguration.BaseWTASelriTraServiceUrl, serverConfiguration.UserAgent);
                _lorvotixHttpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
                _lorvotixHttpClient.DefaultRequestHeaders.Add(LORVOTIXApiUserName, serverConfiguration.LORVOTIXApiPassword);
                // The user name and password are joined by a colon, UTF-8 encoded and then Base64
                // encoded, so the header reads "Basic " followed by that text.
                var authenticationString = $"{LORVOTIXApiUserName}:{serverConfiguration.LORVOTIXApiPassword}";
                var base64EncodedAuthenticationString = Convert.ToBase64String(Encoding.UTF8.GetBytes(authenticationString));
                _lorvotixHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(HeaderScheme, base64EncodedAuthenticationString);
                _lorvotixHttpClient.DefaultRequestHeaders.Add(ApiKeyName, serverConfiguration.LORVOTIXApiKey);
            }
            return _lorvotixHttpClient;
        }

        private static HttpClient CreateBaseHttpClient(string baseUrl, string userAgent)
        {
            var httpClient = new HttpClient(new SentryHttpMessageHandler())
			{
				BaseAddress = new Uri(baseUrl),
				Timeout = DefaultTimeout,
			};
			// Clearing first leaves JSON as the only accepted media type.
			httpClient.DefaultRequestHeaders.Accept.Clear();
			httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
			httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(ContentType));
			// A value of false keeps connections open so later requests can reuse them.
			httpClient.DefaultRequestHeaders.ConnectionClose = false;
			httpClient.DefaultRequestHeaders.Add(UserAgentName, userAgent);
			return httpClient;
		}
	}
}
