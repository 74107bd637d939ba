/*
 * Maps the tournament profile overview response. Content holds the editorial parts (details,
 * related videos, channel, social links) and Data holds the tournament itself.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentProfileOverview
    {
        [JsonPropertyName("Content")]
        public TournamentProfileOverviewContent Content { get; set; }
        
        [JsonPropertyName("Data")]
        public TournamentProfileOverviewData Data { get; set; }
    }

    public class TournamentProfileOverviewContent
    {
        [JsonPropertyName("TournamentDetails")]
        public TournamentDetails TournamentDetails { get; set; }
        
        [JsonPropertyName("RelatedVideos")]
        public List<Article> RelatedVideos { get; set; }
        
        public string ChannelName { get; set; }
        
        public List<EntitySocialLink> SocialLinks { get; set; }
        
        /// <summary>
        /// Keeps the links whose SocialLink is non-empty and contains "http", building a new list
        /// on each read. SocialLinks must be non-null.
        /// </summary>
        [JsonIgnore]
        public List<EntitySocialLink> SocialLinksFiltered => SocialLinks.Where(l => !string.IsNullOrEmpty(l.SocialLink) && l.SocialLink.Contains("http")).ToList();

        /// <summary>
        /// A null list makes the lifted comparison false, so a null list and an empty list both
        /// hide video.
        /// </summary>
        [JsonIgnore]
        public bool ShowVideo => RelatedVideos?.Count > 0;
    }
    
    public class TournamentProfileOverviewData
    {
        [JsonPropertyName("Tournament")]
        public TournamentData Tournament { get; set; }
    }
}
