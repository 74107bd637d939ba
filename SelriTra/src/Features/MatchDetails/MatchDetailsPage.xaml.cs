/*
 * Shows the statistics of a single match and lets the user switch between per-set views, open
 * player profiles and open other matches. The constructor takes the navigation parameters and sets
 * the association type, sponsor strip and match type. OnApplyTemplate then wires the header and
 * the state layout, and OnAppearing loads data through OnTabItemChanged and LoadMatchStats.
 * LoadMatchStats fills the header, builds the set tabs and draws the stats that SetTeamMatchStats
 * picks by SetIndex. For matches not yet completed, a timer started in OnAppearing and stopped in
 * OnDisappearing reloads the stats periodically on the main thread, sharing _tournamentMatchStats
 * and SetIndex with the tap and refresh handlers.
 */
using SelriTra.Convertors;
using SelriTra.Features.Localization;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.MatchDetails.Services;
using SelriTra.Features.MatchDetails.Templates;
using SelriTra.Features.Player;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.StateLayout.Template;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.MatchDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchDetailsPage : ContentBasePage
    {
        #region Fields

        /// <summary>
        /// Resolved from the service locator in the parameterless constructor and used for every
        /// stats fetch.
        /// </summary>
        private readonly IMatchDetailsService _matchDetailsService;
        /// <summary>
        /// Set from the partner id in InitStats.
        /// </summary>
        private MatchType _matchType;
        /// <summary>
        /// Slot of the selected top-level tab; only slot 0 loads or shows anything in
        /// OnTabItemChanged.
        /// </summary>
        private int _currentTab;
        /// <summary>
        /// Last fetched stats; null means OnTabItemChanged must fetch again instead of reshowing
        /// cached data.
        /// </summary>
        private TournamentMatchStats _tournamentMatchStats;
        private TournamentProgress _tournamentProgress;
        /// <summary>
        /// Backing field for SetIndex, the slot of the selected set tab.
        /// </summary>
        private int _SetIndex;
        /// <summary>
        /// Polling timer for live matches; null until StartTimer and again after StopTimer.
        /// </summary>
        private System.Timers.Timer timer;
        #endregion

        public MatchDetailsPage()
        {
            InitializeComponent();

            // Every constructor chains here, so the service is always available before any load.
            _matchDetailsService = ServiceLocator.Instance.Resolve<IMatchDetailsService>();
        }

        /// <summary>
        /// Null when the page was built without parameters or after OnNavigateBackTapped clears it.
        /// </summary>
        public MatchDetailNavParams _navParams { get; set; }

        public MatchDetailsPage(MatchDetailNavParams navParams) : this()
        {
            if (navParams == null)
            {
                // Without parameters the page keeps its defaults and none of the setup below runs.
                return;
            }

            _navParams = navParams;
            // Spaces are stripped so later comparisons see a compact code, e.g. "U C" becomes
            // "UC".
            _navParams.EventType = _navParams.EventType?.Replace(" ", "");
            // The chained assignment gives the ad control and the header the same association
            // type.
            AdMobViewControl.AssociationType = HeaderTemplate.CurrentAssociationType = _navParams.AssociationType;

            InitStats();

            // Only LORVOTIX uses its own sponsor settings; every other association falls back to
            // the QUATEZO settings.
            switch (HeaderTemplate.CurrentAssociationType)
            {
                case AssociationType.LORVOTIX:
                    SponsorImg.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.MatchStatsSponsor.SponsorImage;
                    // The sponsor row collapses to height 0 when no image is configured, otherwise
                    // it is 20 units tall.
                    SponsorGrid.HeightRequest = string.IsNullOrEmpty(App.JointAppSettingsContent.LORVOTIX.Sponsors.MatchStatsSponsor.SponsorImage) ? 0 : 20;
                    break;
                default:
                    SponsorImg.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.MatchStatsSponsor.SponsorImage;
                    SponsorGrid.HeightRequest = string.IsNullOrEmpty(App.JointAppSettingsContent.QUATEZO.Sponsors.MatchStatsSponsor.SponsorImage) ? 0 : 20;
                    break;
            }

            // Case-insensitive, so "uc" or "Uc" also hide the sponsor row.
            if (string.Compare(navParams.EventType, "UC", true) == 0)
            {
                SponsorGrid.IsVisible = false;
            }
        }
        #region Properties

        /// <summary>
        /// Used directly as the index into each team's Sets list by SetTeamMatchStats.
        /// </summary>
        public int SetIndex
        {
            get
            {
                return _SetIndex;
            }
            set
            {
                _SetIndex = value;
            }
        }
        /// <summary>
        /// Assigned in LoadNavigationMenu, so it is null until the control template has been
        /// applied.
        /// </summary>
        public ZaltaVanPageHeaderTemplate HeaderTemplate { get; private set; }
        public StackLayout StateStackLayout { get; private set; }

        #endregion

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template children only exist after base.OnApplyTemplate, so they are looked up
            // here, before OnAppearing uses StateStackLayout and HeaderTemplate.
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            var controlTemplate = GetTemplateChild("controlTemplateGrid") as Grid;
            // The skeleton layout is bound to the state manager so the Loading and None states set
            // in OnAppearing drive its display.
            StateStackLayout = controlTemplate.FindByName<StackLayout>("SkeletonViewName");
            StateStackLayout.BindingContext = stateLayoutManager;
            HeaderTemplate = GetTemplateChild("MatchDetailsPageHeaderTemplateName") as ZaltaVanPageHeaderTemplate;
            HeaderTemplate.IsHead2Head = false;
            var navgrid = HeaderTemplate.FindByName<Grid>("navgrid");
            var backBtn = HeaderTemplate.FindByName<Button>("CloseBtn");
            HeaderTemplate.PlayerTapped += OnPlayer_Tapped;
            backBtn.Clicked += Backbtn_Clicked;
            var titleName = navgrid.FindByName<Label>("TitleName");
            titleName.Text = AppResources.MatchStats;
        }

        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            // The close button and OnNavigateBackTapped both end in OnBackPress, but only the
            // latter clears the page state first.
            await OnBackPress();
        }

        /// <summary>
        /// When appearing 
        /// </summary>
        protected override async void OnAppearing()
        {
            // The loading state stays set until the stats request and any polling start have
            // completed.
            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Loading;
            base.OnAppearing();

            await OnTabItemChanged();

            // Completed matches are loaded once; only unfinished ones are polled.
            if (_navParams != null && !_navParams.HasMatchCompleted)
            {
                StartTimer();
            }

            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            StateStackLayout.IsVisible = false;
            AdStack.IsVisible = true;
        }

        /// <summary>
        /// When leaving (moving to background)
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Stopping here disposes the timer, so no reload runs while the page is off screen;
            // the next OnAppearing creates a fresh one.
            StopTimer();
        }

        /// <summary>
        /// Initialisation the current Page stats for the Match StatsPage
        /// </summary>
        private void InitStats()
        {
            // No partner id means singles, e.g. an empty PartnerId gives MatchType.Singles and any
            // non-empty one gives Doubles.
            _matchType = string.IsNullOrEmpty(_navParams.PartnerId) ? MatchType.Singles : MatchType.Doubles;
        }

        private void HideAllTabs()
        {
            SetsTabBar.IsVisible = false;
            MatchStatTemplate.IsVisible = false;
        }

        /// <summary>
        /// Handles the Tab selecting and get the results
        /// </summary>
        public async Task OnTabItemChanged()
        {
            // Both panels start hidden and are shown again only once data is available.
            HideAllTabs();
            ActivityIndicator.ShowMessage = false;
            try
            {
                // During pull-to-refresh the RefreshView already shows its own spinner, so the
                // activity indicator stays off.
                ActivityIndicator.IsBusy = !RefreshView.IsRefreshing;

                switch (_currentTab)
                {
                    case 0:
                        // A pull-to-refresh forces a new fetch even when stats are cached;
                        // otherwise the cached panels are simply shown again.
                        if (_tournamentMatchStats == null || RefreshView.IsRefreshing)
                        {
                            await LoadMatchStats();
                        }
                        else
                        {
                            SetsTabBar.IsVisible = true;
                            MatchStatTemplate.IsVisible = true;
                        }

                        // MatchId and EventYear are joined with no separator in the tracked screen
                        // path.
                        telemetryService.TrackEvent("screenView", "screenName", $"{_navParams.AssociationType}/MatchDetails/{_navParams.EventId}/{_navParams.MatchId}{_navParams.EventYear}/MatchStats");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only tracked, and the finally block always clears the busy
                // indicator.
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
            }
        }

        /// <summary>
        /// Loads the Players match stats against each other 
        /// </summary>
        private async Task LoadMatchStats()
        {
            try
            {
                _tournamentMatchStats = await _matchDetailsService.GetMatchStatsAsync(_navParams.EventYear, _navParams.EventId, _navParams.MatchId);

                // Team 1 must have a sets list before the header, tabs and stats are drawn;
                // otherwise an information message is shown instead.
                if (_tournamentMatchStats?.Data?.PlayerTeam1?.Sets != null)
                {
                    // The event city and compacted event type come from the navigation parameters
                    // and are copied onto the fetched data.
                    _tournamentMatchStats.Data.EventCity = _navParams.EventCity;
                    _tournamentMatchStats.Data.EventType = _navParams.EventType;

                    MatchStatTemplate.IsVisible = true;
                    HeaderTemplate.SetTeam1MatchStats(_tournamentMatchStats);
                    InitSetTabsBySetId();
                    // Team 2's sets are also read here, so an exception from that read ends in the
                    // catch below and opens the error popup.
                    SetTeamMatchStats();
                    HeaderTemplate.IsVisible = true;
                }
                else
                {
                    // The trailing 0 ties the message to tab 0, the only tab that loads stats.
                    SetActivityStatus(AppResources.TournamentProgressVisibiltyAlert, MessageTypes.InformationMsg, 0);
                }
            }
            catch (Exception ex)
            {
                SetActivityStatus(AppResources.ErrorMsg, MessageTypes.ErrorMsg, 0);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Sets the status of the Activity Control 
        /// </summary>
        private async void SetActivityStatus(string msg, MessageTypes type, int currentTab)
        {
            // Messages meant for a tab other than the selected one are dropped.
            if (_currentTab == currentTab)
            {
                if (type == MessageTypes.ErrorMsg)
                {
                    // For errors the passed text is not used; the popup always shows the generic
                    // error message.
                    await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                }
                else
                {
                    ActivityIndicator.Message = msg;
                    ActivityIndicator.MessageType = type;
                    ActivityIndicator.ShowMessage = true;
                }
            }
        }

        /// <summary>
        /// Initialize the Set tabs by the Set id
        /// </summary>
        private void InitSetTabsBySetId()
        {
            var tabs = new List<SmartTabItem>();

            // One tab is produced per non-null set of team 1, in list order; null entries are
            // skipped.
            _tournamentMatchStats.Data.PlayerTeam1.Sets.ForEach(set =>
            {
                var tabItem = new SmartTabItem();

                if (set != null)
                {
                    // The slot equals the set number, and SetTeamMatchStats indexes Sets by that
                    // slot, so list position n is expected to hold set number n (0 being the
                    // all-sets summary). Numbers outside 0 to 5 still add a tab, with default slot
                    // and title.
                    switch (set?.SetNumber)
                    {
                        case 0:
                            tabItem.Slot = 0;
                            tabItem.Title = AppResources.AllSets;
                            break;
                        case 1:
                            tabItem.Slot = 1;
                            tabItem.Title = AppResources.SetOne;
                            break;
                        case 2:
                            tabItem.Slot = 2;
                            tabItem.Title = AppResources.SetTwo;
                            break;
                        case 3:
                            tabItem.Slot = 3;
                            tabItem.Title = AppResources.SetThree;
                            break;
                        case 4:
                            tabItem.Slot = 4;
                            tabItem.Title = AppResources.SetFour;
                            break;
                        case 5:
                            tabItem.Slot = 5;
                            tabItem.Title = AppResources.SetFive;
                            break;
                    }

                    tabs.Add(tabItem);
                }
            });

            // The tab list is replaced only when the set count changes, e.g. going from 3 to 4
            // sets during a live match, which also resets the selection to the first tab.
            if (SetsTabBar.ItemsSource == null)
            {
                SetsTabBar.ItemsSource = tabs;
            }
            else if (SetsTabBar.ItemsSource.Count != tabs.Count)
            {
                SetsTabBar.ItemsSource.Clear();
                SetsTabBar.ItemsSource = tabs;
                SetsTabBar.SelectedItemIndex = 0;
            }

            SetsTabBar.IsVisible = true;
            SetsTabBar.HeightRequest = 44;
        }

        /// <summary>
        /// Refreshes the page and gets the data
        /// </summary>
        private async void OnRefreshing(object sender, EventArgs e)
        {
            CloseErrorPopup();

            // Setting the flag first makes OnTabItemChanged fetch again and keeps the activity
            // indicator hidden.
            RefreshView.IsRefreshing = true;

            await OnTabItemChanged();

            // Reapplies the set the user had selected, since rebuilding the tabs may have reset
            // the selection to 0.
            SetsTabBar.SelectedItemIndex = SetIndex;

            RefreshView.IsRefreshing = false;
        }

        /// <summary>
        /// Tab Item Tapped to reload the data 
        /// </summary>
        private async void OnTabItemTapped(object sender, PageTabEventArgs e)
        {
            _currentTab = e.SmartTabItem.Slot;
            await OnTabItemChanged();
        }

        /// <summary>
        /// Sets Tab Item Tapped to reload the data 
        /// </summary>
        private void OnSetsTabItemTapped(object sender, PageTabEventArgs e)
        {
            // While a refresh is running, tab selection events do not overwrite the stored set
            // index; the stats are still redrawn for the current index.
            if (!RefreshView.IsRefreshing)
            {
                SetIndex = e.SmartTabItem.Slot;
            }

            SetTeamMatchStats();
        }


        private void OnMatchStatsPlayerSelectedTapped(object sender, EventArgs e)
        {
            OnNavigateToPlayerProfile(_tournamentMatchStats?.Data?.PlayerTeam1?.PlayerId);
        }

        private void OnMatchStatsPlayerPartnerSelectedTapped(object sender, EventArgs e)
        {
            OnNavigateToPlayerProfile(_tournamentMatchStats?.Data?.PlayerTeam1?.PartnerId);
        }

        private void OnMatchStatsOpponentPlayerSelectedTapped(object sender, EventArgs e)
        {
            OnNavigateToPlayerProfile(_tournamentMatchStats?.Data?.PlayerTeam2?.PlayerId);
        }

        private void OnMatchStatsOpponentPlayerPartnerSelectedTapped(object sender, EventArgs e)
        {
            OnNavigateToPlayerProfile(_tournamentMatchStats?.Data?.PlayerTeam2?.PartnerId);
        }

        /// <summary>
        /// Ids may be null when the data or the team is missing; the id is passed on as it is.
        /// </summary>
        private async void OnNavigateToPlayerProfile(string playerId)
        {
            await NavigateToAsync(new PlayerProfilePage(playerId, _navParams.AssociationType));
        }

        private async void OnTournamentProgressPlayerSelectedTapped(object sender, EventArgs e)
        {
            var sl = sender as StackLayout;
            if (sl.BindingContext is MatchDetailsTournamentProgress matchResult)
            {
                // Opens the tapped earlier match from team 1's side; HasMatchCompleted is true, so
                // the new page loads once and never starts polling.
                var matchNavParams = new MatchDetailNavParams
                {
                    EventId = _navParams.EventId,
                    EventYear = _navParams.EventYear,
                    PlayerId = _tournamentProgress.PlayerTeam1.PlayerId,
                    PartnerId = _tournamentProgress.PlayerTeam1.PartnerId,
                    OpponentId = matchResult.PlayerId,
                    OpponentPartnerId = matchResult.PartnerPlayerId,
                    MatchId = matchResult.MatchId,
                    HasMatchCompleted = true
                };

                await NavigateToAsync(new MatchDetailsPage(matchNavParams));
            }
        }

        private async void OnTournamentProgressOpponentPlayerSelectedTapped(object sender, EventArgs e)
        {
            var sl = sender as StackLayout;
            if (sl.BindingContext is MatchDetailsTournamentProgress matchResult)
            {
                // Same as the team 1 handler, but takes team 2 and the opponent ids and match id
                // from the tapped entry.
                var matchNavParams = new MatchDetailNavParams
                {
                    EventId = _navParams.EventId,
                    EventYear = _navParams.EventYear,
                    PlayerId = _tournamentProgress.PlayerTeam2.PlayerId,
                    PartnerId = _tournamentProgress.PlayerTeam2.PartnerId,
                    OpponentId = matchResult.OpponentPlayerId,
                    OpponentPartnerId = matchResult.OpponentPartnerId,
                    MatchId = matchResult.OpponentMatchId,
                    HasMatchCompleted = true
                };

                await NavigateToAsync(new MatchDetailsPage(matchNavParams));
            }
        }

        private async void OnPlayer_Tapped(object sender, EventArgs e)
        {
            var id = ((e as TappedEventArgs).Parameter as JointPlayerInfo)?.PlayerId;
            // The score card sends the tapped player; empty or missing ids do not navigate.
            if (id != null && !string.IsNullOrEmpty(id))
            {
                await NavigateToAsync(new PlayerProfilePage(id, _navParams.AssociationType));
            }
        }

        private async void OnNavigateBackTapped(object sender, EventArgs e)
        {
            // Page state is cleared before going back, so a later OnAppearing or timer tick finds
            // no cached stats.
            _navParams = null;
            _tournamentMatchStats = null;
            _tournamentProgress = null;

            await OnBackPress();
        }

        private void OnSetTapped(object sender, EventArgs e)
        {
            SetTeamMatchStats();
        }

        /// <summary>
        /// Update the Team match stats
        /// </summary>
        private void SetTeamMatchStats()
        {
            // Both teams are read at the same index, e.g. SetIndex 2 shows set two for each side.
            var stats = _tournamentMatchStats.Data.PlayerTeam1.Sets[SetIndex].Stats;

            var stats2 = _tournamentMatchStats.Data.PlayerTeam2.Sets[SetIndex].Stats;

            // If either side lacks stats for that set, an information message replaces the
            // comparison.
            if (stats != null && stats2 != null)
            {
                MatchStatTemplate.SetTeam1MatchStats(stats);
                MatchStatTemplate.SetTeam2MatchStats(stats2);

                ActivityIndicator.ShowMessage = false;

            }
            else
            {
                ActivityIndicator.Message = AppResources.TournamentProgressVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
            }
        }

        #region Timer
        /// <summary>
        /// The timer is created only once and reused while it exists; the interval is in
        /// milliseconds, e.g. a 30-second setting gives 30000.
        /// </summary>
        public void StartTimer()
        {
            if (timer == null)
            {
                timer = new System.Timers.Timer(App.CurrentSettings.LiveUpdatesPollingFrequencySeconds * 1000);

                timer.Elapsed += OnTimer;
            }
            timer.Start();
        }

        /// <summary>
        /// Set by OnTimer and checked at the start of each tick, which then returns early without
        /// doing anything.
        /// </summary>
        private bool IsBusyWithMatchData;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the reload is posted to
        /// the main thread.
        /// </summary>
        void OnTimer(Object sender, System.Timers.ElapsedEventArgs e)
        {
            if (IsBusyWithMatchData)
            {
                return;
            }

            // The timer is stopped before the reload is queued and started again once the queueing
            // call returns.
            timer.Stop();

            IsBusyWithMatchData = true;

            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LoadMatchStats();
                    // Restores the selected set after the reload, since InitSetTabsBySetId resets
                    // the selection when the set count changes.
                    SetsTabBar.SelectedItemIndex = SetIndex;
                });
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
            finally
            {
                IsBusyWithMatchData = false;
            }
            // The null-conditional call covers StopTimer having cleared the field in the meantime.
            timer?.Start();

        }

        public void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                // Disposed and nulled so that StartTimer builds a new timer and subscribes its
                // handler again.
                timer.Dispose();
                timer = null;
            }
        }

        #endregion
    }
}
