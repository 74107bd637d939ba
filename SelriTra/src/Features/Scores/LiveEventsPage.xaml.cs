/*
 * Shows this week's live events as a Xamarin.Forms page with two tabs, tour events and challenger
 * events. On appearing it fills the tab bar and loads events through the scores service, but only
 * while neither list is held yet. It then binds the list for the current tab. Pull-to-refresh
 * reloads the events and re-applies the tab. Loading tags finals events and marks events that have
 * live matches using a second service call. It then splits the events into the two groups, ordered
 * by DisplayOrder, and sets the sponsor row. OnApplyTemplate has to run before OnAppearing,
 * because OnAppearing reads TabMenu, which the template lookup assigns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using FFImageLoading.Forms;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Localization;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Pages;
using SelriTra.Utils;
using SelriTra.Models.Enums;
using SelriTra.Templates;

namespace SelriTra.Features.Scores
{
    using Shell = Xamarin.Forms.Shell;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveEventsPage : ContentBasePage
    {
        /// <summary>
        /// Resolved once in the constructor from the service locator and used for both the event
        /// list and the live match ids.
        /// </summary>
        private readonly IScoresService _scoringService;
        /// <summary>
        /// Null means this group has never been loaded. OnAppearing loads only while both groups
        /// are null, and errors are shown only in that case.
        /// </summary>
        private List<LiveEvent> _liveChallengerGroup;
        private List<LiveEvent> _liveTourGroup;
        /// <summary>
        /// Slot of the selected tab: 0 binds the tour group and 1 binds the challenger group. Any
        /// other value leaves the bound list unchanged.
        /// </summary>
        private int _currentTab;
        private BasicNavigationControlTemplate controlTemplate;
        private PageTabBarViewTemplate TabMenu;
        /// <summary>
        /// Set when a load fails with nothing cached, so OnTabChange does not replace the error
        /// with the "no tournaments" message. It is cleared once a tab has items.
        /// </summary>
        private bool hasError;

        public LiveEventsPage()
        {
            InitializeComponent();

            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
        }


        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template parts such as the tab bar and the title exist only after the control
            // template is applied.
            LoadNavigationMenu();
        }


        private void LoadNavigationMenu()
        {
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate;
            var close = controlTemplate.FindByName<Button>("CloseBtn");
            close.ImageSource = (FontImageSource)Application.Current.Resources["SettingsIconDark"];
            // The template's close button is reused as a settings button that toggles the shell
            // flyout.
            close.Clicked += OnFlyoutbtnClicked;           

            TabMenu = controlTemplate.FindByName<PageTabBarViewTemplate>("TabbarControl");
            TabMenu.ItemTapped += OnTabBarItemTapped;
            var title = controlTemplate.FindByName<Label>("TitleName");
            title.Text = AppResources.ThisWeekEventPageTitle;
        }


        private void OnFlyoutbtnClicked(object sender, EventArgs e)
        {
            Shell.Current.FlyoutIsPresented = !Shell.Current.FlyoutIsPresented;
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Tabs are generated only once, so later appearances keep the existing tab items.
            if (TabMenu.ItemsSource == null || !TabMenu.ItemsSource.Any())
                TabMenu.ItemsSource = QUATEZOMenuGenerator.LiveEventTabs();

            // Later appearances reuse the cached groups, and only pull-to-refresh fetches again.
            if (_liveTourGroup == null && _liveChallengerGroup == null)
            {
                stateLayoutManager.CurrentState = LayoutState.Loading;
                await LoadLiveEvents();
            }

            // Runs even after a failed load, so the page ends up showing either the list or a
            // message.
            OnTabChange();
            telemetryService.TrackEvent("screenView", "screenName", "This Week's Events");
        }

        private void OnTabBarItemTapped(object sender, PageTabEventArgs e)
        {
            _currentTab = e.SmartTabItem.Slot;
            OnTabChange();
        }


        private void OnTabChange()
        {
            switch (_currentTab)
            {
                case 0:
                    LiveEventsCollectionView.ItemsSource = _liveTourGroup;
                    break;
                case 1:
                    LiveEventsCollectionView.ItemsSource = _liveChallengerGroup;
                    break;
            }

            // While the indicator is busy, the list visibility and messages are left alone.
            // LoadLiveEvents clears the busy flag in its finally block.
            if (ActivityIndicator.IsBusy) return;
            if (LiveEventsCollectionView.ItemsSource == null || (LiveEventsCollectionView.ItemsSource as List<LiveEvent>).Count == 0)
            {
                if (!hasError)
                    ShowMessageForNoTournaments(MessageTypes.InformationMsg, AppResources.NoTournamentMessage);
            }
            else
            {
                LiveEventsCollectionView.IsVisible = true;
                ActivityIndicator.ShowMessage = false;
                // Showing a non-empty list ends the error state, so a later empty tab shows the
                // "no tournaments" message again.
                hasError = false;
            }
        }


        /// <summary>
        /// Returns null on failure, so the caller skips live match flagging instead of failing the
        /// whole load.
        /// </summary>
        private async Task<List<int>> LoadLiveMatchIds()
        {
            try
            {
                return await _scoringService.GetLiveMatchIds();
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
            return null;
        }


        private async Task LoadLiveEvents()
        {
            try
            {
                // During pull-to-refresh the refresh spinner is already visible, so the full
                // loading state is not set.
                if (!refreshView.IsRefreshing)
                {
                    stateLayoutManager.CurrentState = LayoutState.Loading;
                }
                var response = await _scoringService.GetLiveEventsAsync();
                if (response != null)
                {
                    response.LiveEvents?.ForEach(events =>
                    {
                        // The LORVOTIX type must be set before the lists are grouped. It is passed on
                        // as EventType when an event is opened.
                        if (!string.IsNullOrEmpty(events.eventSponsorTitle) && events.eventSponsorTitle.Contains("LORVOTIX Finals", StringComparison.CurrentCultureIgnoreCase))
                            events.EventType = "LORVOTIX";
                    });

                    // Fetched after the event list succeeds. A null or empty result leaves every
                    // HasLiveMatch unchanged.
                    List<int> eventIds = await LoadLiveMatchIds();
                    if (response.LiveEvents != null && response.LiveEvents.Any())
                    {
                        if (eventIds != null && eventIds.Any())
                        {
                            response.LiveEvents.ForEach((item) =>
                            {
                                // A non-numeric EventId parses to 0. For example, "580" parses to
                                // 580, and with ids [580, 339] the event gets HasLiveMatch true.
                                int.TryParse(item.EventId, out int eventId);
                                item.HasLiveMatch = eventIds.Contains(eventId);
                            });
                        }

                        // Each group is rebuilt only when its flag is set. Otherwise the previous
                        // list, or null on a first load, is kept.
                        if (response.HasTourEvents)
                            _liveTourGroup = response.LiveEvents.Where(liveTournaments => !liveTournaments.IsChallengerEvent)
                                                    .OrderBy(liveTournaments => liveTournaments.DisplayOrder)?.ToList();
                        if (response.HasChallengerEvents)
                            _liveChallengerGroup = response.LiveEvents.Where(liveTournaments => liveTournaments.IsChallengerEvent)
                                                    .OrderBy(liveTournaments => liveTournaments.DisplayOrder)?.ToList();

                        // When only challenger events exist, the second tab is selected.
                        if (_liveTourGroup == null && _liveChallengerGroup != null)
                        {
                            TabMenu.SelectedItemIndex = 1;
                        }
                    }
                    else
                    {
                        // With no events, a set IsLiveEvents flag is cleared and the app goes to
                        // the home route before the message is set.
                        if (Constants.IsLiveEvents)
                        {
                            Constants.IsLiveEvents = false;
                            await Shell.Current.GoToAsync("//main/homeBar");
                        }
                        ShowMessageForNoTournaments(MessageTypes.InformationMsg, AppResources.NoTournamentMessage);
                    }

                    // The sponsor row is 32 high with theme-specific light and dark images when a
                    // sponsor image is configured, and collapsed to 0 otherwise.
                    if (!string.IsNullOrEmpty(App.JointAppSettingsContent.ScoreCenterSponsor.SponsorImage))
                    {
                        SponsorImg.SetOnAppTheme(CachedImage.SourceProperty,
                            App.JointAppSettingsContent.ScoreCenterSponsor.ImageLightMode,
                            App.JointAppSettingsContent.ScoreCenterSponsor.ImageDarkMode);
                        SponsorRow.Height = 32;
                    }
                    else
                        SponsorRow.Height = 0;
                }
                else
                {
                    // A null response counts as an error only when nothing is cached. A failed
                    // refresh keeps the old lists silently.
                    if (_liveTourGroup == null && _liveChallengerGroup == null)
                    {
                        hasError = true;
                        await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, true);
                    }
                }
            }
            catch (Exception ex)
            {
                if (_liveTourGroup == null && _liveChallengerGroup == null)
                {
                    hasError = true;
                    await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, true);
                }
                telemetryService.TrackException(ex);
            }
            finally
            {
                // The busy flag and the layout state are reset whether loading succeeded, failed
                // or returned early.
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }


        private async void OnTournamentSelectedTapped(object sender, EventArgs e)
        {
            var selectedTournament = (sender as Controls.EventCard).BindingContext as LiveEvent;
            if (selectedTournament != null)
            {
                // The tournament type follows the current tab rather than the event's own
                // IsChallengerEvent. JumpTab is -1 when the event has a live match and 1
                // otherwise.
                var loadLiveScoreData = new ScoreNP
                {
                    EventId = selectedTournament.EventId,
                    TournamentType = _currentTab == 0 ? TournamentType.Tour: TournamentType.Challenger,
                    JumpTab = selectedTournament.HasLiveMatch? -1 : 1,
                    EventType=selectedTournament.EventType
                };
                await NavigateToAsync(new CurrentTournamentScoresPage(loadLiveScoreData,true));
            }
        }


        public async void OnRefreshing(object sender, EventArgs e)
        {
            // Refreshes are ignored while the indicator is busy.
            if (ActivityIndicator.IsBusy) return;
            CloseErrorPopup();
            ActivityIndicator.ShowMessage = false;
            refreshView.IsRefreshing = true;
            await LoadLiveEvents();
            // Rebinds the current tab to the freshly built lists and updates the message state.
            OnTabChange();
            refreshView.IsRefreshing = false;
        }


        /// <summary>
        /// Hides the list, shows the message in the activity indicator and clears the loading state
        /// so that the message is visible.
        /// </summary>
        private void ShowMessageForNoTournaments(MessageTypes messageType, string message)
        {
            LiveEventsCollectionView.IsVisible = false;
            ActivityIndicator.Message = message;
            ActivityIndicator.MessageType = messageType;
            ActivityIndicator.ShowMessage = true;
            stateLayoutManager.CurrentState = LayoutState.None;
        }


        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Left:
                    // A left swipe moves to the next tab unless the current tab is the last one.
                    // With two tabs, a left swipe on tab 0 selects tab 1, and on tab 1 it does
                    // nothing.
                    if (_currentTab == TabMenu.ItemsSource.Count - 1) return;
                    TabMenu.SelectedItemIndex = _currentTab + 1;
                    break;

                case SwipeDirection.Right:
                    // A right swipe moves to the previous tab unless the current tab is the first
                    // one.
                    if (_currentTab == 0) return;
                    TabMenu.SelectedItemIndex = _currentTab - 1;
                    break;
            }
        }
    }
}
