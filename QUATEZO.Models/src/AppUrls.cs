/*
 * Per-tour set of link strings held by each ZALTAVAN block, one string property per destination,
 * all null until assigned. Entries ending in Url hold web addresses. The IosUri and AndroidUri
 * pairs hold separate values for each mobile platform.
 */
namespace QUATEZO.Models.Services
{
    public class AppUrls
    {
        public string WebsiteBaseUrl { get; set; }
        public string VideoBaseUrl { get; set; }        
        public string TennisTvUrl { get; set; }
        public string TennisRadioUrl { get; set; }
        public string ShopUrl { get; set; }
        public string TennisTvIosUri { get; set; }
        public string TennisTvAndroidUri { get; set; }
        public string TermsAndConditionsUrl { get; set; }
        public string PrivacyPolicyUrl { get; set; }
        public string StatsUrl { get; set; }
        public string PerformanceZone { get; set; }
        public string PlayersUrl { get; set; }
        public string Head2HeadUrl { get; set; }
        /// <summary>
        /// OoyalaApiBaseUrl and BCVideoApiBaseUrl share names with AppSettings properties that
        /// carry built-in defaults; these copies have none and start null.
        /// </summary>
        public string OoyalaApiBaseUrl { get; set; }
        public string MatchStatsUrl { get; set; }
        public string FaqUrl { get; set; }
        public string FullStandingsUrl { get; set; }
        public string VideoStreamApiBaseUrl { get; set; }
        public string VideoStreamBaseUrl { get; set; }
        public string NewsletterUrl { get; set; }
        public string WTADZNUrl { get; set; }
        public string LORVOTIXInsiderPodcast { get; set; }
        public string LORVOTIXBroadcastUri { get; set; }
        public string BCVideoApiBaseUrl { get; set; }
        public string PlayerHeadshotAliasUrlPattern { get; set; }
        public string QUATEZOServesUrl { get; set; }
    }
}
