/*
 * Shows a launch screen while two startup tasks run at the same time: loading global settings, and
 * checking whether the installed version must or may be updated. Settings come from the settings
 * service when it returns data and otherwise from a cached JSON file, and are copied into app-wide
 * state. The update check either reveals a message with action buttons or records when the check
 * happened. OnAppearing awaits both tasks and treats a visible MessageLabel as the signal to stay
 * on this page. Otherwise it moves on to the terms page or the app shell.
 */
using SelriTra.Abstractions;
using SelriTra.Features.QUATEZOTermsAndConditions;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Features.Shell;
using SelriTra.Utils;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.AppHealth
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppHealthPage : Pages.ContentBasePage
    {
        /// <summary>
        /// Resolved once in the constructor through the service locator and used by the update
        /// check.
        /// </summary>
        private readonly IAppHealthService HealthService;
        /// <summary>
        /// Reads and writes the cached settings JSON under the key "GlobalSettingsFile".
        /// </summary>
        private readonly IFileService fileService;
        /// <summary>
        /// Set when the page appears, so the remaining logo display time can be computed after both
        /// startup tasks finish.
        /// </summary>
        private DateTime _delayTime;

        /// <summary>
        /// Health Check upon device/app starting latest check ot forcing app to update to the most recent version
        /// </summary>
        public AppHealthPage()
        {
            InitializeComponent();
            // Android shows a single still frame scaled with AspectFit, while other platforms play
            // the animated gif.
            if (Device.RuntimePlatform == Device.Android)
            {
                launchImage.Aspect = Aspect.AspectFit;
                launchImage.Source = "ZALTAVANLiveLastFrame.png";
            }
            else
            {
                launchImage.Source = "ZALTAVANLive.gif";
            }

            HealthService = ServiceLocator.Instance.Resolve<IAppHealthService>();
            fileService = ServiceLocator.Instance.Resolve<IFileService>();
            // Every prompt control starts hidden. Only CheckUpdateVersion reveals them, and
            // OnAppearing checks MessageLabel.IsVisible to decide whether to navigate
            // automatically.
            MessageLabel.IsVisible = AlertAction1Btn.IsVisible = ConfirmAction1Btn.IsVisible = ConfirmAction2Btn.IsVisible = false;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            _delayTime = DateTime.Now; // capture start time
            ActivityIndicator.IsBusy = true;
            try
            {
                // Both tasks are started before the await, so the settings fetch and the update
                // check overlap instead of running one after the other.
                var loadSettingsTask = LoadSettings();
                var checkUpdatesTask = CheckUpdateVersion();
                await Task.WhenAll(loadSettingsTask, checkUpdatesTask);
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Runs whether or not a task threw, so the busy indicator never stays on.
                ActivityIndicator.IsBusy = false;
            }
            // validate max logo display time according to startup time elapsed and update app shell if needed
            if (!MessageLabel.IsVisible)
            {
                if (Device.RuntimePlatform != Device.Android)
                {
                    // Pads the logo display to about 2500 ms from appearance. For example, if
                    // startup took 900 ms, timeDif is 1600 and the page waits 1.6 s more. If
                    // startup took 3000 ms, timeDif is -500 and there is no delay.
                    var timeDif = (int)(2500 - (DateTime.Now - _delayTime).TotalMilliseconds);
                    if (timeDif > 0)
                    {
                        await Task.Delay(timeDif);
                    }
                }
                // Nulls are passed because the handler does not read its arguments.
                Continue_Clicked(null, null);
            }

            // update buttons according to language
            if (AppConfig.PreferredFont != default)
            {
                // Buttons are 50 tall when a preferred font is set and 40 otherwise.
                AlertAction1Btn.HeightRequest = ConfirmAction1Btn.HeightRequest = ConfirmAction2Btn.HeightRequest = 50;
            }
            else
            {
                AlertAction1Btn.HeightRequest = ConfirmAction1Btn.HeightRequest = ConfirmAction2Btn.HeightRequest = 40;
            }
        }

        /// <summary>
        /// The result is a pair: Item2 gates any update prompt, and Item1 carries the update flags.
        /// A forced update is tested first and shows one alert button. An optional update shows two
        /// confirm buttons. Both early returns skip recording the check time.
        /// </summary>
        private async Task CheckUpdateVersion()
        {
            try
            {
                var currentAppPlatform = DeviceInfo.Platform.ToString();
                var currentVersion = VersionTracking.CurrentVersion;
                var result = await HealthService.CheckForUpdates(currentAppPlatform, currentVersion);
                if (result.Item2)
                {
                    if (result.Item1.IsForcedUpdate)
                    {
                        launchImage.IsVisible = false;
                        MessageLabel.Text = AppResources.ForcedUpdateMsg;
                        MessageLabel.IsVisible = AlertAction1Btn.IsVisible = true;
                        return;
                    }

                    if (result.Item1.IsUpdateForApp)
                    {
                        launchImage.IsVisible = false;
                        MessageLabel.Text = AppResources.NewVersionUpdateMsg;
                        MessageLabel.IsVisible = ConfirmAction1Btn.IsVisible = ConfirmAction2Btn.IsVisible = true;
                        return;
                    }
                }

                // Reached only when no prompt was shown, so the last-check time is stored only
                // after a check that found nothing to act on.
                if(result.Item1 != null)
                {
                    AppConfig.LatestCheckUpdateDateTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Fresh settings are applied before being written to the cache. If applying them throws,
        /// nothing is written and the catch falls back to the previously cached copy. A null result
        /// also falls back to the cache.
        /// </summary>
        private async Task LoadSettings()
        {
            var globalSettingsService = ServiceLocator.Instance.Resolve<IGlobalSettingsService>();
            try
            {
                var applicationConfigurationData = await globalSettingsService.GetAppSettingsAsync();
                if (applicationConfigurationData != null)
                {
                    SetCurrentSettingsData(applicationConfigurationData);

                    // store json file text
                    fileService.Write("GlobalSettingsFile", JsonSerializer.Serialize(applicationConfigurationData));
                }
                else
                {
                    GetCurrentSettingsDataFromFile();
                }
            }
            catch (Exception ex)
            {
                GetCurrentSettingsDataFromFile();
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// A missing or empty cache leaves the current settings unchanged. Deserialization or apply
        /// errors are reported to telemetry rather than rethrown.
        /// </summary>
        private void GetCurrentSettingsDataFromFile()
        {
            try
            {
                var result = fileService.Read("GlobalSettingsFile");
                if (!string.IsNullOrEmpty(result))
                {
                    var response = JsonSerializer.Deserialize<ApplicationSettings>(result);
                    SetCurrentSettingsData(response);
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Copies URLs mostly from the QUATEZO section, and only one headshot pattern from
        /// LORVOTIX. Both SelriTraUrl and BaseImageUrl take the website base URL.
        /// </summary>
        private void SetCurrentSettingsData(ApplicationSettings settings)
        {
            Constants.IsAppSettingsLoaded = true;

            App.JointAppSettingsContent = settings.Content;
            App.CurrentSettings.SelriTraUrl = settings.Content.QUATEZO.AppUrls.WebsiteBaseUrl;
            App.CurrentSettings.BaseImageUrl = settings.Content.QUATEZO.AppUrls.WebsiteBaseUrl;
            App.CurrentSettings.QUATEZOHeadshotImgUrl = settings.Content.QUATEZO.AppUrls.PlayerHeadshotAliasUrlPattern;
            App.CurrentSettings.LORVOTIXHeadshotImgUrl = settings.Content.LORVOTIX.AppUrls.PlayerHeadshotAliasUrlPattern;
            App.CurrentSettings.BaseVideoUrl = settings.Content.QUATEZO.AppUrls.VideoBaseUrl;
            App.CurrentSettings.QUATEZOPerformanceZoneUrl = settings.Content.QUATEZO.AppUrls.PerformanceZone;
            App.CurrentSettings.QUATEZOPlayerProfileUrl = settings.Content.QUATEZO.AppUrls.PlayersUrl;
            App.CurrentSettings.QUATEZOTennisTvUrl = settings.Content.QUATEZO.AppUrls.TennisTvUrl;
            App.CurrentSettings.QUATEZOTennisRadioUrl = settings.Content.QUATEZO.AppUrls.TennisRadioUrl;
            App.CurrentSettings.QUATEZOHead2Head = settings.Content.QUATEZO.AppUrls.Head2HeadUrl;
            App.CurrentSettings.TermsAndConditionsUrl = settings.Content.QUATEZO.AppUrls.TermsAndConditionsUrl;
            App.CurrentSettings.PrivacyUrl = settings.Content.QUATEZO.AppUrls.PrivacyPolicyUrl;
            App.CurrentSettings.ShopUrl = settings.Content.QUATEZO.AppUrls.ShopUrl;
            App.CurrentSettings.StatsUrl = settings.Content.QUATEZO.AppUrls.StatsUrl;
            // This is the only field that keeps its existing value when the incoming setting is
            // null or empty. Every other field is overwritten as received.
            App.CurrentSettings.BCVideoApiBaseUrl = string.IsNullOrEmpty(settings.Content.QUATEZO.AppUrls.BCVideoApiBaseUrl) ? App.CurrentSettings.BCVideoApiBaseUrl : settings.Content.QUATEZO.AppUrls.BCVideoApiBaseUrl;
            App.CurrentSettings.MatchStatsUrl = settings.Content.QUATEZO.AppUrls.MatchStatsUrl;
            App.CurrentSettings.FaqUrl = settings.Content.QUATEZO.AppUrls.FaqUrl;
            App.CurrentSettings.FullStandingsUrl = settings.Content.QUATEZO.AppUrls.FullStandingsUrl;
            App.CurrentSettings.TennisTVUriiOS = settings.Content.QUATEZO.AppUrls.TennisTvIosUri;
            App.CurrentSettings.TennisTVUriAndroid = settings.Content.QUATEZO.AppUrls.TennisTvAndroidUri;
            // The polling interval and event year come from the Data section, not Content.
            App.CurrentSettings.LiveUpdatesPollingFrequencySeconds = settings.Data.LiveMatchesPollingIntervalSeconds;
            App.CurrentSettings.CurrentEventYear = settings.Data.CurrentEventYear;
        }

        /// <summary>
        /// The store link is picked by platform. On any other platform the url stays empty and
        /// nothing is opened. OpenAsync is not awaited, so the handler returns at once.
        /// </summary>
        private void Update_Clicked(object sender, EventArgs e)
        {
            var url = string.Empty;

            if (Device.RuntimePlatform == Device.iOS)
            {
                url = "itms-apps://itunes.apple.com/app/id<APP_STORE_ID>";
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                url = "market://details?id=<ANDROID_PACKAGE_ID>";
            }

            if (!string.IsNullOrEmpty(url))
            {
                Launcher.OpenAsync(url);
            }
        }

        /// <summary>
        /// Also called directly from OnAppearing when no update prompt is showing.
        /// </summary>
        private void Continue_Clicked(object sender, EventArgs e)
        {
            // verify if user has accepted Policies to proceed to the next page accordingly
            if (!AppConfig.IsAcceptPolicies)
            {
                Application.Current.MainPage = new TermsAndConditionPage();
            }
            else
            {
                // The shell is created only if it is not already the main page, so repeated calls
                // do not rebuild it.
                if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                {
                    Application.Current.MainPage = new AppShell();
                }
            }
        }
    }
}
