using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using SelriTra.Features.Localization;
using Xamarin.Essentials;

namespace SelriTra.Features.Feedback
{
    public class FeedbackService : IFeedbackService
    {
        #region PROTECTED CONTROLS
        protected readonly HttpClient _httpClient;
        #endregion

        #region PRIVATE CONTROLS
        private const string FeedbackSubmissionUri = "/api/applications/YOUR_APPLICATION_ID/submit?key=YOUR_API_KEY";
        #endregion

        #region CONSTRUCTOR
        public FeedbackService()
        {
            if (_httpClient is null)
            {
                var server = Environment.GetEnvironmentVariable("SELRITRA_SERVER_URL");
                _httpClient = new HttpClient { BaseAddress = new Uri(string.IsNullOrEmpty(server) ? "https://doorbell.io" : $"{server}/feedback"), Timeout = new TimeSpan(0, 0, 20) };
                _httpClient.DefaultRequestHeaders.Accept.Clear();
                _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _httpClient.DefaultRequestHeaders.Add("User-Agent", "SelriTraApp");
            }
        }
        #endregion

        #region INTERFACE IMPLEMENTATION
        public async Task<string> SubmitFeedbackAsync(UserFeedback userFeedback)
        {
            string feedbackResponse = string.Empty;

            if (userFeedback != null)
            {
                #if DEBUG
                string buildDebuggingStatus = "Debug";
                #else
                string buildDebuggingStatus = "Release";
                #endif

                userFeedback.Language = LanguageUtility.GetCultureISOName();
                userFeedback.Properties = new FeedbackProperties
                {
                    AppVersion = VersionTracking.CurrentVersion,
                    BuildStatus = buildDebuggingStatus,
                    Platform = DeviceInfo.Platform.ToString(),
                    Manufacturer = DeviceInfo.Manufacturer,
                    Model = DeviceInfo.Model,
                    OSVersion = DeviceInfo.VersionString,
                    DeviceCategory = DeviceInfo.Idiom.ToString()
                };

                var userFeedBackJson = new StringContent(JsonSerializer.Serialize(userFeedback), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.PostAsync(FeedbackSubmissionUri, userFeedBackJson);

                if (response is not null && response.IsSuccessStatusCode)
                {
                    feedbackResponse = await response.Content?.ReadAsStringAsync();
                }
            }

            return feedbackResponse;
        }
        #endregion
    }
}
