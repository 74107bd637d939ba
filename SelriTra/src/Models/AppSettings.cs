/*
 * Holds the app's configuration as one mutable model: service base addresses, fixed web, video,
 * ranking and store links, timing and language values, and the signed-in user. Instance properties
 * carry initializer defaults that any holder can overwrite, while the static members are shared by
 * every instance no matter which settings object is in use. Several links are composite-format
 * templates whose numbered slots must be filled through string.Format before use. Many site links
 * come in pairs whose Es twin points at the /es path. Article and PlayerInfo read BaseImageUrl
 * through App.CurrentSettings to turn relative image paths into absolute ones.
 */
using System.Collections.Generic;

namespace SelriTra.Models
{
    public class AppSettings
    {
        #region Properties

        /// <summary>
        /// The three base service addresses have no initializer, so they stay null until something
        /// assigns them.
        /// </summary>
        public string BaseSelriTraServiceUrl { get; set; }

        public string BaseLORVOTIXSelriTraServiceUrl { get; set; }

        public string BaseLORVOTIXContentServiceUrl { get; set; }

        /// <summary>
        /// Expression-bodied statics like this one have no setter: they are read-only, belong to
        /// the type rather than an instance, and return the same string on every read.
        /// </summary>
        public static string LORVOTIXApiUserName => "YOUR_API_USERNAME";

        public static string LORVOTIXApiPassword => "YOUR_API_PASSWORD";

        /// <summary>
        /// Starts false because no initializer is given.
        /// </summary>
        public bool ChallengerTvMatchesAvailableToWatch { get; set;}

        public static string MBaaSAppId => "YOUR_MBAAS_APP_ID";

        public static string MBaaSAppKey => "YOUR_MBAAS_APP_KEY";

        public static string MsAppSecretKeyIos => "YOUR_IOS_APP_SECRET";

        public static string MsAppSecretKeyAndroid => "YOUR_ANDROID_APP_SECRET";

        /// <summary>
        /// Initializer values are defaults only; each has a public setter, so another settings
        /// instance can carry different values.
        /// </summary>
        public string GlobalSponsorLogo { get; set; } = "https://www.tennisleague.example/-/media/apps/league/global-settings/sponsor-logo.png";

        public string GlobalSponsorUrl { get; set; } = "https://www.globalsponsor.example";

        public string BaseImageUrl { get; set; } = "https://www.tennisleague.example";

        /// <summary>
        /// Has one {0} slot, so string.Format needs exactly one argument for it;
        /// LORVOTIXHeadshotImgUrl below follows the same one-slot pattern.
        /// </summary>
        public string QUATEZOHeadshotImgUrl { get; set; } = "https://www.tennisleague.example/-/media/alias/player-headshot/{0}";

        public string LORVOTIXHeadshotImgUrl { get; set; } = "https://files.womensleague.example/images/headshots/{0}.jpg";

        public string BaseVideoUrl { get; set; } = "https://video.tennisleague.example";

        /// <summary>
        /// An int count of seconds; the default of 15 means one poll every 15 seconds.
        /// </summary>
        public int LiveUpdatesPollingFrequencySeconds { get; set; } = 15;

        public string QUATEZOTennisTvUrl { get; set; } = "https://www.matchstream.example";

        public string QUATEZOTennisRadioUrl { get; set; } = "https://www.tennisleague.example/en/news/tennis-radio";

        public string ShopUrl { get; set; } = "https://www.racketshop.example";

        public string TermsAndConditionsUrl { get; set; } = "https://www.tennisleague.example/en/terms-and-conditions";

        public string PrivacyUrl { get; set; } = "https://www.tennisleague.example/en/privacy-policy";

        public string QUATEZOPerformanceZoneUrl { get; set; } = "https://www.tennisleague.example/en/performance-zone";

        public string QUATEZOPlayerProfileUrl { get; set; } = "https://www.tennisleague.example/en/players";

        public string QUATEZOHead2Head { get; set; } = "https://www.tennisleague.example/en/players/head-2-head";

        public string OoyalaApiBaseUrl { get; set; } = "https://api.ooyala.com";

