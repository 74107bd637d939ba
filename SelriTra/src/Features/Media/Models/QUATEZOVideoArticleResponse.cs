using System.Collections.Generic;
using SelriTra.Models;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Media.Models
{
    /// <summary>
    /// QUATEZO video envelope; "Content" maps onto VideoContent, and AdvertUri is ignored by JSON.
    /// </summary>
    public class QUATEZOVideoArticleResponse
    {
        public QUATEZOVideoArticleResponse()
        {
            VideoContent = new QUATEZOVideoArticleContent();
        }
        [JsonPropertyName("Content")]
        public QUATEZOVideoArticleContent VideoContent { get; set; }
        [JsonIgnore]
        public string AdvertUri { get; set; }
    }
    /// <summary>
    /// QUATEZO video content: one featured article and a channel list, which begins empty.
    /// </summary>
    public class QUATEZOVideoArticleContent
    {
        public QUATEZOVideoArticleContent()
        {
            VideoChannels = new List<VideoChannel>();
        }
        public Article FeaturedVideoArticle { get; set; }

        public List<VideoChannel> VideoChannels { get; set; }

        /// <summary>
        /// Not tied to a JSON name, so it follows the property name if present in the payload.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
