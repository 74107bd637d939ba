/*
 * The feedback payload serialized with System.Text.Json; the attributes fix the lowercase JSON
 * names. Properties starts as an empty FeedbackProperties, so the payload carries a nested object
 * even before its fields are filled in.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Feedback
{
    public class UserFeedback
    {
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("language")]
        public string Language { get; set; }

        [JsonPropertyName("properties")]
        public FeedbackProperties Properties { get; set; }

        public UserFeedback()
        {
            Properties = new FeedbackProperties();
        }
    }
}
