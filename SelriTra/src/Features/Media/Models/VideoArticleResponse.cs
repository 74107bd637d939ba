using System.Collections.Generic;
using SelriTra.Models;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Media.Models
{
    /// <summary>
    /// Video envelope for the non-QUATEZO service; "Content" maps onto VideoContent.
    /// </summary>
    public class VideoArticleResponse
    {
        public VideoArticleResponse()
        {
            // Pre-filled so the empty response returned for QUATEZO still exposes empty lists.
            VideoContent = new VideoArticleContent();
        }
        [JsonPropertyName("Content")]
        public VideoArticleContent VideoContent { get; set; }
        [JsonIgnore]
        public string AdvertUri { get; set; }
    }

    /// <summary>
    /// Here FeaturedVideoArticle is a list, unlike the QUATEZO model, which holds a single article.
    /// </summary>
    public class VideoArticleContent
    {
        public VideoArticleContent()
        {
            FeaturedVideoArticle = new List<Article>();
            VideoChannels = new List<VideoChannel>();
        }
        public List<Article> FeaturedVideoArticle { get; set; }
        
        public List<VideoChannel> VideoChannels { get; set; }
    }
}
