/*
 * Shows a tournament calendar with two tabs for each of two tours, QUATEZO and LORVOTIX, and
 * groups each list by month. On first appearance, LoadData fetches three calendar responses in
 * parallel. The loaders keep the raw lists in the collection fields, and GroupCalendar turns them
 * into month groups, marks favourites and stripes the cards. _currentTabKey then decides which
 * pair of raw and grouped lists OnTabChange, ScrollToCurrentMonth, search and the popular list
 * use. The tour toggle swaps the tab menu and resets the tab key, and OnBackPress drops the cached
 * data so that the next appearance reloads it.
 */
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Features.Config;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using SelriTra.Features.MyFeed;
using SelriTra.Features.Tournament.Models;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Tournament
{
    using Shell = Xamarin.Forms.Shell;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JointCalendarPage : ContentBasePage
    {

        /// <summary>
        /// Backs AssociationType. It starts as QUATEZO and binds two-way, but the constructor
        /// overwrites it from AppConfig before any data loads.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(JointCalendarPage), AssociationType.QUATEZO, BindingMode.TwoWay);

        readonly ITournamentService _tournamentProfileService;
        readonly INotificationService NotificationService;
        readonly IFavouriteService _favouriteService;
        /// <summary>
        /// The event year is read once at construction, so every fetch, including pull-to-refresh,
        /// asks for this same year's calendars.
        /// </summary>
        readonly short _year;
        /// <summary>
        /// Tab menus for the two tours. The toggle and the constructor swap TabMenu.ItemsSource
        /// between them.
        /// </summary>
        protected List<SmartTabItem> selriTraTabs;
        protected List<SmartTabItem> lorvotixTourTabs;
        /// <summary>
        /// Raw lists as the service returned them. They are kept so that a later load can regroup
        /// without fetching, and so that search, the popular list and the search page can read
        /// them.
        /// </summary>
        protected List<TournamentCalendar> TourCalendarCollection;
        protected List<TournamentCalendar> ChallengerCalendarCollection;
        protected List<TournamentCalendar> LORVOTIXTourCalendarCollection;
        protected List<TournamentCalendar> LORVOTIX125CalendarCollection;
        /// <summary>
        /// Month groups that GroupCalendar builds from the raw lists. OnTabChange binds one of them
        /// to the collection view.
        /// </summary>
        List<GroupedList<string, TournamentCalendar>> TourCalendarsGrouped { get; set; }
        List<GroupedList<string, TournamentCalendar>> ChallengerCalendarsGrouped { get; set; }
        List<GroupedList<string, TournamentCalendar>> LORVOTIXTourCalendarsGrouped { get; set; }
        List<GroupedList<string, TournamentCalendar>> LORVOTIX125CalendarsGrouped { get; set; }
        /// <summary>
        /// Relative PDF path, set only by the main-tour loader and appended to the configured site
        /// URL when the PDF is opened.
        /// </summary>
        string CalenderUrl;
        /// <summary>
        /// All three loaders write this flag. OnTabChange reads it to choose between the error
        /// popup and the no-tournament message when a tab has nothing to bind.
        /// </summary>
        bool isErrorOccured = false;
        /// <summary>
        /// Formatted with the current culture as the full month name and four-digit year. It is
        /// compared case-insensitively with the group keys to find the month to scroll to.
        /// </summary>
        string _currentMonthYear;
        /// <summary>
        /// Key of the selected tab. The switches in this page act on "SelriTra",
        /// "QUATEZOChallengerTour", "LORVOTIXTour" and "LORVOTIXChallengersTour".
        /// </summary>
        string _currentTabKey;
        /// <summary>
        /// Parts of the page's control template, assigned only in LoadNavigationMenu.
        /// </summary>
        BasicNavigationControlTemplate controlTemplate;
        public string SearchText { get; private set; }
        public QUATEZOToggleView ToggleView { get; private set; }
        PageTabBarViewTemplate TabMenu;

        public JointCalendarPage()
        {
            InitializeComponent();
            // The services come from the service locator rather than the constructor, so the page
            // can still be built by XAML with no arguments.
            _tournamentProfileService = ServiceLocator.Instance.Resolve<ITournamentService>();
            NotificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            selriTraTabs = QUATEZOMenuGenerator.TournamentTypesTabs();
            lorvotixTourTabs = QUATEZOMenuGenerator.LORVOTIXTournamentCanlendarTabs();
            _year = App.CurrentSettings.CurrentEventYear;
            _currentMonthYear = DateTime.Now.ToString("MMMM yyyy");
            // controlTemplate and TabMenu are assigned only in LoadNavigationMenu, so this line
            // and the tab menu lines below need the template to be applied during
            // InitializeComponent. The stored int is cast to the enum here and is also used
            // directly as the toggle index below.
            AssociationType = controlTemplate.CurrentAssociationType = (AssociationType)AppConfig.CurrectAssociatationType;
            PopularSearchlist.SetAssociationType(AssociationType);
            // Every submitted search goes through OnSearchCommand with the typed text.
            SearchBarControl.SearchCommand = new Command<string>((searchedText) => OnSearchCommand(searchedText));
            controlTemplate.SelectedToggleIndex = AppConfig.CurrectAssociatationType;
            // The first tab of the chosen tour is the starting tab, and its key must match one of
            // the switch cases so that data binds later.
            if (AssociationType == AssociationType.QUATEZO)
            {
                TabMenu.ItemsSource = selriTraTabs;
                _currentTabKey = "SelriTra";
            }
            else
            {
                TabMenu.ItemsSource = lorvotixTourTabs;
                _currentTabKey = "LORVOTIXTour";
            }
            SearchBarControl.IsFavListEnable = true;
            // Lets other screens change the tour. UpdateAssociationType acts only when the stored
            // tour differs from the page's.
            MessagingCenter.Subscribe<PageTabEventArgs>(this, "UpdateAssociationType", (evntargs) => UpdateAssociationType(evntargs));
            MessagingCenter.Subscribe<string>(this, "SelectedTheme", (selectedMode) => OnSelectedThemeChanged(selectedMode));
        }

        void OnSelectedThemeChanged(string mode)
        {
            // Any theme message other than "ReaderViewSelected" turns the refresh indicator on.
            // While IsRefreshing is true, the loaders bypass their cached lists on the next load.
            if (string.Compare(mode, "ReaderViewSelected") != 0)
                RefreshView.IsRefreshing = true;
        }

        void UpdateAssociationType(PageTabEventArgs e)
        {
            // AppConfig holds the tour as an int index: 0 is QUATEZO and any other value is LORVOTIX, which
            // matches the toggle positions set below.
            if (AssociationType != (AssociationType)AppConfig.CurrectAssociatationType)
            {
                // Reuses the toggle handler with the message's tab item, so the item's key picks
                // the new tour. The toggle view is then moved to match the result.
                OnQUATEZOToggleViewTapped(null, e);
                if (AssociationType == AssociationType.QUATEZO)
                    ToggleView.SelectedItemIndex = 0;
                else
                    ToggleView.SelectedItemIndex = 1;
            }
        }

        public AssociationType AssociationType
        {
            get => (AssociationType)GetValue(AssociationTypeProperty);
            set => SetValue(AssociationTypeProperty, value);
        }

        /// <summary>
        /// Loads only when the collection view has no source. That holds on first appearance and
        /// after OnBackPress has cleared it.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (CalendarCollectionView.ItemsSource is null)
            {
                // TabMenu.ItemsSource is null only after OnBackPress. The handler is removed
                // before it is added so that the subscription from LoadNavigationMenu is not
                // doubled.
                if (TabMenu.ItemsSource is null)
                {
                    TabMenu.ItemsSource = AssociationType == AssociationType.QUATEZO ? selriTraTabs : lorvotixTourTabs;
                    _currentTabKey = AssociationType == AssociationType.QUATEZO ? "SelriTra" : "LORVOTIXTour";
                    TabMenu.ItemTapped -= OnTabMenuItemTapped;
                    TabMenu.ItemTapped += OnTabMenuItemTapped;
                }
                // Order matters here: the groups must be built before OnTabChange binds them and
                // scrolls, and the raw lists must exist before the popular list reads them.
                await LoadData();
                OnTabChange(true);
                LoadTopTourments();
                // After favourites change elsewhere, the lists are regrouped so that their
                // favourite marks are refreshed.
                MessagingCenter.Subscribe<string>(this, "UpdateFavoriteTournaments", (message) => UpdateFavoriteTournaments());
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                // On Android, a page that is shown again is scrolled back to the current month.
                // The short delay lets the scroll run after the current main-thread work.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(1);
                    ScrollToCurrentMonth();
                });
            }
        }

        /// <summary>
        /// With the lists cached and no refresh running, LoadData only regroups them, which
        /// reapplies the favourite marks. OnTabChange(false) then rebinds without jumping back to
        /// the current month.
        /// </summary>
        private async void UpdateFavoriteTournaments()
        {
            await LoadData();
            OnTabChange(false);
            LoadTopTourments();
        }

        /// <summary>
        /// Runs the three loaders concurrently and waits for all of them. Each loader catches its
        /// own exceptions. The finally clears the loading state and the busy flag in every case,
        /// and OnTabChange shows messages only once IsBusy is false. If the service was not
        /// resolved, nothing loads and the tabs stay empty.
        /// </summary>
        async Task LoadData()
        {
            try
            {
                ActivityIndicator.IsBusy = true;
                stateLayoutManager.CurrentState = LayoutState.Loading;
                if (_tournamentProfileService != null)
                {
                    var loadTourCals = OnLoadTourCalendarCommand();
                    var loadChallengerCals = OnLoadChallengerCalendarCommand();
                    var loadLORVOTIXCals = OnLoadLORVOTIXCalendarCommand();
                    await Task.WhenAll(loadTourCals, loadChallengerCals, loadLORVOTIXCals).ConfigureAwait(false);
                }
            }
            finally
            {
                stateLayoutManager.CurrentState = LayoutState.None;
                ActivityIndicator.IsBusy = false;
            }
        }

        /// <summary>
        /// The pattern shared with the two loaders below: reuse the cached list unless a refresh is
        /// running, otherwise fetch and regroup.
        /// </summary>
        async Task OnLoadTourCalendarCommand()
        {

            try
            {
                // Regrouping from the cache still does work, because GroupCalendar recomputes the
                // favourite flags and the card colours.
                if (TourCalendarCollection != null && TourCalendarCollection.Any() && !RefreshView.IsRefreshing)
                {
                    GroupCalendar(TourCalendarCollection);
                    return;
                }
                var tournamentCalendars = await _tournamentProfileService.GetTournamentsCalendars(_year, TournamentType.Tour);
                // A response with data but no tournaments leaves the previous list and grouping as
                // they were. It still counts as success, so an empty tab shows the no-tournament
                // message rather than the error popup.
                if (tournamentCalendars != null && tournamentCalendars.Data != null)
                {
                    if (tournamentCalendars.Data.Tournaments != null && tournamentCalendars.Data.Tournaments.Any())
                    {
                        // Only the main-tour response supplies the PDF calendar path used by
                        // OnPdfDownloadTapped. The challenger and LORVOTIX responses never change it.
                        CalenderUrl = tournamentCalendars.Content.CalendarPdfUrl;
                        TourCalendarCollection = tournamentCalendars.Data.Tournaments;
                        GroupCalendar(TourCalendarCollection);
                        ActivityIndicator.ShowMessage = false;
                    }
                    isErrorOccured = false;
                }
                else
                    isErrorOccured = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and turned into the error flag, so the other loaders
                // running alongside keep going.
                isErrorOccured = true;
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Finds the group for the current month in the current tab's grouping and scrolls its
        /// first item to the top. An unbuilt grouping is null, so the ?. yields null and nothing
        /// scrolls. The same happens when no group key equals the month text. Scrolling is animated
        /// only on iOS.
        /// </summary>
        void ScrollToCurrentMonth()
        {
            var group = (_currentTabKey switch
            {
                "LORVOTIXTour" => LORVOTIXTourCalendarsGrouped,
                "LORVOTIXChallengersTour" => LORVOTIX125CalendarsGrouped,
                "QUATEZOChallengerTour" => ChallengerCalendarsGrouped,
                "SelriTra" => TourCalendarsGrouped,
                _ => new List<GroupedList<string, TournamentCalendar>>()
            })?.FirstOrDefault(k => string.Compare(k.Key, _currentMonthYear, true) == 0);

            if (group != null)
                CalendarCollectionView.ScrollTo(group.FirstOrDefault(), group, ScrollToPosition.Start, Device.RuntimePlatform == Device.iOS);
        }

        /// <summary>
        /// Challenger calendar for QUATEZO. It is grouped at level "challenger", so favourites are
        /// read for QUATEZO and the result goes to ChallengerCalendarsGrouped.
        /// </summary>
        async Task OnLoadChallengerCalendarCommand()
        {

            try
            {
                if (ChallengerCalendarCollection != null && ChallengerCalendarCollection.Any() && !RefreshView.IsRefreshing)
                {
                    GroupCalendar(ChallengerCalendarCollection, "challenger");
                    return;
                }
                var tournamentCalendars = await _tournamentProfileService.GetTournamentsCalendars(_year, TournamentType.Challenger);
                if (tournamentCalendars != null && tournamentCalendars.Data != null)
                {

                    if (tournamentCalendars.Data.Tournaments != null && tournamentCalendars.Data.Tournaments.Any())
                    {
                        ChallengerCalendarCollection = tournamentCalendars.Data.Tournaments;
                        GroupCalendar(ChallengerCalendarCollection, "challenger");
                        ActivityIndicator.ShowMessage = false;
                    }
                    isErrorOccured = false;
                }
                else
                    isErrorOccured = true;
            }
            catch (Exception ex)
            {
                isErrorOccured = true;
                telemetryService.TrackException(ex);
            }
        }
        /// <summary>
        /// One LORVOTIX request fills two tabs. Both lists are rebuilt together, so their cached
        /// copies always come from the same response.
        /// </summary>
        async Task OnLoadLORVOTIXCalendarCommand()
        {

            try
            {
                if (LORVOTIXTourCalendarCollection != null && LORVOTIXTourCalendarCollection.Any() && !RefreshView.IsRefreshing)
                {
                    GroupCalendar(LORVOTIXTourCalendarCollection, "LORVOTIXTour");
                    // The LORVOTIX 125 list is regrouped from cache here, because it is only ever
                    // filled together with the LORVOTIX tour list in the fetch below.
                    GroupCalendar(LORVOTIX125CalendarCollection, "LORVOTIXChallengersTour");
                    return;
                }
                var tournamentCalendars = await _tournamentProfileService.GetTournamentsCalendars(_year, TournamentType.LORVOTIX);
                if (tournamentCalendars != null && tournamentCalendars.Data != null)
                {

                    if (tournamentCalendars.Data.Tournaments != null && tournamentCalendars.Data.Tournaments.Any())
                    {
                        // Fresh lists are created so that a refresh replaces the old items instead
                        // of appending to them.
                        LORVOTIXTourCalendarCollection = new List<TournamentCalendar>();
                        LORVOTIX125CalendarCollection = new List<TournamentCalendar>();

                        // One LORVOTIX response feeds two tabs. Items with an empty display name are
                        // dropped, and an EventType of "LORVOTIX 125" (matched case-insensitively) goes
                        // to the lower tier while everything else goes to the main tour.
                        tournamentCalendars.Data.Tournaments.ForEach(item =>
                        {
                            if (!string.IsNullOrEmpty(item.EventDisplayName))
                            {
                                // The whole EventType must match. For example, "lorvotix 125" goes
                                // to the 125 list, while "LORVOTIX 125 Finals" goes to the main
                                // LORVOTIX tour.
                                if (string.Compare(item.EventType, "LORVOTIX 125", true) == 0)
                                    LORVOTIX125CalendarCollection.Add(item);
                                else
                                    LORVOTIXTourCalendarCollection.Add(item);
                            }
                        });

                        GroupCalendar(LORVOTIXTourCalendarCollection, "LORVOTIXTour");
                        GroupCalendar(LORVOTIX125CalendarCollection, "LORVOTIXChallengersTour");

                        ActivityIndicator.ShowMessage = false;
                    }
                    isErrorOccured = false;
                }
                else
                    isErrorOccured = true;
            }
            catch (Exception ex)
            {
                isErrorOccured = true;
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Shows the message only if the given tab is still the selected one, so a status meant for
        /// one tab does not appear over another.
        /// </summary>
        void SetActivityStatus(string msg, MessageTypes type, string currentTab)
        {
            if (_currentTabKey == currentTab)
            {
                ActivityIndicator.Message = msg;
                ActivityIndicator.MessageType = type;
                ActivityIndicator.ShowMessage = true;
            }
        }

        /// <summary>
        /// Fills controlTemplate, TabMenu and ToggleView each time the template is applied. Much of
        /// the page reads them afterwards.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        /// <summary>
        /// Looks up the template parts by name and wires their events. The template's close button
        /// is reused as a settings button: its icon is replaced and a click toggles the Shell
        /// flyout.
        /// </summary>
        void LoadNavigationMenu()
        {
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate;
            TabMenu = controlTemplate.FindByName<PageTabBarViewTemplate>("TabbarControl");
            TabMenu.ItemTapped += OnTabMenuItemTapped;
            var settingBtn = controlTemplate.FindByName<Button>("CloseBtn");
            settingBtn.ImageSource = (FontImageSource)Application.Current.Resources["SettingsIconDark"];
            settingBtn.Clicked += OnFlyoutbtnClicked;
            ToggleView = controlTemplate.FindByName<QUATEZOToggleView>("QUATEZOToggleViewName");
            ToggleView.ItemTapped += OnQUATEZOToggleViewTapped;
        }

        private void OnFlyoutbtnClicked(object sender, EventArgs e)
        {
            Shell.Current.FlyoutIsPresented = !Shell.Current.FlyoutIsPresented;
        }

        void OnTabMenuItemTapped(object sender, PageTabEventArgs e)
        {
            // Stores the tapped tab's key and then rebinds, which also scrolls to the current
            // month.
            _currentTabKey = e.SmartTabItem.Key;
            OnTabChange();
        }

        /// <summary>
        /// Resets the search state, binds the grouping for _currentTabKey and logs a screen view.
        /// It then decides which message to show. Passing hasScroll false keeps the current scroll
        /// position, as after a favourites update. A key outside the cases leaves the previous
        /// source bound.
        /// </summary>
        void OnTabChange(bool hasScroll = true)
        {
            SearchBarControl.SearchText = SearchText = string.Empty;
            SearchBarControl.ClearSearch();
            PopularSearchlist.IsVisible = false;
            CalendarCollectionView.IsVisible = true;
            Noresult.IsVisible = false;
            ActivityIndicator.ShowMessage = false;
            switch (_currentTabKey)
            {
                case "SelriTra":
                    CalendarCollectionView.ItemsSource = TourCalendarsGrouped;
                    telemetryService.TrackEvent("screenView", "screenName", "Calendar/SelriTra");
                    break;
                case "QUATEZOChallengerTour":
                    CalendarCollectionView.ItemsSource = ChallengerCalendarsGrouped;
                    telemetryService.TrackEvent("screenView", "screenName", "Calendar/QUATEZOChallengerTour");
                    break;
                case "LORVOTIXTour":
                    CalendarCollectionView.ItemsSource = LORVOTIXTourCalendarsGrouped;
                    telemetryService.TrackEvent("screenView", "screenName", "Calendar/LORVOTIXTour");
                    break;
                case "LORVOTIXChallengersTour":
                    CalendarCollectionView.ItemsSource = LORVOTIX125CalendarsGrouped;
                    telemetryService.TrackEvent("screenView", "screenName", "Calendar/LORVOTIXChallengersTour");
                    break;
            }
            if (hasScroll)
                ScrollToCurrentMonth();
            // No message is decided while a load is busy. LoadData clears IsBusy in its finally
            // before OnAppearing or OnRefreshing calls this method.
            if (!ActivityIndicator.IsBusy)
            {
                // A null source means the tab's grouping was never built. Search is hidden, and
                // the page shows the error popup if a loader failed, otherwise a no-tournament
                // note.
                if (CalendarCollectionView.ItemsSource == null)
                {
                    SearchBarControl.IsVisible = false;
                    if (isErrorOccured)
                        OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, true);
                    else
                        SetActivityStatus(AppResources.NoTournamentMessage, MessageTypes.InformationMsg, _currentTabKey);
                }
                else
                {
                    ActivityIndicator.ShowMessage = false;
                    SearchBarControl.IsVisible = true;
                }
            }
        }

        async void OnPdfDownloadTapped(object sender, EventArgs e)
        {
            // CalenderUrl stays null until the main-tour calendar loads. String interpolation
            // turns null into an empty string, so in that case only the base site URL opens. The
            // exit event is logged after the launcher returns.
            await Launcher.OpenAsync(new Uri($"{App.CurrentSettings.SelriTraUrl}{CalenderUrl}"));
            telemetryService.TrackEvent("appExit", "web", $"{App.CurrentSettings.SelriTraUrl}{CalenderUrl}");
        }

        async void OnTournamentSelectedTapped(object sender, EventArgs e)
        {
            // Taps are ignored while any popup is open, so navigation cannot start underneath it.
            if (PopupNavigation.Instance.PopupStack.Any())
                return;
            var tournamentCalendarItem = ((EventCard)sender)?.BindingContext;
            var tournamentCalendar = tournamentCalendarItem as TournamentCalendar;
            if (tournamentCalendar != null)
            {
                // The card's binding context supplies the year, id and name, and the page's
                // current tour goes along with them.
                TournamentProfileNP tourNavigationParameter = new TournamentProfileNP
                {
                    EventYear = tournamentCalendar.EventYear,
                    EventId = tournamentCalendar.EventId,
                    EventDisplayName = tournamentCalendar.EventDisplayName,
                    AssociationType = AssociationType
                };
                await NavigateToAsync(new TournamentProfilePage(tourNavigationParameter));
            }
        }

        async void OnFavoriteSelectedTapped(object sender, EventArgs e)
        {
            var tournamentCalendarItem = ((ImageButton)sender)?.BindingContext;
            var tournamentCalendarItem1 = tournamentCalendarItem as TournamentCalendar;

            if (tournamentCalendarItem1 != null)
            {
                // When the update returns false, the favourites summary page opens instead.
                if (!_favouriteService.UpdateFavouriteTournament(tournamentCalendarItem1, AssociationType))
                    await NavigateToAsync(new FavouriteTournamnetsSummaryPage(tournamentCalendarItem1, AssociationType));

                // The channels are resubscribed and the popup shown only when the item ended up a
                // favourite and the service reports a change. The popup gets the count of this
                // tour's favourites, which is null if there is no list.
                if (tournamentCalendarItem1.IsFavorite && _favouriteService.IsFavouritesModified())
                {
                    await NotificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                    await OpenTournamentFavouritePopup(_favouriteService.GetFavoriteTournamentsList(AssociationType)?.Count);
                }
            }
        }

        /// <summary>
        /// Pull-to-refresh. If a load is already busy, the spinner is turned off and nothing else
        /// happens. Keeping IsRefreshing true during LoadData makes each loader skip its cache and
        /// fetch again, and it is reset only after the tab is rebound.
        /// </summary>
        async void OnRefreshing(object sender, EventArgs e)
        {
            if (ActivityIndicator.IsBusy)
            {
                RefreshView.IsRefreshing = false;
                return;
            }
            RefreshView.IsRefreshing = true;
            ActivityIndicator.ShowMessage = false;
            await LoadData();
            OnTabChange();
            RefreshView.IsRefreshing = false;
        }

        /// <summary>
        /// Drops the cached lists, the groupings and the tab menu source, and unhooks the tab
        /// handler. The next OnAppearing sees the null sources, reattaches the handler and reloads
        /// everything. _currentTabKey and AssociationType are kept.
        /// </summary>
        public override Task OnBackPress()
        {
            TourCalendarCollection = null;
            ChallengerCalendarCollection = null;
            CalendarCollectionView.ItemsSource = null;
            TourCalendarsGrouped = null;
            ChallengerCalendarsGrouped = null;
            LORVOTIXTourCalendarCollection = null;
            LORVOTIXTourCalendarsGrouped = null;
            LORVOTIX125CalendarCollection = null;
            LORVOTIX125CalendarsGrouped = null;
            TabMenu.ItemsSource = null;
            CalenderUrl = null;
            _currentMonthYear = null;
            TabMenu.ItemTapped -= OnTabMenuItemTapped;
            return base.OnBackPress();
        }


        /// <summary>
        /// Switches tours. Both tours' data was already loaded by LoadData, so this only rebinds
        /// and does not fetch. The new tour's first tab is selected and shown with scrolling, the
        /// popular list learns the new tour, and the tapped key is logged.
        /// </summary>
        private void OnQUATEZOToggleViewTapped(object sender, PageTabEventArgs e)
        {
            if (string.IsNullOrEmpty(_currentTabKey))
                return;
            // The tapped key is compared with the enum name "QUATEZO", ignoring case. Any other key
            // switches to LORVOTIX.
            if (string.Compare(e.SmartTabItem.Key, AssociationType.QUATEZO.ToString(), true) == 0)
            {
                TabMenu.ItemsSource = selriTraTabs;
                controlTemplate.CurrentAssociationType = AssociationType.QUATEZO;
                AssociationType = AssociationType.QUATEZO;
                _currentTabKey = "SelriTra";
                TabMenu.SelectedItemIndex = 0;
                OnTabChange(true);
            }
            else
            {
                controlTemplate.CurrentAssociationType = AssociationType.LORVOTIX;
                AssociationType = AssociationType.LORVOTIX;
                TabMenu.ItemsSource = lorvotixTourTabs;
                _currentTabKey = "LORVOTIXTour";
                TabMenu.SelectedItemIndex = 0;
                OnTabChange(true);
            }
            PopularSearchlist.SetAssociationType(AssociationType);
            telemetryService.TrackEvent("screenView", "toggle", $"{e.SmartTabItem.Key}/TournamentCalendar");
        }

        /// <summary>
        /// Opens the full search page with the current tab's raw list. Nothing happens when that
        /// list is null or empty. The search type follows the tour, so the QUATEZO challenger tab
        /// passes Tour.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            List<TournamentCalendar> currentTourTournaments;
            switch (_currentTabKey)
            {
                case "LORVOTIXTour":
                    currentTourTournaments = LORVOTIXTourCalendarCollection;
                    break;
                case "LORVOTIXChallengersTour":
                    currentTourTournaments = LORVOTIX125CalendarCollection;
                    break;
                case "QUATEZOChallengerTour":
                    currentTourTournaments = ChallengerCalendarCollection;
                    break;
                case "SelriTra":
                    currentTourTournaments = TourCalendarCollection;
                    break;
                default:
                    currentTourTournaments = new List<TournamentCalendar>();
                    break;
            }
            CalendarSearchNP navigationParameter = new CalendarSearchNP
            {
                Tournaments = currentTourTournaments,
                ShowHeader = false,
                TournamentType = AssociationType == AssociationType.LORVOTIX ? TournamentType.LORVOTIX : TournamentType.Tour
            };

            if (currentTourTournaments != null && currentTourTournaments.Any())
                await NavigateToAsync(new CalendarSearchPage(navigationParameter));
        }

        /// <summary>
        /// Live search with three outcomes for non-empty text: disallowed characters, fewer than
        /// three characters, or a filtered regrouping. SearchText records the raw term.
        /// </summary>
        void OnSearchCommand(string searchedText)
        {

            SearchText = searchedText;
            try
            {
                // Empty text, which also comes from the close tap, restores the tab's full list
                // through OnTabChange.
                if (string.IsNullOrEmpty(searchedText))
                {
                    OnTabChange();
                    PopularSearchlist.IsVisible = false;
                    CalendarCollectionView.IsVisible = true;
                    Noresult.IsVisible = false;
                    ActivityIndicator.ShowMessage = false;
                }
                else
                {
                    // searchText is a label that echoes the term in quotes, for example "open". It
                    // is separate from the SearchText property.
                    searchText.Text = $"\"{searchedText}\"";
                    Noresult.IsVisible = false;
                    ActivityIndicator.IsBusy = true;
                    ActivityIndicator.ShowMessage = false;
                    if (!string.IsNullOrEmpty(searchedText))
                    {
                        // The pattern matches any character other than a space, an ASCII letter, a
                        // period or a hyphen. For example, "st. moritz-x" passes, while "zürich"
                        // or "open 2" match because of the ü or the digit, so the popular list and
                        // the non-ASCII note appear.
                        bool containsSpecial = System.Text.RegularExpressions.Regex.IsMatch(searchedText, @"[^ a-zA-Z.-]+",
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase
                        );

                        if (containsSpecial)
                        {
                            searchedText = containsSpecial ? searchedText : searchedText.Remove(searchedText.Length - 1);
                            CalendarCollectionView.IsVisible = false;
                            LoadTopTourments();
                            PopularSearchlist.IsVisible = true;
                            ActivityIndicator.Message = AppResources.NonAsciiMsg;
                            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                            ActivityIndicator.ShowMessage = true;
                        }

                        else if (searchedText.Length >= 3)
                        {
                            // Reached only with at least three allowed characters. Each item's
                            // Filter text is tested case-insensitively for the term, so "ope"
                            // keeps items containing "Open". The matches are ordered and grouped
                            // by MonthYear as in GroupCalendar, but favourites and colours are not
                            // recomputed.
                            searchedText = System.Text.RegularExpressions.Regex.Replace(searchedText, @"[^ a-zA-Z.-]+", "");

                            IEnumerable<GroupedList<string, TournamentCalendar>> groupedList = null;
                            switch (_currentTabKey)
                            {
                                case "SelriTra":
                                    // If the tab's raw list is null, OrderBy throws and the catch
                                    // below shows the error popup.
                                    groupedList = (from tournamentCalendarItems in TourCalendarCollection.OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber).ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber).Where(tournamentCalendarItems => tournamentCalendarItems.Filter.ToLower().Contains(searchedText.ToLower()))
                                                   group tournamentCalendarItems by tournamentCalendarItems.MonthYear into tournamentCalenderGroup
                                                   select new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key, tournamentCalenderGroup));
                                    break;
                                case "QUATEZOChallengerTour":
                                    groupedList = (from tournamentCalendarItems in ChallengerCalendarCollection.OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber).ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber).Where(tournamentCalendarItems => tournamentCalendarItems.Filter.ToLower().Contains(searchedText.ToLower()))
                                                   group tournamentCalendarItems by tournamentCalendarItems.MonthYear into tournamentCalenderGroup
                                                   select new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key, tournamentCalenderGroup));
                                    break;
                                case "LORVOTIXTour":
                                    groupedList = (from tournamentCalendarItems in LORVOTIXTourCalendarCollection.OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber).ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber).Where(tournamentCalendarItems => tournamentCalendarItems.Filter.ToLower().Contains(searchedText.ToLower()))
                                                   group tournamentCalendarItems by tournamentCalendarItems.MonthYear into tournamentCalenderGroup
                                                   select new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key, tournamentCalenderGroup));

                                    break;
                                case "LORVOTIXChallengersTour":
                                    groupedList = (from tournamentCalendarItems in LORVOTIX125CalendarCollection.OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber).ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber).Where(tournamentCalendarItems => tournamentCalendarItems.Filter.ToLower().Contains(searchedText.ToLower()))
                                                   group tournamentCalendarItems by tournamentCalendarItems.MonthYear into tournamentCalenderGroup
                                                   select new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key, tournamentCalenderGroup));
                                    break;
                            }

                            // The query is deferred: Count() runs it once and the list constructor
                            // runs it again.
                            if (groupedList != null && groupedList.Count() > 0)
                            {
                                CalendarCollectionView.ItemsSource = new List<GroupedList<string, TournamentCalendar>>(groupedList);
                                CalendarCollectionView.IsVisible = true;
                                PopularSearchlist.IsVisible = false;
                            }
                            else
                            {
                                CalendarCollectionView.IsVisible = false;
                                // With no match, the popular list replaces the calendar and the
                                // no-result label is shown.
                                LoadTopTourments();
                                PopularSearchlist.IsVisible = true;
                                Noresult.IsVisible = true;
                            }
                            // The tab key and term are joined with no separator, for example
                            // "TournamentSearch/SelriTraopen".
                            telemetryService.TrackEvent("search", "search_term", $"TournamentSearch/{_currentTabKey}{searchedText}");
                        }
                        else
                        {
                            // One or two allowed characters are not filtered, and the calendar
                            // stays visible.
                            CalendarCollectionView.IsVisible = true;
                            PopularSearchlist.IsVisible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Clears the busy flag set above on every path, including after an exception.
                ActivityIndicator.IsBusy = false;
            }
        }

        /// <summary>
        /// Feeds the popular list from the current tab's raw list. An unknown key leaves the list
        /// unchanged.
        /// </summary>
        void LoadTopTourments()
        {
            switch (_currentTabKey)
            {

                case "SelriTra":
                    PopularSearchlist.SetPopularTournments(TourCalendarCollection);
                    break;
                case "QUATEZOChallengerTour":
                    PopularSearchlist.SetPopularTournments(ChallengerCalendarCollection);
                    break;
                case "LORVOTIXTour":
                    PopularSearchlist.SetPopularTournments(LORVOTIXTourCalendarCollection);
                    break;
                case "LORVOTIXChallengersTour":
                    PopularSearchlist.SetPopularTournments(LORVOTIX125CalendarCollection);
                    break;
            }
        }

        async void PopularSearchlist_OnSearchTournment(object sender, TournamentCalendar tournamentCalendarItem)
        {
            // The profile opened from the popular list uses the configured event year rather than
            // the item's year, and the page's association type.
            TournamentProfileNP tourNavigationParameter = new TournamentProfileNP
            {
                EventYear = App.CurrentSettings.CurrentEventYear,
                EventId = tournamentCalendarItem.EventId,
                EventDisplayName = tournamentCalendarItem.EventDisplayName,
                AssociationType = AssociationType
            };
            await NavigateToAsync(new TournamentProfilePage(tourNavigationParameter));
        }

        /// <summary>
        /// Orders the items by year number and then month number and groups them by MonthYear. It
        /// also sets each item's favourite flag and striped card colours, and stores the groups in
        /// the field chosen by eventLevel.
        /// </summary>
        void GroupCalendar(List<TournamentCalendar> calendarItems, string eventLevel = "tour")
        {
            // Stripe numbering starts at 1, so the first card is odd and gets the primary list
            // colour.
            int index = 1;
            // The event level picks whose favourites are applied. "tour" and "challenger" map to
            // QUATEZO, and any other level maps to LORVOTIX.
            var associationType = string.Compare(eventLevel, "tour", true) == 0 || string.Compare(eventLevel, "challenger", true) == 0 ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
            var favoriteTournaments = _favouriteService.GetFavoriteTournamentsList(associationType);
            // The query is deferred. It runs once to build the flat item list below and again when
            // it is copied into a grouping field, and each run creates new GroupedList objects.
            var groupedList = from tournamentCalendarItems in calendarItems.OrderBy(tournamentCalendarItems => tournamentCalendarItems.YearNumber).ThenBy(tournamentCalendarItems => tournamentCalendarItems.MonthNumber)
                              group tournamentCalendarItems by tournamentCalendarItems.MonthYear into tournamentCalenderGroup
                              select new GroupedList<string, TournamentCalendar>(tournamentCalenderGroup.Key, tournamentCalenderGroup);

            // Items are flattened in group order, so the stripes alternate across the whole list,
            // not within each month. For example, with two items in the first month and one in the
            // next, the cards get Primary, Secondary and Primary, so the second month also starts
            // on Primary.
            var itemlist = groupedList.SelectMany(group => group).ToList();
            if (favoriteTournaments != null && favoriteTournaments.Any())
            {
                itemlist.ForEach(item =>
                {
                    // Every flag is reset first, so a tournament that is no longer a favourite
                    // loses its mark. Favourites are matched by EventId.
                    item.IsFavorite = false;
                    item.IsFavorite = favoriteTournaments.Contains(item.EventId);
                    if (index % 2 == 0)
                    {
                        item.CardBackgroundColor = (Color)Application.Current.Resources["SecondaryListColor"];
                        item.SeparatorColor = (Color)Application.Current.Resources["PrimarySeparatorColor"];
                    }
                    else
                    {
                        item.CardBackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                        item.SeparatorColor = (Color)Application.Current.Resources["SecondarySeparatorColor"];
                    }
                    index++;
                });
            }
            else
            {
                // With no favourites for this tour, every item is shown as not favourite.
                itemlist.ForEach(item =>
                {
                    item.IsFavorite = false;
                    if (index % 2 == 0)
                    {
                        item.CardBackgroundColor = (Color)Application.Current.Resources["SecondaryListColor"];
                        item.SeparatorColor = (Color)Application.Current.Resources["PrimarySeparatorColor"];
                    }
                    else
                    {
                        item.CardBackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                        item.SeparatorColor = (Color)Application.Current.Resources["SecondarySeparatorColor"];
                    }
                    index++;
                });
            }

            // The level picks the destination field, ignoring case. A level that matches none of
            // them builds nothing.
            if (string.Compare(eventLevel, "tour", true) == 0)
            {
                TourCalendarsGrouped = new List<GroupedList<string, TournamentCalendar>>(groupedList);
            }
            else if (string.Compare(eventLevel, "challenger", true) == 0)
            {
                ChallengerCalendarsGrouped = new List<GroupedList<string, TournamentCalendar>>(groupedList);
            }
            else if (string.Compare(eventLevel, "LORVOTIXTour", true) == 0)
            {
                LORVOTIXTourCalendarsGrouped = new List<GroupedList<string, TournamentCalendar>>(groupedList);
            }
            else if (string.Compare(eventLevel, "LORVOTIXChallengersTour", true) == 0)
            {
                LORVOTIX125CalendarsGrouped = new List<GroupedList<string, TournamentCalendar>>(groupedList);
            }
        }

        void SearchBarControl_CloseSearchTap(object sender, EventArgs e)
        {
            // The close tap behaves exactly like submitting an empty search.
            OnSearchCommand(string.Empty);
        }

        void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // Swipes move between the two tabs of each tour: right goes back from the second tab
            // to the first, and left goes from the first to the second. Any other tab key does
            // nothing.
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    if (_currentTabKey == "QUATEZOChallengerTour" || _currentTabKey == "LORVOTIXChallengersTour")
                        TabMenu.SelectedItemIndex = 0;
                    break;
                case SwipeDirection.Left:
                    if (_currentTabKey == "SelriTra" || _currentTabKey == "LORVOTIXTour")
                        TabMenu.SelectedItemIndex = 1;
                    break;
            }

        }
    }
}
