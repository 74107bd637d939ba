/*
 * Boots the application, keeps theme, font-size and contrast resources in step with user
 * preferences, and routes deep links and push notifications to pages. The constructor loads styles
 * and registers services before resolving the scores service, then shows a first page and
 * subscribes to theme and connectivity changes. Live scores start in OnStart, stop in OnSleep and
 * restart in OnResume. Remote settings are fetched on connectivity changes until one load
 * succeeds, filling the static JointAppSettingsContent and CurrentSettings that other code reads.
 * Incoming links and notifications first make sure the main page is an AppShell, because their
 * navigation goes through Shell.Current.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.DeviceStyles;
using SelriTra.Features.AppHealth;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Features.Scores;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Shell;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using FFImageLoading;
using FFImageLoading.Cache;
using SelriTra.Features.Media;
using SelriTra.Features.Player;
using Rg.Plugins.Popup.Pages;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Head2Head;

namespace SelriTra
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Registration is skipped in InitApp when this is already true, so a second App instance
        /// does not register services again.
        /// </summary>
        public static bool AreServicesRegistered = false;
        /// <summary>
        /// Passed to RegisterServices; with false the locator is asked for the real service
        /// implementations.
        /// </summary>
        private readonly bool UseMockServices = false;
        private IScoresService scoresService;

        /// <summary>
        /// Logical (density-independent) size at or below which a display counts as small; both
        /// dimensions must fit.
        /// </summary>
        private const int smallWidthLogical = 375, smallHeightLogical = 667;
        /// <summary>
        /// Number of days since the last update check after which OnResume goes back to the first
        /// page instead of refreshing the current one.
        /// </summary>
        private const double DayDiffForCheckUpdateOnResume = 1;

        /// <summary>
        /// Starts as an empty instance so readers get a non-null object before LoadSettings
        /// replaces it with the downloaded content.
        /// </summary>
        public static SelriTra.Features.Config.AppSettingsContent JointAppSettingsContent { get; set; } = new SelriTra.Features.Config.AppSettingsContent();

        /// <summary>
        /// Mutated in place by LoadSettings, so any default values it starts with survive where the
        /// download provides nothing to overwrite them.
        /// </summary>
        public static AppSettings CurrentSettings { get; set; } = new AppSettings();

        /// <summary>
        /// InitApp must run first: it registers the services that the scores-service resolve below
        /// depends on.
        /// </summary>
        public App()
        {
            InitApp();
            InitNavigation();
            scoresService = ServiceLocator.Instance.Resolve<IScoresService>();
			// Turns off iOS accessibility scaling for named font sizes; text sizes here come from
			// the in-app PreferredFont setting through LoadFontSize.
			Xamarin.Forms.PlatformConfiguration.iOSSpecific.Application.SetEnableAccessibilityScalingForNamedFontSizes(Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.iOS>(), false);
			Xamarin.Forms.Application.Current.RequestedThemeChanged += Current_RequestedThemeChanged;
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

        }

        /// <summary>
        /// Retries the remote settings download whenever connectivity changes, until one attempt
        /// succeeds.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // LoadSettings sets this flag only after a non-null response, so failed or empty
            // attempts leave it false and the next change tries again.
            if (!Constants.IsAppSettingsLoaded)
            {
                await LoadSettings();
            }
        }

        /// <summary>
        /// Reacts to the device theme only when the user follows the system theme; an explicit
        /// Light or Dark choice ignores device changes.
        /// </summary>
        private void Current_RequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
        {
            if (AppConfig.PreferredTheme == PreferredTheme.SystemDefault)
            {
                // Passing true clears the merged dictionaries first, so the old theme's
                // dictionaries are not left alongside the new ones; a fresh AppShell then rebuilds
                // the pages against the new resources.
                LoadStyles(true);
                Current.MainPage = new AppShell();
            }
        }

        private void InitApp()
        {
            // Loads the XAML resources, including APPDictionary, which LoadStyles adds to.
            InitializeComponent();
            LoadStyles();

            if (!AreServicesRegistered)
            {
                ServiceLocator.Instance.RegisterServices(UseMockServices);
            }

            // Culture is set before any page is created so localized text and formats use it from
            // the start.
            LanguageUtility.SetCulture();

            // One-shot flag: it is cleared before the image cache is invalidated, so the cache is
            // emptied on just one launch.
            if (AppConfig.ClearAppCache2)
            {
                AppConfig.ClearAppCache2 = false;
                ImageService.Instance.InvalidateCacheAsync(CacheType.All);
            }

            // LoadStyles has already applied both of these; calling them again here reapplies the
            // current font and contrast preferences after the steps above.
            LoadFontSize();
            SetHighConstract();
        }

        /// <summary>
        /// Shifts every text-size resource by the same step for the preferred font size. For Large,
        /// incr is 4, so TextSize10 becomes 14 and XXLHeadlineHeight becomes 60.
        /// </summary>
        public static void LoadFontSize()
        {
            // Stays 0 for Default and for any value not matched below.
            var incr = 0;

            switch (AppConfig.PreferredFont)
            {
                case PreferredFont.Default:
                    incr = 0;
                    break;
                case PreferredFont.Large:
                    incr = 4;
                    break;
                case PreferredFont.Largest:
                    incr = 6;
                    break;
            }

            // Values are written at the top level of the application resources, so they are set
            // regardless of which merged dictionaries are loaded.
            Current.Resources["TextSize7"] = 7 + incr;
            Current.Resources["TextSize8"] = 8 + incr;
            Current.Resources["TextSize10"] = 10 + incr;
            Current.Resources["TextSize11"] = 11 + incr;
            Current.Resources["NoteHeight"] = 12 + incr;
            Current.Resources["TextHeight13"] = 13 + incr;
            Current.Resources["ScoreTabItemFontSize"] = 14 + incr;
            Current.Resources["DefaultLabelHeight"] = 15 + incr;
            Current.Resources["HighlightHeight"] = 15 + incr;
            Current.Resources["DefaultContentLabelHeight"] = 15 + incr;
            Current.Resources["TitleHeight"] = 16 + incr;
            Current.Resources["XXSHeadlineHeight"] = 18 + incr;
            Current.Resources["BodyHeight"] = 18 + incr;
            Current.Resources["NavItemHeight"] = 18 + incr;
            Current.Resources["XSHeadlineHeight"] = 20 + incr;
            Current.Resources["SmallHeadlineHeight"] = 22 + incr;
            Current.Resources["MediumHeadlineHeight"] = 24 + incr;
            Current.Resources["JALTANIXDrawsRoundNameHeight"] = 24 + incr;
            Current.Resources["LargeHeadlineHeight"] = 28 + incr;
            Current.Resources["XLHeadlineHeight"] = 32 + incr;
            Current.Resources["JALTANIXDrawsFinalRoundNameHeight"] = 32 + incr;
            Current.Resources["JALTANIXDrawsMatchWinsNameHeight"] = 36 + incr;
            Current.Resources["XXLHeadlineHeight"] = 56 + incr;
        }

        /// <summary>
        /// In high-contrast mode secondary text takes the primary text colour; otherwise it uses a
        /// fixed grey.
        /// </summary>
        public static void SetHighConstract()
        {
            if (AppConfig.IsHighContrastView)
            {
                // Reads PrimaryTextColor from the loaded theme dictionary, so this must run after
                // LoadStyles has added a theme.
                Current.Resources["SecondaryTextColor"] = ((Color)Current.Resources["PrimaryTextColor"]);
            }
            else
            {
                Current.Resources["SecondaryTextColor"] = Color.FromHex("#99A6AE");
            }
        }

        /// <summary>
        /// AppHealthPage is the first page shown; OnResume also calls this to start over from it.
        /// </summary>
        private void InitNavigation()
        {
            MainPage = new AppHealthPage();
        }

        /// <summary>
        /// VersionTracking.Track records the current version in the Xamarin.Essentials launch
        /// history, then live score updates begin.
        /// </summary>
        protected override void OnStart()
        {
            VersionTracking.Track();
            scoresService.InitiateLiveScores();
        }

        /// <summary>
        /// Live score updates stop while the app is in the background and restart in OnResume.
        /// </summary>
        protected override void OnSleep()
        {
            scoresService.StopLiveScores();
        }

        /// <summary>
        /// Decides whether a resumed app restarts at the first page or just refreshes the
        /// live-events page, then always restarts live scores.
        /// </summary>
        protected override void OnResume()
        {
            // A stored check time equal to this fixed value is treated as no check ever recorded,
            // so the app starts over at the first page.
            if (DateTime.Compare(new DateTime(2000, 1, 1, 0, 0, 0), AppConfig.LatestCheckUpdateDateTime) == 0)
            {
                InitNavigation();
            }
            else if (DateTime.Compare(DateTime.Now, AppConfig.LatestCheckUpdateDateTime) > 0)
            {

                // Only reached when the stored time is in the past; a stored time at or after now
                // skips both restart and refresh.
                TimeSpan ts = DateTime.Now.Subtract(AppConfig.LatestCheckUpdateDateTime);
                // More than DayDiffForCheckUpdateOnResume days, for example 1.5 days, goes back to
                // the first page; 0.5 days stays on the current page.
                if (ts.TotalDays > DayDiffForCheckUpdateOnResume)
                {
                    InitNavigation();
                }
                else
                {
                    // MainPage may still be AppHealthPage, in which case the cast gives null and
                    // nothing is refreshed.
                    var appShell = MainPage as AppShell;
                    Page page = appShell?.CurrentPage;
                    if (page != null)
                    {
                        // Exact type match only; subclasses of LiveEventsPage are not refreshed
                        // here.
                        if (page.GetType().Equals(typeof(SelriTra.Features.Scores.LiveEventsPage)))
                        {
                            (page as LiveEventsPage).OnRefreshing(null, null);
                        }
                    }
                }

            }
            // Runs on every resume path, balancing the StopLiveScores call in OnSleep.
            scoresService.InitiateLiveScores();
        }

        #region DeepLink

        /// <summary>
        /// async void wrapper so platform callers can fire the handler without awaiting it.
        /// </summary>
        public static async void HanldeDeeplink(string deeplinkUrl)
        {
            await OnDeeplinkReceived(deeplinkUrl);
        }

        /// <summary>
        /// Parses a deep link into segments separated by "//" and navigates by the first segment. A
        /// link that reduces to "Player//X" gives segments "Player" and "X" and opens the profile
        /// of player X. Any exception, such as a missing segment or an unparseable year, ends
        /// handling with no navigation.
        /// </summary>
        static async Task OnDeeplinkReceived(string deeplinkUrl)
        {
            try
            {
                var urlEncoded = string.Empty;
                // Each platform delivers links with a different prefix, and only the prefix for
                // the running platform is stripped.
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    urlEncoded = deeplinkUrl.Replace("www.tennisapp.example://", "");
                }
                else
                {
                    urlEncoded = deeplinkUrl.Replace("http://www.tennisapp.example/", "");
                }
                // Segments are split on a double slash, so single slashes left inside a segment
                // are not separators.
                string[] arry = urlEncoded.Split(new string[] { "//" }, StringSplitOptions.None);
                // Every route below navigates through Shell.Current, which needs an AppShell as
                // the main page.
                if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                {
                    Xamarin.Forms.Application.Current.MainPage = new AppShell();
                }
                // Removes stray single slashes from the route name, for example a trailing one
                // left after the prefix is stripped, so it matches a case label.
                if (arry[0].Contains("/"))
                {
                    arry[0] = arry[0].Replace("/", string.Empty);
                }
                // Route names are matched case-sensitively; only Player and Tournament also accept
                // a lowercase form, and unknown names do nothing.
                switch (arry[0])
                {
                    case "RankingsPage":
                        await Shell.Current.GoToAsync("//main/rankingBar");
                        break;
                    case "Match":
                        await Shell.Current.GoToAsync("//main/scoresBar");
                        TournamentType matchTourType = TournamentType.Tour;
                        // "1" maps to Tour, "2" to Challenger and "3" to LORVOTIX. Any other value
                        // leaves the default of Tour.
                        if (arry[1] == "1")
                            matchTourType = TournamentType.Tour;
                        if (arry[1] == "2")
                            matchTourType = TournamentType.Challenger;
                        if (arry[1] == "3")
                            matchTourType = TournamentType.LORVOTIX;
                        // Segment 2 is the event id; JumpTab -1 is passed for deep-linked matches.
                        var scoreNP = new ScoreNP
                        {
                            EventId = arry[2],
                            TournamentType = matchTourType,
                            JumpTab = -1
                        };
                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(scoreNP, true), true);
                        break;
                    case "Player":
                    // Switches to the ranking tab first so the profile page is pushed onto that
                    // tab's stack.
                    case "player":
                        await Shell.Current.GoToAsync("//main/rankingBar");
                        await Shell.Current.Navigation.PushAsync(new Features.Player.PlayerProfilePage(arry[1], AssociationType.QUATEZO), true);
                        break;
                    case "Head2Head":
                        // Segment 1 is the opponent id and segment 2 the player id; no tab switch
                        // happens first, so the page is pushed onto the current tab.
                        Head2HeadNavParams head2HeadNavParams = new Head2HeadNavParams() { OpponentId = arry[1], PlayerId = arry[2] };
                        await Shell.Current.Navigation.PushAsync(new Head2HeadPage(head2HeadNavParams));
                        break;
                    case "Tournament":
                    case "tournament":
                        // Segment 1 must parse as a short year and segment 2 is the event id; the
                        // display name is left empty.
                        var profileNpParams = new TournamentProfileNP
                        {
                            EventYear = short.Parse(arry[1]),
                            EventId = arry[2],
                            EventDisplayName = ""
                        };
                        await Shell.Current.Navigation.PushAsync(new TournamentProfilePage(profileNpParams), true);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            // App links from the platform go through the same parser as the links MainActivity
            // hands to DeepLinkingConfiguration.HandleDeepLink, so both routes accept the same path forms.
            await DeepLinkingConfiguration.OnDeeplinkReceived(uri.OriginalString.ToString());
        }

        #endregion

        #region PushNotifications

        /// <summary>
        /// Opens the page named by the push target; a null payload or an unmatched target does
        /// nothing, and Target is lowercased so matching ignores case.
        /// </summary>
        public static async void HandleNotifications(QUATEZOPushData pushData)
        {
            if(pushData != null)
            {
                switch (pushData.Target.ToLower())
                {
                    case "news":

                        // Each branch makes sure the main page is an AppShell before pushing,
                        // because pushes go through Shell.Current.
                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new ArticleDetailsPage(pushData.NewsId, AssociationType.QUATEZO), true);

                        break;
                    case "video":

                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new VideoDetailPage(pushData.VideoSource, AssociationType.QUATEZO), true);
                        break;
                    case "matchstart":

                        // Match start opens the current tournament scores with JumpTab -1, the
                        // same value used by Match deep links.
                        var scoreNP = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = -1,
                            AssociationType = AssociationType.QUATEZO
                        };

                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(scoreNP, true), true);
                        break;
                    case "tournamentresults":

                        // Results use JumpTab 1 on the current tournament page, while the current
                        // schedule below uses JumpTab 2.
                        var scoreNPResults = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = 1,
                            AssociationType = AssociationType.QUATEZO
                        };
                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }
                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(scoreNPResults, true), true);
                        break;
                    case "tournamentcurrentschedule":

                        var scoreNPScheduled = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = 2,
                            AssociationType = AssociationType.QUATEZO
                        };
                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }
                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(scoreNPScheduled, true), true);
                        break;
                    case "tournamentarchiveschedule":

                        // Archive schedule also uses JumpTab 1, but on the archive page and with
                        // the match year carried over.
                        var scoreNParchiveSched = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = 1,
                            EventYear = pushData.TournamentInfo.MatchYear,
                            AssociationType = AssociationType.QUATEZO
                        };
                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }
                        await Shell.Current.Navigation.PushAsync(new TournamentArchivePage(scoreNParchiveSched), true); 
                        break;
                    case "tournamentarchivedraw":
                        break;
                    case "tournamentcurrentdraw":

                        // The draw parameters take a numeric event id, so the string tournament id
                        // is parsed with int.Parse.
                        var tournamentDrawProfileNP = new TournamentDrawNP
                        {
                            EventYear = pushData.TournamentInfo.MatchYear,
                            EventId = int.Parse(pushData.TournamentInfo.TournamentId),
                            DrawEventType = pushData.TournamentInfo.DrawEventType,
                            AssociationType = AssociationType.QUATEZO
                        };

                        if (Xamarin.Forms.Application.Current.MainPage == null || !(Xamarin.Forms.Application.Current.MainPage is AppShell))
                        {
                            Xamarin.Forms.Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new TournamentDrawPage(tournamentDrawProfileNP), true);

                        break;
                }
            }
        }

        #endregion

        #region Themes

        /// <summary>
        /// An explicit Light or Dark preference wins; with SystemDefault the device's requested
        /// theme decides.
        /// </summary>
        public static bool HasDarkTheme => AppConfig.PreferredTheme != PreferredTheme.SystemDefault ?
                                            AppConfig.PreferredTheme == PreferredTheme.Dark :
                                            AppInfo.RequestedTheme == Xamarin.Essentials.AppTheme.Dark;

        //Dynamically changes current app theme resources by removeing all dictionaries then adding again according to user selection
        public void LoadStyles(bool isForceRestart = false)
        {
            //If user manually changes theme in settings activity the we must first clear the app resources
            if (isForceRestart)
                APPDictionary.MergedDictionaries.Clear();

            //Sets theme that will be used on the System/Device User Interface Components, for example Alerts
            if (HasDarkTheme)
            {
                // Setting UserAppTheme makes platform-drawn components use the same light or dark
                // mode as the loaded theme dictionary.
                Application.Current.UserAppTheme = OSAppTheme.Dark;
                APPDictionary.MergedDictionaries.Add(new DarkTheme());
            }
            else
            {
                Application.Current.UserAppTheme = OSAppTheme.Light;
                APPDictionary.MergedDictionaries.Add(new LightTheme());
            }

            // Computes video sizes from the current display before the style dictionaries are
            // added.
            GetDimensionsBasedOnDeviceInfo();


            APPDictionary.MergedDictionaries.Add(new StyleFontIcons());
            // The result is stored in AppConfig so other code can read it without measuring the
            // display again.
            AppConfig.IsASmallDevice = IsASmallDevice();

            if (AppConfig.IsASmallDevice)
                APPDictionary.MergedDictionaries.Add(new StyleHandHeldSmall());
            else
                APPDictionary.MergedDictionaries.Add(new StyleHandHeldDefault());

            // Added after the theme, icon and device-size dictionaries.
            APPDictionary.MergedDictionaries.Add(new AppStyles());
            // Called again after the dictionaries are rebuilt so font sizes and secondary colour
            // follow the current preferences.
            LoadFontSize();
            SetHighConstract();
        }

        /// <summary>
        /// A 750 x 1334 pixel display at density 2 is 375 x 667 logical units and counts as small;
        /// 828 pixels wide at density 2 is 414 and does not.
        /// </summary>
        public static bool IsASmallDevice()
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            double displayWidthLogical = displayInfo.Width / displayInfo.Density;
            double displayHeightLogical = displayInfo.Height / displayInfo.Density;

            // Both conditions must hold, so a narrow but tall display is not small.
            return displayWidthLogical <= smallWidthLogical && displayHeightLogical <= smallHeightLogical;
        }

        /// <summary>
        /// Sizes a 16:9 video player to the full logical screen width and gives the remaining
        /// height to the list below it.
        /// </summary>
        private void GetDimensionsBasedOnDeviceInfo()
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            var height = displayInfo.Height / displayInfo.Density;
            // For a width of 375 logical units: 375 x 9 / 16 = 210.94, rounded to 211.
            var videoPlayerHeightLandscape = Math.Round((displayInfo.Width / displayInfo.Density) * (9.0 / 16.0));
            // With a logical height of 667 and a player height of 211, the list gets 456.
            var videoPlayerListHeightPortrait = height - videoPlayerHeightLandscape;

            Current.Resources["VideoPlayerPortrait16x9Height"] = videoPlayerHeightLandscape;
            Current.Resources["VideoPageListHeight"] = videoPlayerListHeightPortrait;

        }

        //Gets video height using a given logical aspect ratio
        public static double GetVideoHeightUsingAspectRatio(double ratio = 1.77)
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Height is logical width divided by ratio; 375 wide at the default 1.77 gives about
            // 211.9.
            double videoHeight = (displayInfo.Width / displayInfo.Density) / ratio;
            return videoHeight;
        }

        #endregion

        /// <summary>
        /// Downloads the global settings and copies their URLs and live-update values into the
        /// static settings.
        /// </summary>
        private async Task LoadSettings()
        {
            // Resolved on each call from the service locator registered in InitApp.
            var client = ServiceLocator.Instance.Resolve<IGlobalSettingsService>();
            try
            {
                var appSettings = await client.GetAppSettingsAsync();

                // A null response leaves the loaded flag false and all settings unchanged, so the
                // next connectivity change retries.
                if (appSettings != null)
                {
                    // The flag is set before the fields are copied, so a failure while copying
                    // still counts as loaded and stops further retries.
                    Constants.IsAppSettingsLoaded = true;
                    // The whole downloaded content object replaces the previous one; the
                    // individual URLs below are copied into CurrentSettings as well.
                    JointAppSettingsContent = appSettings.Content;
                    CurrentSettings.SelriTraUrl = appSettings.Content.QUATEZO.AppUrls.WebsiteBaseUrl;
                    CurrentSettings.BaseImageUrl = appSettings.Content.QUATEZO.AppUrls.WebsiteBaseUrl;
                    CurrentSettings.QUATEZOHeadshotImgUrl = appSettings.Content.QUATEZO.AppUrls.PlayerHeadshotAliasUrlPattern;
                    CurrentSettings.LORVOTIXHeadshotImgUrl = appSettings.Content.LORVOTIX.AppUrls.PlayerHeadshotAliasUrlPattern;
                    CurrentSettings.BaseVideoUrl = appSettings.Content.QUATEZO.AppUrls.VideoBaseUrl;
                    CurrentSettings.QUATEZOPerformanceZoneUrl = appSettings.Content.QUATEZO.AppUrls.PerformanceZone;
                    CurrentSettings.QUATEZOPlayerProfileUrl = appSettings.Content.QUATEZO.AppUrls.PlayersUrl;
                    CurrentSettings.QUATEZOTennisTvUrl = appSettings.Content.QUATEZO.AppUrls.TennisTvUrl;
                    CurrentSettings.QUATEZOTennisRadioUrl = appSettings.Content.QUATEZO.AppUrls.TennisRadioUrl;
                    CurrentSettings.QUATEZOHead2Head = appSettings.Content.QUATEZO.AppUrls.Head2HeadUrl;
                    CurrentSettings.TermsAndConditionsUrl = appSettings.Content.QUATEZO.AppUrls.TermsAndConditionsUrl;
                    CurrentSettings.PrivacyUrl = appSettings.Content.QUATEZO.AppUrls.PrivacyPolicyUrl;
                    CurrentSettings.ShopUrl = appSettings.Content.QUATEZO.AppUrls.ShopUrl;
                    CurrentSettings.StatsUrl = appSettings.Content.QUATEZO.AppUrls.StatsUrl;
                    // Keeps the existing value when the download leaves this URL null or empty;
                    // every other field is overwritten as received.
                    CurrentSettings.BCVideoApiBaseUrl = string.IsNullOrEmpty(appSettings.Content.QUATEZO.AppUrls.BCVideoApiBaseUrl) ? CurrentSettings.BCVideoApiBaseUrl : appSettings.Content.QUATEZO.AppUrls.BCVideoApiBaseUrl;
                    CurrentSettings.MatchStatsUrl = appSettings.Content.QUATEZO.AppUrls.MatchStatsUrl;
                    CurrentSettings.FaqUrl = appSettings.Content.QUATEZO.AppUrls.FaqUrl;
                    CurrentSettings.FullStandingsUrl = appSettings.Content.QUATEZO.AppUrls.FullStandingsUrl;
                    CurrentSettings.TennisTVUriiOS = appSettings.Content.QUATEZO.AppUrls.TennisTvIosUri;
                    CurrentSettings.TennisTVUriAndroid = appSettings.Content.QUATEZO.AppUrls.TennisTvAndroidUri;
                    // The polling interval and event year come from the Data section, not from the
                    // content URLs.
                    CurrentSettings.LiveUpdatesPollingFrequencySeconds = appSettings.Data.LiveMatchesPollingIntervalSeconds;
                    CurrentSettings.CurrentEventYear = appSettings.Data.CurrentEventYear;

                }

            }
            catch (Exception)
            {
            }

        }

    }
}
