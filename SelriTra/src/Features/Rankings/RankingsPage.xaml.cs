/*
 * Shows player and team ranking lists for the current association, under a tab bar of singles,
 * doubles and optional race and nations tables. The constructor resolves the rankings and
 * favourites services, creates the caches and subscribes to association, theme and font messages.
 * OnApplyTemplate then wires the tab bar, flyout button and association toggle. The first
 * appearance with no player items loaded builds both tab sets and shows the singles tab.
 * LoadRankings, LoadLiveRankings and LoadJaltaNixRankings fetch data into keyed caches or fields
 * and hand grouped lists to the page's templates, with ad slots spliced in as placeholder rows
 * flagged HasAds.
 */
using SelriTra.Controls;
using SelriTra.Features.Config;
using SelriTra.Features.Favourites;
using SelriTra.Features.Player;
using SelriTra.Features.Rankings.Models;
using SelriTra.Features.Rankings.Services;
using SelriTra.Features.Rankings.Templates;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ContentBasePage = SelriTra.Pages.ContentBasePage;

namespace SelriTra.Features.Rankings
{
    using Shell = Xamarin.Forms.Shell;
    public partial class RankingsPage : ContentBasePage
    {
        public List<RankingsItems> RankingsItems { get; set; }
        /// <summary>
        /// Grouped rows handed to RankingsListTemplate. OnAppearing treats null here as "nothing
        /// loaded yet", so LoadData runs on each appearance until InitSinglesRankingData first
        /// assigns it.
        /// </summary>
        public List<GroupedList<string, PlayerRanking>> PlayerRankingsItems { get; set; }
        public List<GroupedList<string, TeamRanking>> TeamRankingsItems { get; set; }
        /// <summary>
        /// Date of the loaded ranking set in "MMM dd, yyyy" form. GetRankString reads it for group
        /// headers, so it is assigned before any grouping runs.
        /// </summary>
        string RankDate { get; set; }
        /// <summary>
        /// Nations leaderboard used by the jaltanix tab. LoadJaltaNixRankings fetches it only while
        /// it is null, so later visits reuse the first result.
        /// </summary>
        public RankingsFull QuatezoRankings { get; private set; }

        private readonly IRankingsService _rankingsService;
        public readonly IFavouriteService _favouriteService;
        public QUATEZOToggleView ToggleView { get; private set; }
        private PageTabBarViewTemplate TabMenu;
        /// <summary>
        /// Result of GetAvailableRankingsFull for every tab except the doubles race, read by
        /// LoadRankings.
        /// </summary>
        public RankingsFull availableRankingsFull { get; private set; }
        private List<PlayerLiveRanking> liveRankings;
        public List<GroupedList<string, PlayerLiveRanking>> LiveRankingsItems { get; private set; }
        /// <summary>
        /// Doubles race results keyed "doublesrace_{associationType}", so each association keeps
        /// its own entry.
        /// </summary>
        public Dictionary<string, RankingsTeamRace> TeamRankingsData;
        public Dictionary<string, RankingsFull> PlayerRankingsData;
        /// <summary>
        /// Live results keyed by the RankingTrack name; LoadLiveRankings overwrites the entry on
        /// every call.
        /// </summary>
        public Dictionary<string, List<PlayerLiveRanking>> LiveRankingsData;
        /// <summary>
        /// Number of teams requested for the doubles race, set to 100 before each fetch.
        /// </summary>
        int TotalResults;
        /// <summary>
        /// Current list track; it selects the live service call and whether InitSinglesRankingData
        /// builds one group or groups of 100.
        /// </summary>
        RankingTrack RankingTrack;
        string FullRankingsUrl;
        /// <summary>
        /// Key of the selected tab, matching the SmartTabItem.Key values built below. LoadRankings
        /// and GetRankString branch on it.
        /// </summary>
        string _currentMenuId;
        AssociationType associationType;
        List<SmartTabItem> selriTraTabs;
        List<SmartTabItem> lorvotixTourTabs;
        BasicNavigationControlTemplate controlTemplate;
        /// <summary>
        /// While true, LoadRankings does not show the empty-list message when no rankings come
        /// back.
        /// </summary>
        bool HasAvailableRankingsException;
        ListView listView;

#pragma warning disable 0169, 0649
#pragma warning disable 0169, 0649
        /// <summary>
        /// Only the caches are created here; all loading waits for OnAppearing.
        /// </summary>
        public RankingsPage()
        {
            InitializeComponent();
            PlayerRankingsData = new Dictionary<string, RankingsFull>();
            TeamRankingsData = new Dictionary<string, RankingsTeamRace>();
            LiveRankingsData = new Dictionary<string, List<PlayerLiveRanking>>();
            _rankingsService = ServiceLocator.Instance.Resolve<IRankingsService>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            // The stored association is written into the template's CurrentAssociationType and the
            // page field in one expression. The same integer then becomes the toggle index, so
            // toggle positions line up with the enum values.
            associationType = (AssociationType)(controlTemplate.CurrentAssociationType = (AssociationType)AppConfig.CurrectAssociatationType);
            controlTemplate.SelectedToggleIndex = AppConfig.CurrectAssociatationType;

            // Association changes made elsewhere arrive as messages; a theme change reruns the tab
            // loading so theme-dependent images are set again.
            MessagingCenter.Subscribe<PageTabEventArgs>(this, "UpdateAssociationType", (evntargs) => UpdateAssociationType(evntargs));
            MessagingCenter.Subscribe<string>(this, "SelectedTheme", msg => OnTabItemChanged());
            SetSegmentControl(0);
            MessagingCenter.Subscribe<string>(this, "SelectedFont", msg => SetDescriptionHeight());
            // Applies the heights for the current font once now, before any font message arrives.
            SetDescriptionHeight();
        }

