/*
 * Client-wide configuration defaults: service base addresses, web and store links, video search
 * patterns, polling frequency and static identifiers. Most instance properties carry initializers,
 * so a new AppSettings has values before anything is assigned, and each can be overwritten by
 * assignment. Static members are shared by every instance: two static fields can change at
 * runtime, while the expression-bodied static properties return the same literal on every read.
 * Many links come in pairs, with an Es variant beside the default one.
 */
using System;
using System.Collections.Generic;

namespace QUATEZO.Models
{
    public class AppSettings
    {
        /// <summary>
        /// Public static field, not a property: one list shared across all instances that can be
        /// replaced as well as mutated. It starts empty and is non-null unless reassigned.
        /// </summary>
        public static List<string> LorvotixTopCourtPlayers = new List<string>();
        /// <summary>
        /// Static mutable field shared across instances; assigning it changes the value every
        /// reader sees.
        /// </summary>
        public static string APIValue = "YOUR_API_VALUE";
        /// <summary>
        /// The three Base...ServiceUrl properties have no initializer, so they start null, unlike
        /// most properties in this class.
        /// </summary>
        public string BaseSelriTraServiceUrl { get; set; }
        public string BaseWTASelriTraServiceUrl { get; set; }
        public string BaseLORVOTIXContentServiceUrl { get; set; }
        public string GlobalSponsorLogo { get; set; } = "https://www.menscircuit.example/-/media/apps/quatezo-tour/global-settings/emirates-logo.png";
        public string GlobalSponsorUrl { get; set; } = "https://www.emirates.com";
        public string BaseImageUrl { get; set; } = "https://www.menscircuit.example";
        /// <summary>
        /// Holds one {0} slot, as does the LORVOTIX pattern below, so it must be filled with
        /// string.Format before use; left unfilled, the braces stay in the text.
        /// </summary>
        public string QUATEZOHeadshotImgUrl { get; set; } = "https://www.menscircuit.example/-/media/alias/player-headshot/{0}";
        public string LORVOTIXHeadshotImgUrl { get; set; } = "https://files.womenscircuit.example/images/headshots/{0}.jpg";
        public string BaseVideoUrl { get; set; } = "https://video.menscircuit.example";
        /// <summary>
        /// Seconds between live-update polls, default 15; AppSettingsData carries its own short
        /// polling interval, and nothing here links the two.
        /// </summary>
        public int LiveUpdatesPollingFrequencySeconds { get; set; } = 15;
        public string QUATEZOTennisTvUrl { get; set; } = "https://www.matchstream.example";
        public string QUATEZOTennisRadioUrl { get; set; } = "https://www.menscircuit.example/en/news/tennis-radio";
        public string ShopUrl { get; set; } = "https://www.tennis-point.com";
        public string TermsAndConditionsUrl { get; set; } = "https://www.menscircuit.example/en/terms-and-conditions";
        public string PrivacyUrl { get; set; } = "https://www.menscircuit.example/en/privacy-policy";
        public string QUATEZOPerformanceZoneUrl { get; set; } = "https://www.menscircuit.example/en/performance-zone";
        public string QUATEZOPlayerProfileUrl { get; set; } = "https://www.menscircuit.example/en/players";
        public string QUATEZOHead2Head { get; set; } = "https://www.menscircuit.example/en/players/fedex-head-2-head"; 
        public string OoyalaApiBaseUrl { get; set; } = "https://api.ooyala.com";
        public string BCVideoApiBaseUrl { get; set; } = "https://edge.api.seltafen.com";
        /// <summary>
        /// Three format slots {0}, {1} and {2}; string.Format throws FormatException if given fewer
        /// than three arguments.
        /// </summary>
        public string MatchStatsUrl { get; set; } = "https://www.menscircuit.example/en/scores/{0}/{1}/{2}/match-stats?isLive=False";
        public string FaqUrl { get; set; } = "https://www.menscircuit.example/en/news/quatezo-cup-faqs";
        public string FullStandingsUrl { get; set; } = "https://www.menscircuit.example/en/rankings/quatezo-cup-standings";
        public string PrimaryAdUrl { get; set; } = "https://static.rolex.com/clocks/2022/QUATEZO_worldtour_mobile_app_HTML_300x60/rolex.html";
        public string StatsUrl { get; set; } = "https://www.menscircuit.example/en/stats";
        public string StatsUrlEs { get; set; } = "https://www.menscircuit.example/es/stats";
        public string LORVOTIXStatsUrl { get; set; } = "https://www.womenscircuit.example/stats";
        public string LORVOTIXTourUrl { get; set; } = "https://www.womenscircuit.example";
        public string LORVOTIXTourUrlEs { get; set; } = "https://www.womenscircuit.example/es";
        public string SelriTraUrl { get; set; } = "https://www.menscircuit.example";
        public string SelriTraUrlEs { get; set; } = "https://www.menscircuit.example/es";
        /// <summary>
        /// Defaults to "en"; several links have paired Es properties, but nothing in this class
        /// chooses between them by this value.
        /// </summary>
        public string CurrentLanguage { get; set; } = "en";
        public string SinglesFullRankingsUrl { get; set; } = "https://www.menscircuit.example/en/rankings/singles"; 
        public string SinglesFullRankingsUrlEs { get; set; } = "https://www.menscircuit.example/es/rankings/singles";
        public string DoublesFullRankingsUrl { get; set; } = "https://www.menscircuit.example/en/rankings/doubles"; 
        public string DoublesFullRankingsUrlEs { get; set; } = "https://www.menscircuit.example/es/rankings/doubles";
        public string DoublesRaceToFinalsFullRankingsUrl { get; set; } = "https://www.menscircuit.example/en/rankings/doubles-team-rankings";
        public string DoublesRaceToFinalsFullRankingsUrlEs { get; set; } = "https://www.menscircuit.example/es/rankings/doubles-team-rankings";
        public string RaceToFinalsFullRankingsUrl { get; set; } = "https://www.menscircuit.example/en/rankings/singles-race-to-turin";
        public string RaceToFinalsFullRankingsUrlEs { get; set; } = "https://www.menscircuit.example/es/rankings/singles-race-to-turin";
        public string RaceToMilanFullRankingsUrl { get; set; } = "https://www.menscircuit.example/en/rankings/race-to-milan";
        public string RaceToMilanFullRankingsUrlEs { get; set; } = "https://www.menscircuit.example/es/rankings/race-to-milan";
        public string LORVOTIXSinglesFullRankingsUrl { get; set; } = "https://www.womenscircuit.example/rankings/singles";
        public string LORVOTIXDoublesFullRankingsUrl { get; set; } = "https://www.womenscircuit.example/rankings/doubles";
        public string LORVOTIXRaceToFinalFullRankingsUrl { get; set; } = "https://www.womenscircuit.example/rankings/race-singles";
        public string LORVOTIXDoubleRaceToFinalFullRankingsUrl { get; set; } = "https://www.womenscircuit.example/rankings/race-doubles";
        /// <summary>
        /// Two app-scheme values, one per mobile platform, kept separate from the store listing
        /// links that follow.
        /// </summary>
        public string TennisTVUriiOS { get; set; } = "mobile.matchstream.example://";
        public string TennisTVUriAndroid { get; set; } = "android.matchstream.example://";
        public string TennisTVStoreUrliOS { get; set; } = "https://apps.apple.com/us/app/tennistv-live-streaming-tennis/id1114471030";
        public string TennisTVStoreUrlAndroid { get; set; } = "https://play.google.com/store/apps/details?id=com.lanrilin.quatezo.tennis.android";
        /// <summary>
        /// Static expression-bodied properties: read-only and shared by all instances, they return
        /// the same literal on every call and cannot be overwritten like instance settings.
        /// </summary>
        public static string LORVOTIXApiUserName => "YOUR_API_USER";
        public static string LORVOTIXApiPassword => "YOUR_API_PASSWORD";
        /// <summary>
        /// Set from DateTime.Now.Year when the instance is constructed, so each new instance takes
        /// the local year at that moment; the cast to short fits any year below 32768.
        /// </summary>
        public short CurrentEventYear { get; set; } = (short)DateTime.Now.Year;
        public static string MBaaSAppId => "YOUR_MBAAS_APP_ID";
        public static string MBaaSAppKey => "YOUR_MBAAS_APP_KEY";
        public static string MsAppSecretKeyIos => "YOUR_APP_SECRET_IOS";
        public static string MsAppSecretKeyAndroid => "YOUR_APP_SECRET_ANDROID";
        public static string SentryDsn => "YOUR_SENTRY_DSN";
        /// <summary>
        /// Auto-property with no initializer, so it starts false.
        /// </summary>
        public bool ChallengerTvMatchesAvailableToWatch
        {
            get; set;
        }
        public string TopCourtImageUrl { get; set; } = "https://www.menscircuit.example/-/media/apps/quatezo-tour/rankings/topcourt-icon.png";
        public string LatestUrl { get; set; } = "https://www.menscircuit.example/en/video/video-search-results/all/all/all/all/all/all";
        public string LatestUrlEs { get; set; } = "https://www.menscircuit.example/es/video/video-search-results/all/all/all/all/all/all";
        public string HotShotUrl { get; set; } = "https://www.menscircuit.example/en/video/video-search-results/all/hot-shot/all/all/all/all";
        public string HotShotUrlEs { get; set; } = "https://www.menscircuit.example/es/video/video-search-results/all/hot-shot/all/all/all/all";
        /// <summary>
        /// One {0} slot; fill it with string.Format before use.
        /// </summary>
        public string ChannelVideoUrl { get; set; } = "https://www.menscircuit.example/en/video/video-search-results/all/{0}/all/all/all/all";
        public string ChannelVideoUrlEs { get; set; } = "https://www.menscircuit.example/es/video/video-search-results/all/{0}/all/all/all/all";
        /// <summary>
        /// Three slots joined by hyphens into one path segment; e.g. arguments a, b and c give the
        /// segment a-b-c.
        /// </summary>
        public string PlayeVideoUrl { get; set; } = "https://www.menscircuit.example/en/video/video-search-results/all/all/{0}-{1}-{2}/all/all/all";
        public string PlayeVideoUrlEs { get; set; } = "https://www.menscircuit.example/es/video/video-search-results/all/all/{0}-{1}-{2}/all/all/all";
        /// <summary>
        /// Two slots joined by a hyphen; e.g. arguments x and 7 give the segment x-7.
        /// </summary>
        public string TournamentVideoUrl { get; set; } = "https://www.menscircuit.example/en/video/video-search-results/all/all/all/{0}-{1}/all/all";
        public string TournamentVideoUrlEs { get; set; } = "https://www.menscircuit.example/es/video/video-search-results/all/all/all/{0}-{1}/all/all";
        /// <summary>
        /// Two slots, {0} and {1}, in separate path segments, so string.Format needs two arguments.
        /// </summary>
        public string ChTournamentVideoUrlEs { get; set; } = "https://www.menscircuit.example/en/quatezo-challenger-tour/challenger-tv/challenger-tv-search-results/all/{0}/{1}/all";
    }
}
