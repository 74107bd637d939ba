/*
 * Envelope for a news list: "Content" fills NewsResponse, which is created up front so an empty
 * response still has one; AdvertUri is skipped by JSON.
 */
using System.Text.Json.Serialization;
namespace SelriTra.Features.Media.Models
{
    public class NewsArticleResponse
    {
        [JsonPropertyName("Content")]
        public NewsResponse NewsResponse { get; set; }
        public NewsArticleResponse()
        {
            NewsResponse = new NewsResponse();
        }
        [JsonIgnore]
        public string AdvertUri { get; set; }
    }
}