        /// <summary>
        /// Picks heights from font and language. A non-default font gives a 50 grid row and a 170
        /// description (180 for "es"); the default font gives 40 and 95 (125 for "es"). Nothing
        /// changes when Desc1 has no text.
        /// </summary>
        private void SetDescriptionHeight()
        {
            if (string.IsNullOrEmpty(Desc1.Text))
                return;
            if (AppConfig.PreferredFont != PreferredFont.Default)
            {
                BtnGrid.Height = 50;
                LiveDesc.HeightRequest = 170;
                if (App.CurrentSettings.CurrentLanguage == "es")
                    LiveDesc.HeightRequest = 180;
            }
            else
            {
                BtnGrid.Height = 40;
                LiveDesc.HeightRequest = 95;
                if (App.CurrentSettings.CurrentLanguage == "es")
                    LiveDesc.HeightRequest = 125;
            }
        }

        /// <summary>
        /// The named template parts only exist once the control template is applied, so menu wiring
        /// happens here rather than in the constructor.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Finds the tab bar, close button, title label and association toggle inside the template
        /// by name and attaches their handlers. The explicit casts throw if a named part has a
        /// different type.
        /// </summary>
        private void LoadNavigationMenu()
        {
            controlTemplate = (GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate);
            TabMenu = (PageTabBarViewTemplate)controlTemplate.FindByName("TabbarControl");
            TabMenu.ItemTapped += TabMenu_ItemTapped;
            var BackBtn = ((Button)controlTemplate.FindByName("CloseBtn"));
            // The close button shows the settings icon and opens the shell flyout instead of going
            // back.
            BackBtn.ImageSource = (FontImageSource)Xamarin.Forms.Application.Current.Resources["SettingsIconDark"];
            BackBtn.Clicked += OnFlyoutbtnClicked;
            ((Label)controlTemplate.FindByName("TitleName")).Text = Localization.AppResources.Rankings;
            ToggleView = (QUATEZOToggleView)controlTemplate.FindByName("QUATEZOToggleViewName");
            ToggleView.ItemTapped += OnQUATEZOToggleViewTapped;
        }

        private void OnFlyoutbtnClicked(object sender, EventArgs e)
        {
            // Flips the flyout between open and closed.
            Shell.Current.FlyoutIsPresented = Shell.Current.FlyoutIsPresented ? false : true;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reapplied on every appearance because the association may have changed while the
            // page was hidden.
            RankingsListTemplate.CurrentAssociationType = (AssociationType)AppConfig.CurrectAssociatationType;
            if (PlayerRankingsItems == null)
                LoadData();
        }

        /// <summary>
        /// Resets to the singles track and tab. Both tab lists are built up front, and the
        /// association chooses which one the tab bar shows.
        /// </summary>
        void LoadData()
        {
            RankingTrack = RankingTrack.Singles;
            selriTraTabs = RankingsTabs();
            lorvotixTourTabs = LORVOTIXRankingsTabs();
            // The tab set follows the association: QUATEZO tabs for QUATEZO, and the LORVOTIX tabs for anything
            // else.
            TabMenu.ItemsSource = (associationType == AssociationType.QUATEZO ? selriTraTabs : lorvotixTourTabs);
            _currentMenuId = "singles";
            OnTabItemChanged();
        }