        public string BCVideoApiBaseUrl { get; set; } = "https://edge.api.seltafen.com";

        /// <summary>
        /// Has three slots, {0} to {2}, so string.Format needs at least three arguments or it
        /// throws FormatException.
        /// </summary>
        public string MatchStatsUrl { get; set; } = "https://www.tennisleague.example/en/scores/{0}/{1}/{2}/match-stats?isLive=False";

        public string FaqUrl { get; set; } = "https://www.tennisleague.example/en/news/team-cup-faqs";

        public string FullStandingsUrl { get; set; } = "https://www.tennisleague.example/en/rankings/team-cup-standings";

        public string PrimaryAdUrl { get; set; } = "https://static.adpartner.example/clocks/2022/mobile_app_HTML_300x60/ad.html";

        public string StatsUrl { get; set; } = "https://www.tennisleague.example/en/stats";

        /// <summary>
        /// Each property ending in Es holds the /es counterpart of the English link declared just
        /// before it.
        /// </summary>
        public string StatsUrlEs { get; set; } = "https://www.tennisleague.example/es/stats";

        public string LORVOTIXStatsUrl { get; set; } = "https://www.womensleague.example/stats";

        public string LORVOTIXTourUrl { get; set; } = "https://www.womensleague.example";

        public string LORVOTIXTourUrlEs { get; set; } = "https://www.womensleague.example/es";

        public string SelriTraUrl { get; set; } = "https://www.tennisleague.example";

        public string SelriTraUrlEs { get; set; } = "https://www.tennisleague.example/es";

        /// <summary>
        /// Defaults to "en"; a plain string with no check against the available languages.
        /// </summary>
        public string CurrentLanguage { get; set; } = "en";

        public string SinglesFullRankingsUrl { get; set; } = "https://www.tennisleague.example/en/rankings/singles";

        public string SinglesFullRankingsUrlEs { get; set; } = "https://www.tennisleague.example/es/rankings/singles";

        public string DoublesFullRankingsUrl { get; set; } = "https://www.tennisleague.example/en/rankings/doubles";

        public string DoublesFullRankingsUrlEs { get; set; } = "https://www.tennisleague.example/es/rankings/doubles";

        public string DoublesRaceToFinalsFullRankingsUrl { get; set; } = "https://www.tennisleague.example/en/rankings/doubles-team-rankings";

        public string DoublesRaceToFinalsFullRankingsUrlEs { get; set; } = "https://www.tennisleague.example/es/rankings/doubles-team-rankings";

        public string RaceToFinalsFullRankingsUrl { get; set; } = "https://www.tennisleague.example/en/rankings/singles-race-to-turin";

        public string RaceToFinalsFullRankingsUrlEs { get; set; } = "https://www.tennisleague.example/es/rankings/singles-race-to-turin";

        public string RaceToMilanFullRankingsUrl { get; set; } = "https://www.tennisleague.example/en/rankings/race-to-milan";

        public string RaceToMilanFullRankingsUrlEs { get; set; } = "https://www.tennisleague.example/es/rankings/race-to-milan";

        public string LORVOTIXSinglesFullRankingsUrl { get; set; } = "https://www.womensleague.example/rankings/singles";

        public string LORVOTIXDoublesFullRankingsUrl { get; set; } = "https://www.womensleague.example/rankings/doubles";

        public string LORVOTIXRaceToFinalFullRankingsUrl { get; set; } = "https://www.womensleague.example/rankings/race-singles";

        public string LORVOTIXDoubleRaceToFinalFullRankingsUrl { get; set; } = "https://www.womensleague.example/rankings/race-doubles";

        /// <summary>
        /// These two are app-scheme URIs rather than web links, one per platform; the two store
        /// links that follow are also split by platform.
        /// </summary>
        public string TennisTVUriiOS { get; set; } = "mobile.matchstream.example://";

        public string TennisTVUriAndroid { get; set; } = "android.matchstream.example://";

        public string TennisTVStoreUrliOS { get; set; } = "https://apps.apple.com/us/app/matchstream-live-streaming/id1000000000";

