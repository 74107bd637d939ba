/*
 * Defines the object graph for the global application settings that GlobalSettingsService returns:
 * event data, plus content such as two ZALTAVAN groups, sponsor images, URLs, social links and
 * descriptive texts. The types hold data only, apart from the SponsorImage properties, which pick
 * a light or dark image at read time. The constructors of AppSettingsContent, ZALTAVAN and
 * Sponsors create every nested object they declare, so a newly constructed instance can be walked
 * without null checks. String and bool properties, by contrast, start at null and false.
 */
namespace SelriTra.Features.Config
{
    /// <summary>
    /// Content and Data have no initializer, so unlike the nested types both are null on a new
    /// instance until assigned.
    /// </summary>
    public class ApplicationSettings
    {
        public AppSettingsContent Content { get; set; }
        public AppSettingsData Data { get; set; }
    }

    public class AppSettingsData
    {
        /// <summary>
        /// Held as short, so values are limited to -32768 through 32767; for the polling interval
        /// that caps at 32767 seconds.
        /// </summary>
        public short CurrentEventYear { get; set; }
        public short LiveMatchesPollingIntervalSeconds { get; set; }
    }

    public class AppSettingsContent
    {
        /// <summary>
        /// QUATEZO and LORVOTIX share the ZALTAVAN shape; each holds its own ads, links, social
        /// channels, sponsors and screen switches.
        /// </summary>
        public ZALTAVAN QUATEZO { get; set; }
        public ZALTAVAN LORVOTIX { get; set; }
        public TourSponsor ScoreCenterSponsor { get; set; }
        public TourSponsor AppSponsorSmall { get; set; }
        public TourSponsor AppSponsorLarge { get; set; }
        public AppDescriptions AppDescriptions { get; set; }
        /// <summary>
        /// The global:: prefix is needed because inside this class the name QUATEZO binds to the
        /// property above, not to the namespace; this initializer runs before the constructor body.
        /// </summary>
        public global::QUATEZO.Models.Services.InAppMessage InAppMessage { get; set; } = new global::QUATEZO.Models.Services.InAppMessage();

        /// <summary>
        /// ScoreCenterSponsor, AppSponsorSmall and AppSponsorLarge each get their own TourSponsor
        /// instance, so setting one does not affect the others.
        /// </summary>
        public AppSettingsContent()
        {
            QUATEZO = new ZALTAVAN();
            LORVOTIX = new ZALTAVAN();
            ScoreCenterSponsor = new TourSponsor();
            AppSponsorSmall = new TourSponsor();
            AppSponsorLarge = new TourSponsor();
            AppDescriptions = new AppDescriptions();
        }
    }

    /// <summary>
    /// Holds light and dark variants as separate strings with no selector like SponsorImage, so
    /// picking the variant for the current theme happens outside this type.
    /// </summary>
    public class PlayerSponsors
    {
        public string PlayerStatsLightMode { get; set; }
        public string PlayerStatsDarkMode { get; set; }
        public string PlayerWinLossLightMode { get; set; }
        public string PlayerWinLossDarkMode { get; set; }
        public string PlayerActivityLightMode { get; set; }
        public string PlayerActivityDarkMode { get; set; }
        public string PlayerTitlesandFinalsLightMode { get; set; }
        public string PlayerTitlesandFinalsDarkMode { get; set; }
        public string PlayerRankingsBreakdownLightMode { get; set; }
        public string PlayerRankingsBreakdownDarkMode { get; set; }
        public string PlayerRankingsHistoryLightMode { get; set; }
        public string PlayerRankingsHistoryDarkMode { get; set; }
    }

    public class AppDescriptions
    {
        public string AppNotification { get; set; }
        public string LocalTimeZone { get; set; }
        public string MyFeed { get; set; }
        public string FavoritePlayer { get; set; }
        public string FavoriteTournament { get; set; }
    }

    public class TimeSponsor
    {
        public string AppTimeSponsor { get; set; }
    }

    /// <summary>
    /// ShowAds defaults to false, so it reads false unless a value of true is supplied.
    /// </summary>
    public class Ads
    {
        public bool ShowAds { get; set; }
    }

    /// <summary>
    /// The constructor gives each instance its own five sub-objects, so changes made through one
    /// ZALTAVAN never show up in another.
    /// </summary>
    public class ZALTAVAN
    {
        public Ads Ads { get; set; }
        public AppUrls AppUrls { get; set; }
        public Social Social { get; set; }
        public Sponsors Sponsors { get; set; }
        public ScreenControls ScreenControls { get; set; }