        /// <summary>
        /// Handles the "UpdateAssociationType" message. The toggle handler is rerun, with a null
        /// sender, only when the page's association differs from the stored setting; the list
        /// template is updated in every case.
        /// </summary>
        private void UpdateAssociationType(PageTabEventArgs e)
        {
            if ((int)associationType != AppConfig.CurrectAssociatationType)
            {
                OnQUATEZOToggleViewTapped(null, e);
                // The toggle index follows associationType as it is after the tap handler, with 0
                // for QUATEZO and 1 for LORVOTIX.
                ToggleView.SelectedItemIndex = associationType == AssociationType.QUATEZO ? 0 : 1;
            }
            RankingsListTemplate.CurrentAssociationType = (AssociationType)AppConfig.CurrectAssociatationType;
        }

        /// <summary>
        /// Singles starts at slot 0 and each optional or fixed tab that follows takes the next
        /// slot. With the singles race shown, Milan hidden and the doubles race shown, this gives
        /// singles 0, racetofinals 1, doubles 2 and doublesrace 3.
        /// </summary>
        public List<SmartTabItem> RankingsTabs()
        {
            int SlotIndex = 0;

            List<SmartTabItem> menuItems = new List<SmartTabItem>
            {
                new SmartTabItem() { Title = Localization.AppResources.Singles, Slot = SlotIndex, Key = "singles" },
            };
            if (App.JointAppSettingsContent.QUATEZO.ScreenControls.ShowSinglesRace)
                menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.RaceToFinals, Slot = ++SlotIndex, Key = "racetofinals" });
            if (App.JointAppSettingsContent.QUATEZO.ScreenControls.ShowXxiRace)
                menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.RaceToMilan, Slot = ++SlotIndex, Key = "racetomilan" });
            menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.Doubles, Slot = ++SlotIndex, Key = "doubles" });
            if (App.JointAppSettingsContent.QUATEZO.ScreenControls.ShowDoublesRace)
                menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.DoublesRace, Slot = ++SlotIndex, Key = "doublesrace" });
            if (App.JointAppSettingsContent.QUATEZO.ScreenControls.ShowJaltaNix)
                menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.jaltaNix, Slot = SlotIndex, Key = "jaltanix" });
            return menuItems;
        }

        /// <summary>
        /// Follows the same slot numbering but has no Milan or nations tab. Its race tab reuses the
        /// key "racetofinals", so the same loading branches serve both associations.
        /// </summary>
        List<SmartTabItem> LORVOTIXRankingsTabs()
        {
            int SlotIndex = 0;
            List<SmartTabItem> menuItems = new List<SmartTabItem>
                        {
                          new SmartTabItem() { Title =Localization.AppResources.Singles , Slot = SlotIndex, Key = "singles" },
                        };
            if (App.JointAppSettingsContent.LORVOTIX.ScreenControls.ShowSinglesRace)
                menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.SinglesRace, Slot = ++SlotIndex, Key = "racetofinals" });
            menuItems.Add(new SmartTabItem { Title = Localization.AppResources.Doubles, Slot = ++SlotIndex, Key = "doubles" });
            if (App.JointAppSettingsContent.LORVOTIX.ScreenControls.ShowDoublesRace)
                menuItems.Add(new SmartTabItem() { Title = Localization.AppResources.DoublesRace, Slot = ++SlotIndex, Key = "doublesrace" });
            return menuItems;
        }


        /// <summary>
        /// Shared by regular and live rows. It reads a PlayerRanking from a PlayerRankingView
        /// first, then a PlayerLiveRanking from a LiveRankingDataTemplate; a tap whose context is
        /// neither does nothing.
        /// </summary>
        private async void OnPlayerTapped(object sender, System.EventArgs e)
        {
            var PlayerTap = (sender as PlayerRankingView)?.BindingContext as PlayerRanking;

            if (PlayerTap != null)
            {
                await NavigateToAsync(new PlayerProfilePage(PlayerTap.PlayerId, associationType));
            }
            else
            {
                var liveTap = (sender as LiveRankingDataTemplate)?.BindingContext as PlayerLiveRanking;
                if (liveTap != null)
                    await NavigateToAsync(new PlayerProfilePage(liveTap?.LiveRankingsPlayer?.PlayerId, associationType));
            }
        }



        private async Task LoadLiveRankings()
        {
            try
            {
                // The Milan live view requests the separate LiveRaceToMilan track; every other
                // track is passed unchanged. The result is still stored under the current track's
                // name.
                if (RankingTrack == RankingTrack.RaceToMilan)
                    LiveRankingsData[$"{RankingTrack}"] = await _rankingsService.GetLiveRankingsAsync(RankingTrack.LiveRaceToMilan);
                else
                    LiveRankingsData[$"{RankingTrack}"] = await _rankingsService.GetLiveRankingsAsync(RankingTrack);

                liveRankings = LiveRankingsData[$"{RankingTrack}"];
                LiveRankingsItems = new List<GroupedList<string, PlayerLiveRanking>>();
                if (liveRankings != null && liveRankings.Any())
                {
                    var showRankingAds = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds;
                    // Splits the list into chunks of 100 labelled "1-100", "101-200" and so on.
                    // 250 players give three groups, the last holding 50 players but labelled
                    // "201-300".
                    for (int i = 0; i < liveRankings?.Count; i = i + 100)
                    {
                        var rankings = liveRankings?.Skip(i)?.Take(100)?.ToList();
                        // Every chunk gets a trailing placeholder row, and the first chunk gets
                        // one more at index 10, after the top ten. HasAds carries the
                        // association's ad setting, so these rows are added even when ads are off.
                        rankings.Add(new PlayerLiveRanking() { HasAds = showRankingAds });
                        if (i == 0)
                         rankings.Insert(10, new PlayerLiveRanking() { HasAds = showRankingAds });
                        
                        LiveRankingsItems.Add(
                            new GroupedList<string, PlayerLiveRanking>(
                            $"{i + 1}-{i + 1 + 99}",
                                rankings));
                    }
                }

                RankingsListTemplate.PlayerRankingsItems = LiveRankingsItems;
            }
            catch (Exception e)
            {
                // A failed live load stops the busy indicator and shows the empty-list message
                // instead of an error popup.
                ActivityIndicator.IsBusy = false;
                ActivityIndicator.Message = Localization.AppResources.EmptyMsg;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                telemetryService.TrackException(e);
            }
        }

        /// <summary>
        /// Loads the selected non-live tab. isRefreshing forces a new doubles race fetch even when
        /// a cached entry exists; other tabs pass it to GetAvailableRankingsFull.
        /// </summary>
        async Task LoadRankings(bool isRefreshing = false)
        {
            var hasRankingData = false;
            try
            {

                if (string.Compare(_currentMenuId, "doublesrace") == 0)
                {
                    // The list is hidden behind the team view state unless this is a refresh of an
                    // entry already cached, so a refresh keeps the current rows visible.
                    if (!TeamRankingsData.ContainsKey($"doublesrace_{associationType}") || !isRefreshing)
                    {
                        RankingsListTemplate.IsVisible = false;
                        stateLayoutManager.CustomState = "TeamRankingsView";
                    }

                    TotalResults = 100;
                    RankingTrack = RankingTrack.DoublesRace;
                    // The QUATEZO link depends on language, with "en" getting the English URL and any
                    // other language the Spanish one; LORVOTIX has a single URL.
                    FullRankingsUrl = (associationType == AssociationType.QUATEZO) ? ((App.CurrentSettings.CurrentLanguage.Equals("en")) ? App.CurrentSettings.DoublesRaceToFinalsFullRankingsUrl : App.CurrentSettings.DoublesRaceToFinalsFullRankingsUrlEs) : App.CurrentSettings.LORVOTIXDoubleRaceToFinalFullRankingsUrl;
                    // Requests ranks 1 to TotalResults only when no entry exists for this
                    // association or a refresh was asked for.
                    if (!TeamRankingsData.ContainsKey($"doublesrace_{associationType}") || isRefreshing)
                        TeamRankingsData[$"doublesrace_{associationType}"] = await _rankingsService.GetRankingsTeamRaceAsync(1, TotalResults, associationType);
                    var playerRankingsTeam = TeamRankingsData[$"doublesrace_{associationType}"];

                    if (playerRankingsTeam?.Data?.Rankings?.Teams != null)
                    {
                        // The date must be set before InitDoublesRankingData builds the group
                        // headers.
                        RankDate = playerRankingsTeam.Data.Rankings.RankDate.ToString("MMM dd, yyyy");
                        if (associationType == AssociationType.QUATEZO)
                            RankingSponsorImg.SetOnAppTheme<string>(FFImageLoading.Forms.CachedImage.SourceProperty, App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.DoublesRaceImageLightMode,
                            App.JointAppSettingsContent.QUATEZO.Sponsors.RankingsSponsor.DoublesRaceImageDarkMode);
                        else
                            RankingSponsorImg.SetOnAppTheme<string>(FFImageLoading.Forms.CachedImage.SourceProperty, App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.DoublesRaceImageLightMode,
                            App.JointAppSettingsContent.LORVOTIX.Sponsors.RankingsSponsor.DoublesRaceImageDarkMode);

                        InitDoublesRankingData(playerRankingsTeam?.Data?.Rankings?.Teams);
                        SearchIcon.IsVisible = true;
                        ActivityIndicator.ShowMessage = false;
                        hasRankingData = true;
                    }
                    else
                    {
                        ActivityIndicator.Message = Localization.AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                    // The screen view is tracked whether or not team data came back.
                    telemetryService.TrackEvent("screenView", "screenName", $"{associationType}/Rankings/{RankingTrack}");
                }
                else
                {
                    availableRankingsFull = await GetAvailableRankingsFull(isRefreshing);

                    if (availableRankingsFull?.Data?.Rankings != null)
                    {
                        // The base image URL and the content's top court path are joined with "/".
                        // If the content is missing, the URL ends in "/".
                        App.CurrentSettings.TopCourtImageUrl = App.CurrentSettings.BaseImageUrl + "/" + availableRankingsFull.Content?.RankingsContentModel?.TopCourtUri;
                        RankDate = availableRankingsFull.Data.Rankings.RankDate.ToString("MMM dd, yyyy");
                        // For LORVOTIX, players listed in AppSettings.LorvotixTopCourtPlayers get
                        // a fixed top court link and icon. Any exception in this step is swallowed
                        // so the list still loads.
                        if (associationType == AssociationType.LORVOTIX)
                        {
                            try
                            {
                                foreach (var players in availableRankingsFull.Data.Rankings.Players)
                                {
                                    if (AppSettings.LorvotixTopCourtPlayers.Contains(players.PlayerId))
                                    {
                                        players.TopCourtLink = "https://www.sponsor-link.example";
                                        players.TopCourtIconUri = "https://www.media-host.example/-/media/apps/tour-app/rankings/partner-icon.png";
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }

                        InitSinglesRankingData(availableRankingsFull.Data.Rankings.Players);
                        SearchIcon.IsVisible = true;
                        ActivityIndicator.ShowMessage = false;
                        hasRankingData = true;
                    }
                    else
                    {
                        // An empty list replaces any rows left from the previous tab.
                        RankingsListTemplate.PlayerRankingsItems = new List<GroupedList<string, PlayerRanking>>();
                        if (!HasAvailableRankingsException)
                        {
                            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                            ActivityIndicator.Message = Localization.AppResources.EmptyMsg;
                            ActivityIndicator.ShowMessage = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // In the doubles race tab, rows are cleared only if nothing was shown before the
                // failure. Every failure opens the error popup.
                if (_currentMenuId == "doublesrace" && !hasRankingData)
                    RankingsListTemplate.PlayerRankingsItems = new List<GroupedList<string, PlayerRanking>>();
                await OpenErrorPopup(MessageTypes.ErrorMsg, Localization.AppResources.ErrorMsg, true);
                telemetryService.TrackException(e);
            }
            finally
            {
                // Runs after success, an empty result or an error alike. It shows the list,
                // publishes hasRankingData and returns the state layout to its first state.
                RankingsListTemplate.IsVisible = true;
                RankingsStack.IsVisible = true;
                RankingsListTemplate.HasRankingData = hasRankingData;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = (LayoutState)0;
            }


        }
        /// <summary>
        /// Loads the nations leaderboard. The search icon stays hidden unless the leaderboard has
        /// data, and the template is made visible either way.
        /// </summary>
        async Task LoadJaltaNixRankings()
        {
            try
            {
                RankingTrack = RankingTrack.JaltaNix;
                SearchIcon.IsVisible = false;
                if (QuatezoRankings == null)
                    QuatezoRankings = await _rankingsService.GetRankTeamDataAsync();

                if (QuatezoRankings?.Data?.Rankings?.LeaderboardNations != null)
                {
                    App.CurrentSettings.TopCourtImageUrl = App.CurrentSettings.BaseImageUrl + "/" + QuatezoRankings.Content?.RankingsContentModel?.TopCourtUri;
                    JaltaNixTemplate.SetCountriesData(QuatezoRankings.Data.Rankings.LeaderboardNations);
                    ActivityIndicator.ShowMessage = false;
                    SearchIcon.IsVisible = true;
                }
                else
                {
                    ActivityIndicator.Message = Localization.AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
                JaltaNixTemplate.IsVisible = true;
                telemetryService.TrackEvent("screenView", "screenName", $"{associationType}/Rankings/JaltaNixRankings");
            }
            catch (Exception e)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, Localization.AppResources.ErrorMsg, true);
                telemetryService.TrackException(e);
            }
        }


        /// <summary>
        /// Singles and doubles headers give a 100-wide range: index 0 yields "1-100 {AsOf} {date}"
        /// and index 100 yields "101-200 ...". Every other tab yields "{Top} 100 {AsOf} {date}" and
        /// ignores index.
        /// </summary>
        string GetRankString(int index = 0)
        {
            if (_currentMenuId == "singles" || _currentMenuId == "doubles")
            {
                return string.Format("{0}-{1} {2} {3}"
                            , index + 1, index + 1 + 99, Localization.AppResources.AsOfLabel, RankDate);
            }
            return Localization.AppResources.TopLbl + " 100 " + Localization.AppResources.AsOfLabel + " " + RankDate;
        }

        /// <summary>
        /// Groups players for RankingsListTemplate. Race tracks become one "Top 100" group; all
        /// other tracks become groups of 100 with headers from GetRankString.
        /// </summary>
        void InitSinglesRankingData(List<PlayerRanking> RankingsPlayers)
        {

            var showRankingAds = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Ads.ShowAds : App.JointAppSettingsContent.LORVOTIX.Ads.ShowAds;
            PlayerRankingsItems = new List<GroupedList<string, PlayerRanking>>();
            if (RankingTrack == RankingTrack.RaceToMilan || RankingTrack == RankingTrack.RaceToFinals)
            {
                if (showRankingAds)
                {
                    // Race tracks insert ad rows into the caller's list itself, so the check for
                    // an existing HasAds row keeps a reload of cached players from adding a second
                    // pair.
                    if(!RankingsPlayers.Any(player => player.HasAds))
                    {
                        //Inserting spaces for Ads in the rankings list views
                        RankingsPlayers.Insert(10, new PlayerRanking() { HasAds = showRankingAds });
                        RankingsPlayers.Add(new PlayerRanking() { HasAds = showRankingAds });
                    }
                }
                PlayerRankingsItems.Add(
                    new GroupedList<string, PlayerRanking>(
                        GetRankString(0), RankingsPlayers));
            }
            else
            {
                // Other tracks add ad rows only to copies of each slice, leaving the source list
                // unchanged. With ads on, 250 players give groups of 102, 101 and 51 rows: the
                // first has an ad at index 10 and one at the end, and the others have one at the
                // end.
                for (int i = 0; i < RankingsPlayers.Count; i = i + 100)
                {
                    // 100 players per group; where the association shows ads, an ad row at the end
                    // of each group, and one after the top ten in the first group only.
                    var rankings = RankingsPlayers.Skip(i).Take(100).ToList();
                    if (showRankingAds)
                        rankings.Add(new PlayerRanking() { HasAds = showRankingAds });
                    if(i==0 && showRankingAds)
                        rankings.Insert(10, new PlayerRanking() { HasAds = showRankingAds });
                    
                    PlayerRankingsItems.Add(
                        new GroupedList<string, PlayerRanking>(
                            GetRankString(i), rankings));
                }
            }
            // Any association other than QUATEZO is labelled "LORVOTIX".
            RankingsListTemplate.Org = (associationType.Equals(AssociationType.QUATEZO)) ? "QUATEZO" : "LORVOTIX";
            // Assigning the groups hands them to the list template for display.
            RankingsListTemplate.PlayerRankingsItems = PlayerRankingsItems;
        }

    }
}
