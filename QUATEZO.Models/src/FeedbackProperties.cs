/*
 * Device and build details serialized with System.Text.Json. Four properties carry
 * JsonPropertyName attributes, so their JSON keys contain spaces; e.g. AppVersion is written and
 * read as "App Version". The rest use their property names.
 */
using System.Text.Json.Serialization;

namespace QUATEZO.Models.Services
{
    public class FeedbackProperties
    {
        [JsonPropertyName("App Version")]
        public string AppVersion { get; set; }

        [JsonPropertyName("Build Status")]
        public string BuildStatus { get; set; }

        public string Platform { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        [JsonPropertyName("OS Version")]
        public string OSVersion { get; set; }

        [JsonPropertyName("Device Category")]
        public string DeviceCategory { get; set; }
    }
}
