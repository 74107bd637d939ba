/*
 * Maps a push payload's Target, NewsId, video article and tournament details, each under the same
 * JSON name as its property.
 */
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Models
{
    public class QUATEZOPushData
    {
        [JsonPropertyName("Target")]
        public string Target { get; set; }

        [JsonPropertyName("NewsId")]
        public string NewsId { get; set; }

        /// <summary>
        /// The VideoSource object is read with Article's rules, including its string-named
        /// ArticleType.
        /// </summary>
        [JsonPropertyName("VideoSource")]
        public Article VideoSource { get; set; }

        [JsonPropertyName("TournamentInfo")]
        public TournamentPushData TournamentInfo { get; set; }
    }
}
