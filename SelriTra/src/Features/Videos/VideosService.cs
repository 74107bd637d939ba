/*
 * Describes the JSON shapes returned by the video content gateway and fetches them through
 * InvokeAPI, which is inherited from AppMBaaSBase. GetVideoContentAsync loads the video content
 * for the current language, with a featured article and its channels. GetVideosAsync searches
 * videos by an id whose kind comes from a VideoBy value, and returns the response as received.
 */
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading.Tasks;


namespace SelriTra.Features.Videos
{
    public class VideoArticleResponse
    {
        /// <summary>
        /// Maps the JSON key "Content" onto VideoContent.
        /// </summary>
        [JsonPropertyName("Content")]
        public VideoArticleContent VideoContent { get; set; }
    }

    public class VideoArticleContent
    {
        public VideoArticle FeaturedVideoArticle { get; set; }

        public List<VideoChannels> VideoChannels { get; set; }
    }

    public class VideoChannels
    {
        [JsonPropertyName("ChannelName")]
        public string ChannelName { get; set; }    
        public int Slot { get; set; }

        [JsonPropertyName("Videos")]
        public List<Article> Videos { get; set; }
    }
    public class VideoContent
    {
        public Article FeaturedVideoArticle { get; set; }

        public List<VideoChannel> VideoChannels { get; set; }
    }

    public class VideosResponse
    {
        [JsonPropertyName("Content")]
        public VideoContent MainContent { get; set; }

        [JsonPropertyName("Data")]
        public object Data { get; set; }

    }

    public class VideosService : AppMBaaSBase, IVideosService
    {
        readonly string VideosServiceUri = "/api/v2/gateway/content/video?language={0}";
        /// <summary>
        /// Both {0} and {1} take the VideoBy member name and {2} takes the id; for a member named N
        /// and id "42", the path ends in "/search/byN?Nid=42".
        /// </summary>
        readonly string VideosByIdUri = "/api/v2/gateway/content/video/search/by{0}?{1}id={2}";

        public async Task<VideoContent> GetVideoContentAsync()
        {
            VideoContent content = null;
            string requestUri = string.Format(VideosServiceUri, App.CurrentSettings.CurrentLanguage);
            var result = await InvokeAPI<VideosResponse>(requestUri);
            // A null response yields null content, so callers must handle a missing result.
            if (result != null)
            {
                content = result.MainContent;
            }
            return content;
        }

        public async Task<VideoArticleResponse> GetVideosAsync(string sourceId, VideoBy videoType)
        {
            string requestUri = string.Format(VideosByIdUri, videoType.ToString(), videoType.ToString(), sourceId);
            return await InvokeAPI<VideoArticleResponse>(requestUri);
        }
    }
}
