/*
 * Envelope for the video playlist request, where Data holds the playback URL read from
 * AuthenticatedMobileAppPlaybackUrl; Content is untyped.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.ChallengerTV.Models
{
    public class VideoResponse
    {
        [JsonPropertyName("Content")]
        public object Content { get; set; }
        [JsonPropertyName("Data")]
        public VideoData Data { get; set; }
    }


    public class VideoData
    {
        [JsonPropertyName("AuthenticatedMobileAppPlaybackUrl")]
        public string AuthenticatedMobileAppPlaybackUrl { get; set; }
    }
}
