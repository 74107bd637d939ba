/*
 * Envelope for article details: the "Content" field fills MainContent, and "Data" is kept untyped.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Media.Models
{
    public class ArticleDetailsResponse
    {
        [JsonPropertyName("Content")]
        public ArticleDetailsContent MainContent { get; set; }

        [JsonPropertyName("Data")]
        public object Data { get; set; }
    }
}