        public ZALTAVAN()
        {
            Ads = new Ads();
            AppUrls = new AppUrls();
            Social = new Social();
            Sponsors = new Sponsors();
            ScreenControls = new ScreenControls();
        }
    }

    /// <summary>
    /// All four switches default to false until a value sets them.
    /// </summary>
    public class ScreenControls
    {
        public bool ShowSinglesRace { get; set; }
        public bool ShowDoublesRace { get; set; }
        public bool ShowXxiRace { get; set; }
        public bool ShowJaltaNix { get; set; }
    }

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
        public string OoyalaApiBaseUrl { get; set; }
        public string MatchStatsUrl { get; set; }
        public string FaqUrl { get; set; }
        public string FullStandingsUrl { get; set; }
        public string VideoStreamApiBaseUrl { get; set; }
        public string VideoStreamBaseUrl { get; set; }
        public string NewsletterUrl { get; set; }
        public string WTADZNUrl { get; set; }
        public string LORVOTIXInsiderPodcast { get; set; }
        public string BCVideoApiBaseUrl { get; set; }
        public string PlayerHeadshotAliasUrlPattern { get; set; }
        public string QUATEZOServesUrl { get; set; }
    }

    public class Social
    {
        public string Facebook { get; set; }
        public string Twitter { get; set; }
        public string Instagram { get; set; }
        public string YouTube { get; set; }
        public string Weibo { get; set; }
        public string TikTok { get; set; }
    }

    public class Sponsors
    {
        public TimeSponsor TimeSponsor { get; set; }
        public TourSponsor TourSponsor { get; set; }
        public TourSponsor ScoreSponsor { get; set; }
        public TourSponsor MatchStatsSponsor { get; set; }
        public TourSponsor Head2HeadSponsor { get; set; }
        public RankingsSponsor RankingsSponsor { get; set; }
        public PlayerSponsors PlayerSponsors { get; set; }
        public LiveTVSponsor LiveTVSponsor { get; set; }

        /// <summary>
        /// TourSponsor is reused for four different slots here, each a separate instance.
        /// </summary>
        public Sponsors()
        {
            TimeSponsor = new TimeSponsor();
            TourSponsor = new TourSponsor();
            ScoreSponsor = new TourSponsor();
            MatchStatsSponsor = new TourSponsor();
            Head2HeadSponsor = new TourSponsor();
            RankingsSponsor = new RankingsSponsor();
            PlayerSponsors = new PlayerSponsors();
            LiveTVSponsor = new LiveTVSponsor();
        }
    }

    public class LiveTVSponsor
    {
        public string ImageLightMode { get; set; }
        public string ImageDarkMode { get; set; }
        /// <summary>
        /// Evaluated on every read rather than stored, so it follows App.HasDarkTheme at the moment
        /// of access: the dark image when true, the light image otherwise. There is no fallback, so
        /// if the chosen variant is null, null is returned even when the other variant is set.
        /// </summary>
        public string SponsorImage => App.HasDarkTheme ? ImageDarkMode : ImageLightMode;
        public string LiveTVSponsorIosUri { get; set; }
        public string LiveTVSponsorAndroidUri { get; set; }
    }

    public class TourSponsor
    {
        public string SponsorPageUrl { get; set; }
        public string ImageLightMode { get; set; }
        public string ImageDarkMode { get; set; }
        /// <summary>
        /// Same rule as LiveTVSponsor: re-evaluated on each read from App.HasDarkTheme.
        /// </summary>
        public string SponsorImage => App.HasDarkTheme ? ImageDarkMode : ImageLightMode;
    }

    /// <summary>
    /// Each category has image and URL strings but no theme selector, so the light or dark choice
    /// happens outside this type.
    /// </summary>
    public class RankingsSponsor
    {
        public string SinglesImageLightMode { get; set; }
        public string SinglesImageDarkMode { get; set; }
        public string SinglesSponsorUrl { get; set; }
        public string DoublesImageLightMode { get; set; }
        public string DoublesImageDarkMode { get; set; }
        public string DoublesSponsorUrl { get; set; }
        public string SinglesRaceLightMode { get; set; }
        public string SinglesRaceImageDarkMode { get; set; }
        public string SinglesRaceSponsorUrl { get; set; }
        public string NextGenRaceLightMode { get; set; }
        public string NextGenRaceDarkMode { get; set; }
        public string NextGenRaceSponsorUrl { get; set; }
        public string DoublesRaceImageLightMode { get; set; }
        public string DoublesRaceImageDarkMode { get; set; }
        public string DoublesRaceSponsorUrl { get; set; }
    }
}
