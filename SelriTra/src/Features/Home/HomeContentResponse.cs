/*
 * Envelopes for JSON payloads: the "Content" member is read into a typed model, while "Data" is
 * kept untyped.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Home
{
    public class HomeContentResponse
    {
        [JsonPropertyName("Content")]
        public HomeContent? MainContent { get; set; }

        /// <summary>
        /// System.Text.Json fills an object property with a JsonElement.
        /// </summary>
        [JsonPropertyName("Data")]
        public object? Data { get; set; }
    }

    public class NewsContentResponse
    {
        [JsonPropertyName("Content")]
        public NewsContent? MainContent { get; set; }

        [JsonPropertyName("Data")]
        public object? Data { get; set; }
    }
}