        public string TennisTVStoreUrlAndroid { get; set; } = "https://play.google.com/store/apps/details?id=com.example.matchstream.android";

        /// <summary>
        /// Unlike the expression-bodied statics, this is a public static field, so any code can
        /// reassign it and the change is seen through every instance.
        /// </summary>
        public static string APIValue = "YOUR_API_KEY";

        /// <summary>
        /// Taken from the local clock once, when the instance is constructed; it does not move
        /// forward if the same instance is still alive after the year changes.
        /// </summary>
        public short CurrentEventYear { get; set; } = (short)System.DateTime.Now.Year;

        /// <summary>
        /// Without an initializer this holds the enum's zero value until assigned.
        /// </summary>
        public SelriTra.Models.Enums.TournamentSchedule TournamentSchedule { get; set; }

        /// <summary>
        /// The signed-in user's details by name ("userId"); null while nobody is signed in.
        /// </summary>
        public Dictionary<string, string> CurrentUser { get; set; }

        public string TopCourtImageUrl { get; set; } = "https://www.tennisleague.example/-/media/apps/league/rankings/topcourt-icon.png";

        /// <summary>
        /// A shared, mutable static list of 30 ids stored as strings, so lookups against it must
        /// compare strings, and any change made through one caller is seen by all.
        /// </summary>
        public static List<string> LorvotixTopCourtPlayers = new List<string>()
        {
            "50020",
            "40106",
            "230220",
            "314320",
            "325088",
            "319001",
            "326408",
            "312001",
            "316161",
            "315683",
            "326384",
            "326735",
            "320760",
            "317755",
            "315232",
            "316956",
            "325725",
            "320942",
            "314206",
            "316959",
            "316738",
            "313907",
            "319939",
            "318312",
            "318516",
            "315616",
            "313796",
            "319125",
            "190008",
            "160142"
        };

        public string LatestUrl { get; set; } = "https://www.tennisleague.example/en/video/video-search-results/all/all/all/all/all/all";

        public string LatestUrlEs { get; set; } = "https://www.tennisleague.example/es/video/video-search-results/all/all/all/all/all/all";

        public string HotShotUrl { get; set; } = "https://www.tennisleague.example/en/video/video-search-results/all/hot-shot/all/all/all/all";

        public string HotShotUrlEs { get; set; } = "https://www.tennisleague.example/es/video/video-search-results/all/hot-shot/all/all/all/all";

        /// <summary>
        /// One {0} slot sits in the path segment that is all in the Latest link.
        /// </summary>
        public string ChannelVideoUrl { get; set; } = "https://www.tennisleague.example/en/video/video-search-results/all/{0}/all/all/all/all";

        public string ChannelVideoUrlEs { get; set; } = "https://www.tennisleague.example/es/video/video-search-results/all/{0}/all/all/all/all";

        /// <summary>
        /// Three slots, {0} to {2}, are joined by hyphens into a single path segment, so three
        /// arguments are needed.
        /// </summary>
        public string PlayeVideoUrl { get; set; } = "https://www.tennisleague.example/en/video/video-search-results/all/all/{0}-{1}-{2}/all/all/all";

        public string PlayeVideoUrlEs { get; set; } = "https://www.tennisleague.example/es/video/video-search-results/all/all/{0}-{1}-{2}/all/all/all";

        /// <summary>
        /// Two slots, {0} and {1}, are joined by a hyphen into one path segment.
        /// </summary>
        public string TournamentVideoUrl { get; set; } = "https://www.tennisleague.example/en/video/video-search-results/all/all/all/{0}-{1}/all/all";

        public string TournamentVideoUrlEs { get; set; } = "https://www.tennisleague.example/es/video/video-search-results/all/all/all/{0}-{1}/all/all";

        /// <summary>
        /// Has two slots, {0} and {1}, in separate path segments.
        /// </summary>
        public string ChTournamentVideoUrlEs { get; set; } = "https://www.tennisleague.example/en/challenger/challenger-tv/challenger-tv-search-results/all/{0}/{1}/all";

        #endregion
    }
}
