/*
 * Builds a player profile screen with eight tab views: Overview, Bio, Activity, Win/Loss, Titles &
 * Finals, Stats, Rankings History and Rankings Breakdown. _currentMenuItem holds the number of the
 * tab on show, and picking an item in the header menu switches tabs. A tab view is created on its
 * first selection, placed in row 2 of mainGrid and wired to handlers. HideCurrentItem removes it
 * and drops the reference when another tab is chosen, but the fetched data stays cached in fields
 * until a refresh, a filter change, a player switch or back navigation clears it. All data comes
 * from IPlayerService, keyed by _playerId and _associationType. The default constructor runs
 * first, then the association constructor styles the header controls that OnApplyTemplate located,
 * and OnAppearing finally loads the Overview tab.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.ObjectModel;

using SelriTra.Features.Favourites;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using SelriTra.Pages;
using SelriTra.Headers;
using SelriTra.Controls;
using SelriTra.Templates;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Features.Player.Templates;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Media;
using SelriTra.Features.ChallengerTV;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.MyFeed;
using SelriTra.Features.Player.Service;
using SelriTra.Features.ZALTAVANImages;

using Rg.Plugins.Popup.Services;
using FFImageLoading.Forms;

using Xamarin.Essentials;
using Xamarin.CommunityToolkit.UI.Views;
using SelriTra.Abstractions;
using SelriTra.Features.StateLayout.Template;

namespace SelriTra.Features.Player
{
    using Shell = Xamarin.Forms.Shell;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerProfilePage : ContentBasePage
    {
        /// <summary>
        /// Resolved in the constructor and used to read and write each player's favourite flag and
        /// alert settings by player id.
        /// </summary>
        private IFavouriteService _favouriteService;
        /// <summary>
        /// Used after favourite or alert changes to subscribe to, or unsubscribe from, the
        /// notification channels that the favourite service reports.
        /// </summary>
        public INotificationService _notificationService;
        /// <summary>
        /// Source of every tab's data; each call passes _playerId and _associationType, so both
        /// must be set before any load method runs.
        /// </summary>
        private readonly IPlayerService _playerService;
        /// <summary>
        /// Only LoadHeroImage uses it, and only for LORVOTIX profiles.
        /// </summary>
        private readonly IImageServices _imageService;

        /// <summary>
        /// Rebuilt each time the alert icon is tapped; OnBackPress compares the top of the popup
        /// stack with this instance to decide whether to roll back the switches.
        /// </summary>
        public NotificationPopupControl NotificationPopup { get; private set; }
        /// <summary>
        /// Stays QUATEZO unless a parameterized constructor overrides it; it selects colours,
        /// sponsor logos, website base URLs, headshot URL formats and the association sent to every
        /// service call.
        /// </summary>
        AssociationType _associationType = AssociationType.QUATEZO;

        #region Private Properties
        // Tab filter data
        private TitlesAndFinalsData TitlesAndFinalsData { get; set; }
        /// <summary>
        /// Header tab strip for Activity (3) and Rankings Breakdown (8); OnMenuItemChange compares
        /// by reference, so the strip's items are only reassigned when switching from the Titles
        /// &amp; Finals list.
        /// </summary>
        private List<SmartTabItem> tournamentTypesTabs;
        /// <summary>
        /// Same generated tabs plus a Team entry at Slot 2, used only by Titles &amp; Finals;
        /// GetTournamentTypeIndex maps the Team title to index 2 to match it.
        /// </summary>
        private List<SmartTabItem> teamTournamentTypesTabs;
        /// <summary>
        /// Set true when titles/finals data arrives and false when all six year lists are empty;
        /// the cached path of LoadPlayerTitlesAndFinals reapplies it to the section's top filter.
        /// </summary>
        private bool titlesFinalsTabFilterShow = false;
        /// <summary>
        /// Separate caches per match type, so switching the Activity strip between Singles and
        /// Doubles only fetches each type once until a refresh or player switch.
        /// </summary>
        private PlayerProfileActivity SinglesActivityData { get; set; }
        private PlayerProfileActivity DoublesActivityData { get; set; }

        // Tab Filter Values
        private string titlesAndFinalsFilterValue;
        /// <summary>
        /// Title of the selected Activity strip tab. AddActivityEvents seeds it from RankingsType.
        /// LoadActivities compares it with Singles ignoring case, and any other value, including
        /// null, loads doubles.
        /// </summary>
        private string ActivityFilterTextValue;

        /// <summary>
        /// Derived from the Win/Loss section's filter text in SetEventAndWinLossFilterValues; the
        /// Titles value makes LoadWinLosses call the titles endpoint instead of the win/loss one.
        /// </summary>
        private WinLossType WinLossType { get; set; }
        /// <summary>
        /// Derived from the event filter text; when the text matches none of the known resource
        /// strings it keeps its previous value, which starts as the enum's default.
        /// </summary>
        private EventType EventLevel { get; set; }
        /// <summary>
        /// Match type chosen for Titles &amp; Finals (Singles, Doubles or Team text); GroupPlayer
        /// treats anything that is neither Singles nor Doubles as Team.
        /// </summary>
        private string TitlesAndFinalsMatchTypeFilterTextValue;
        /// <summary>
        /// Match type for Rankings Breakdown, seeded from RankingsType; GetMatchRankingsType only
        /// consults the race filter when this equals Singles.
        /// </summary>
        private string RankingsBreakdownMatchTypeFilterValue;

        /// <summary>
        /// Parsed from the Stats year filter whenever that filter is not Career, then passed to the
        /// yearly stats call.
        /// </summary>
        private short _playerStatsYear;
        /// <summary>
        /// Zero until a year is picked in the Rankings History filter; it is sent with
        /// _rankingsHistoryFilter on every history fetch.
        /// </summary>
        private short _rankingsHistoryYear;
        /// <summary>
        /// Number of the tab on show: 0 means nothing loaded yet, 1 to 8 are the tab cases.
        /// OnAppearing only starts loading while it is 0, so returning to the page does not reset
        /// the tab.
        /// </summary>
        private int _currentMenuItem;
        /// <summary>
        /// Key for every service call; OnPlayerSelected replaces it in place and OnBackPress clears
        /// it.
        /// </summary>
        private string _playerId;
        /// <summary>
        /// When true, the Overview case redirects to tab 8 after loading the overview; case 8
        /// resets it so a later Overview visit shows normally.
        /// </summary>
        public bool JumpToBreakdown;
        #endregion

        /// <summary>
        /// Set to the Doubles text for doubles specialists and to the Singles text otherwise; it
        /// seeds the Activity and Breakdown filters and decides IsDoubles for match detail
        /// navigation.
        /// </summary>
        public string RankingsType;

        #region Tab Content Properties
        /// <summary>
        /// Built when the alert popup opens and stored as PlayerDetails when changed alert settings
        /// are saved.
        /// </summary>
        private PlayerInfo _selectedPlayerInfo;
        /// <summary>
        /// Cached overview; when null, LoadPlayerOverview fetches it again. Most tab handlers read
        /// names and ids from it, so they depend on the overview having loaded.
        /// </summary>
        public PlayerData OverviewData;
        public PlayerContent OverviewContent;
        /// <summary>
        /// Three alert switches. The save handler and the popup snapshot read them by position as 0
        /// = news and highlights, 1 = match start and 2 = results, while GetFavPlayerSettings
        /// matches them by SwitchType.
        /// </summary>
        private ObservableRangeCollection<QUATEZOSwitch> _notificationsList;
        public PlayerProfileRankingsBreakdownData PlayerProfileRankingsBreakdownData;
        /// <summary>
        /// LatestYear until a specific year is picked; then Year, unless the picked year equals the
        /// data's LastRankYear.
        /// </summary>
        private YearFilterType _rankingsHistoryFilter;
        public PlayerProfileRankingsHistory PlayerProfileRankingsHistoryData;
        public PlayerProfileActivity ActivityData;
        public PlayerProfileBioData PlayerProfileBioDataResult;
        private IAppLinkEntry appLink;
        /// <summary>
        /// Snapshot of the three switch states taken when the alert popup opens; the close handler
        /// writes them back so unsaved toggles are discarded.
        /// </summary>
        bool SwitchState1;
        bool SwitchState2;
        bool SwitchState3;
        CachedImage SponsorLogo;
        /// <summary>
        /// Header control from the page's control template; the favourite, alert, tab strip and
        /// hero image setters all write through it, so it must be found before any of them run.
        /// </summary>
        PlayerProfilePageHeaderTemplate playerHeaderTemplate;
        /// <summary>
        /// Bound to stateLayoutManager so the load methods can show a named skeleton by setting
        /// LayoutState.Custom and a CustomState string, then clear it in their finally blocks.
        /// </summary>
        public StackLayout StateStackLayout { get; private set; }
        Grid controlGrid;
        BoxView overlay;
        Button BackIcon;
        /// <summary>
        /// Taken from the overview response and forced true for listed LORVOTIX players; it is
        /// passed to the Bio, Win/Loss, Stats and Rankings History sections.
        /// </summary>
        bool ShowTopCourtIcon = false;
        /// <summary>
        /// Header menu whose selection raises FilterControlSelectedTapped, which drives every tab
        /// switch; it also shows the player's name, flag, headshot and nationality.
        /// </summary>
        FilterTextHeaderControl NavFilterControl;
        /// <summary>
        /// Tab views stay null until first selected and are set back to null by their Remove*Events
        /// method on hiding, so each revisit builds a new view that is filled from cached data.
        /// </summary>
        PlayerProfileOverviewTemplate OverviewTabSection;
        PlayerProfileBioTemplate BioTabSection;
        PlayerProfileActivityTemplate ActivityTabSection;
        PlayerProfileWinLossTemplate WinLossTabSection;
        PlayerProfileTitlesFinalsTemplate TitlesFinalsTabSection;
        PlayerProfilePlayerStatsTemplate PlayerStatsTabSection;
        PlayerProfileRankingsHistoryTemplate RankingsHistoryTabSection;
        PlayerProfileRankingsBreakdownTemplate RankingsBreakdownTabSection;
        #endregion

        #region Properties and Data Binding
        /// <summary>
        /// The setter swaps the heart icon on the header, so playerHeaderTemplate must already be
        /// set.
        /// </summary>
        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                _isFavorite = value;
                // The resource lookup returns object, so the cast below throws if either key holds
                // something other than a FontImageSource.
                var tempImage = _isFavorite ? Application.Current.Resources["HeartSelectIconWhite"] : Application.Current.Resources["HeartIconWhite"];
                playerHeaderTemplate.FavoriteImage = (FontImageSource)tempImage;
            }
        }
        /// <summary>
        /// Write-only pass-through to the header's alert icon visibility, used only by the
        /// NotificationsOn setter.
        /// </summary>
        private bool HasNotificationIconVisible
        {
            set
            {
                playerHeaderTemplate.IsNotificationVisible = value;
            }
        }

        bool _isFavorite = false;
        /// <summary>
        /// The setter reads IsFavorite, so callers set IsFavorite first; the alarm icon is shown
        /// and updated only for favourites and hidden otherwise.
        /// </summary>
        public bool NotificationsOn
        {
            get => _notificationsOn;
            set
            {
                _notificationsOn = value;

                // Making Notification Icon visible only if IsFavorite is true
                if (IsFavorite)
                {
                    HasNotificationIconVisible = true; // Making Notification Icon visible
                    playerHeaderTemplate.NotificationImage = _notificationsOn ? (FontImageSource)Application.Current.Resources["AlarmIconSelectWhite"] : (FontImageSource)Application.Current.Resources["AlarmIconWhite"];
                }
                else
                {
                    HasNotificationIconVisible = false; // Not Making Notification Icon visible
                }


            }
        }
        bool _notificationsOn = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Runs before either parameterized constructor: it builds the XAML, resolves the four
        /// services through ServiceLocator, sets up the Shell back button and prepares the tab
        /// lists and alert switches.
        /// </summary>
        public PlayerProfilePage()
        {
            InitializeComponent();
            _playerService = ServiceLocator.Instance.Resolve<IPlayerService>();
            _imageService = ServiceLocator.Instance.Resolve<IImageServices>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();

            // Close icon from application resources replaces the default back arrow.
            FontImageSource XCloseIcon = (FontImageSource)Application.Current.Resources["XClose"];


            // Shell back goes through OnBackPress so popups are closed first and cached data is
            // cleared; it starts disabled and is enabled in the finally block of
            // LoadPlayerOverview.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior()
            {
                IconOverride = XCloseIcon,
                Command = new Command(async () =>
                {
                    await OnBackPress();
                }),
                IsEnabled = false
            });

          
            // The team list gets a Team entry at Slot 2, the position that GetTournamentTypeIndex
            // returns for the Team text.
            tournamentTypesTabs = QUATEZOMenuGenerator.RaceTypesTabs();
            teamTournamentTypesTabs = QUATEZOMenuGenerator.RaceTypesTabs();
            teamTournamentTypesTabs.Add(new SmartTabItem { Slot = 2, Title = AppResources.TeamText });

            // Starts Rankings History in LatestYear mode, so the first history fetch asks for the
            // newest year the player was ranked.
            InitPlayerProfileRankingsHistory();

            // The alert switch list exists for the page's lifetime; GetFavPlayerSettings later
            // fills it from stored settings.
            _notificationsList = QUATEZOMenuGenerator.PlayerNotificationsSwitchLinks();
        }

        /// <summary>
        /// Opens on Overview. NavFilterControl and playerHeaderTemplate are assigned in
        /// LoadNavigationMenu via OnApplyTemplate, so they must be set by the time this() returns.
        /// </summary>
        public PlayerProfilePage(string playerId, AssociationType associationType = AssociationType.QUATEZO) : this()
        {
            _playerId = playerId;
        
            _associationType = associationType;
            // Only the menu title is set here; the Overview content itself is loaded when
            // OnAppearing sets _currentMenuItem to 1.
            NavFilterControl.FilterValue = AppResources.Overview;
            PlayerProfileInit(); // Calling to init attributes
            
        }
        
        /// <summary>
        /// Loading still starts at the Overview case, because the header needs overview data; with
        /// JumpToBreakdown set, that case then switches to tab 8.
        /// </summary>
        public PlayerProfilePage(string playerId, bool jumpToBreakdown , AssociationType associationType = AssociationType.QUATEZO) : this()
        {
            _playerId = playerId;
            JumpToBreakdown = jumpToBreakdown;
            _associationType = associationType;
            NavFilterControl.FilterValue = AppResources.PlayerRankingsBreakdown;
            PlayerProfileInit(); // Calling to init attributes
        }

        /// <summary>
        /// Applies association styling: QUATEZO gets its own colours and tour sponsor, and any
        /// other association takes the LORVOTIX branch.
        /// </summary>
        void PlayerProfileInit()
        {
            // The ad view is told which association it is showing for before it is made visible in
            // OnAppearing.
            QUATEZOAdMobViewName.AssociationType = _associationType;
            if (_associationType == AssociationType.QUATEZO)
            {
                // The chained assignment gives the menu grid and the header the same primary
                // colour.
                NavFilterControl.GridBackgroundColor = playerHeaderTemplate.BackgroundColor = (Color)Application.Current.Resources["QUATEZOPrimaryColor"];
                NavFilterControl.SeparatorColor = Color.FromHex("#122f42");
                // Sponsor image comes from the shared app settings content for the QUATEZO tour.
                SponsorLogo.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
            }

            else
            {
                NavFilterControl.GridBackgroundColor = playerHeaderTemplate.BackgroundColor = (Color)Application.Current.Resources["LORVOTIXPrimaryColor"];
                NavFilterControl.SeparatorColor = Color.FromHex("#7f1fff");
                SponsorLogo.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
            }
            
        }
        #endregion



        #region Method Overrides

        /// <summary>
        /// After the control template is applied, its named children are looked up so the
        /// constructors and load methods can use them.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();        
        }

        /// <summary>
        /// Looks up header controls by the names used in the control template; renaming one there
        /// leaves its field null here.
        /// </summary>
        void LoadNavigationMenu()
        {

            controlGrid = GetTemplateChild("controlTemplateGrid") as Grid;
            playerHeaderTemplate = controlGrid.FindByName<PlayerProfilePageHeaderTemplate>("PlayerProfilePageHeaderTemplateName");
            StateStackLayout = controlGrid.FindByName<StackLayout>("SkeletonViewName");
            // Binding the skeleton layout to stateLayoutManager lets the load methods switch
            // skeleton views by setting its state.
            StateStackLayout.BindingContext = stateLayoutManager;

            BackIcon = playerHeaderTemplate.FindByName<Button>("CloseBtn");
            // The close button stays disabled until the first overview load finishes, matching the
            // disabled Shell back button.
            BackIcon.IsEnabled = false;
            BackIcon.Clicked += OnBackIconClicked;
            NavFilterControl = playerHeaderTemplate.FindByName<FilterTextHeaderControl>("NavFilterControl");

            overlay = playerHeaderTemplate.FindByName<BoxView>("Overlay");

            // Colored theme for the menu popup.
            NavFilterControl.filterPopupTheme = FilterPopupTheme.Colored;
            SponsorLogo = playerHeaderTemplate.FindByName<CachedImage>("SponsorLogoName");
            // Every tab switch starts from this handler.
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;
        }

        /// <summary>
        /// The header close button goes through the same OnBackPress as the Shell back button.
        /// </summary>
        void OnBackIconClicked(object sender, EventArgs e)
        {
            OnBackPress();
        }

        string SponsorImage;

        #endregion

        #region EventHandlers

        /// <summary>
        /// Calls when navigation item has been changed
        /// Typically refers to tapped or swipe events
        /// </summary>
        /// <param name="isRefreshing"></param>
        /// <returns></returns>
        public async Task OnMenuItemChange(bool isRefreshing = false)
        {
            // Each case follows the same pattern: set the header's tab strip, create the section
            // on first use, await its load and then show it. Exceptions are logged rather than
            // rethrown, and the async void handlers that await this rely on that.
            try
            {
                // Clears any message left by the previous tab before the new one loads.
                ActivityIndicator.ShowMessage = false;
                // Hide the header filter by default
                playerHeaderTemplate.HasPlayerHighlightsInfo = false;

                // Zero and any number outside 1 to 8 fall to default and load nothing.
                switch (_currentMenuItem)
                {
                    default:
                        break;
                  
                    case 1: // Overview
                        playerHeaderTemplate.HasTournamentTypeMenu = false;

                        if (OverviewTabSection == null)
                        {
                            // The overview template receives "LORVOTIX" or "tour" depending on the
                            // association.
                            OverviewTabSection = new PlayerProfileOverviewTemplate { Org = _associationType == AssociationType.LORVOTIX ?"LORVOTIX":"tour" };
                            mainGrid.Children.Add(OverviewTabSection);
                            Grid.SetRow(OverviewTabSection, 2);
                            // Kept hidden until its data has been applied, then shown below; the
                            // other cases do the same.
                            OverviewTabSection.IsVisible = false;
                            // Add Event
                            AddOverViewEvents();
                        }

                        // Also sets the header, favourite state and alert switches; on a refresh
                        // it refetches even when data is cached.
                        await LoadPlayerOverview(isRefreshing);
                        // The highlights info is turned back on only for Overview; every call
                        // starts by hiding it.
                        playerHeaderTemplate.HasPlayerHighlightsInfo = true;
                        // When JumpToBreakdown is set, the overview section stays hidden and the
                        // method calls itself with tab 8, which clears the flag.
                        if (OverviewTabSection != null && !JumpToBreakdown)
                        {
                            OverviewTabSection.IsVisible = true;
                        }
                        else
                        {
                            _currentMenuItem = 8;
                            await OnMenuItemChange();
                        }
                        // Screen name is built as association/PlayerProfile/first last/id/tab, for
                        // example QUATEZO/PlayerProfile/Abc Def/id/Overview; names are empty when
                        // OverviewData is null.
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/Overview");
                        break;

                    case 2: // Bio
                        playerHeaderTemplate.HasTournamentTypeMenu = false;
                        // The overlay is shown for Bio, Win/Loss, Stats and Rankings History;
                        // HideCurrentItem hides it again on every switch.
                        overlay.IsVisible = true;
                        if (BioTabSection == null)
                        {
                            BioTabSection = new PlayerProfileBioTemplate();
                            Grid.SetRow(BioTabSection, 2);
                            mainGrid.Children.Add(BioTabSection);
                            BioTabSection.IsVisible = false;

                            AddBioEvents();
                        }


                        // Uses the cached bio unless it is null or a refresh was requested.
                        await LoadPlayerProfileBio(isRefreshing);
                        if (BioTabSection != null)
                            BioTabSection.IsVisible = true;
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/Bio");
                        break;

                    case 3: // Activity

                        // The same list instance is reused, so this only swaps items when coming
                        // from the team list of Titles & Finals.
                        if (playerHeaderTemplate.TournamentTypeItems != tournamentTypesTabs)
                        {
                            playerHeaderTemplate.TournamentTypeItems = tournamentTypesTabs;
                        }

                        // Computed before the section is created, from the filter text stored at
                        // this moment; GetTournamentTypeIndex gives 0 for null or unknown text.
                        playerHeaderTemplate.TournamentTypeSelectedIndex = GetTournamentTypeIndex(ActivityFilterTextValue);
                        playerHeaderTemplate.HasTournamentTypeMenu = true;

                        if (ActivityTabSection == null)
                        {
                            ActivityTabSection = new PlayerProfileActivityTemplate();
                            Grid.SetRow(ActivityTabSection, 2);
                            mainGrid.Children.Add(ActivityTabSection);
                            ActivityTabSection.IsVisible = false;

                            AddActivityEvents();
                        }

                        // Picks the singles or doubles cache from ActivityFilterTextValue and
                        // fetches only when that cache is empty or a refresh was requested.
                        await LoadActivities(isRefreshing);
                        if (ActivityTabSection != null)
                        {
                            ActivityTabSection.IsVisible = true;
                        }
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/Activity");
                        break;

                    case 4: // Win/Loss Stats
                        playerHeaderTemplate.HasTournamentTypeMenu = false;
                        overlay.IsVisible = true;
                        if (WinLossTabSection == null)
                        {
                            // Visibility is set false before AddWinLossEvents, so InitWinLoss only
                            // derives filter values there and the single load comes from
                            // LoadWinLosses below.
                            WinLossTabSection = new PlayerProfileWinLossTemplate();
                            Grid.SetRow(WinLossTabSection, 2);
                            mainGrid.Children.Add(WinLossTabSection);
                            WinLossTabSection.IsVisible = false;

                            AddWinLossEvents();
                        }


                        // Always fetches; win/loss data is not cached.
                        await LoadWinLosses(isRefreshing);
                        if (WinLossTabSection != null)
                            WinLossTabSection.IsVisible = true;

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/WinLoss");


                        break;

                    case 5: // Titles & Finals
                        // Titles & Finals uses the list with the extra Team tab;
                        // LoadPlayerTitlesAndFinals sets the selected index.
                        if (playerHeaderTemplate.TournamentTypeItems != teamTournamentTypesTabs)
                        {
                            playerHeaderTemplate.TournamentTypeItems = teamTournamentTypesTabs;
                        }

                        playerHeaderTemplate.HasTournamentTypeMenu = true;

                        if (TitlesFinalsTabSection == null)
                        {
                            TitlesFinalsTabSection = new PlayerProfileTitlesFinalsTemplate();
                            Grid.SetRow(TitlesFinalsTabSection, 2);
                            mainGrid.Children.Add(TitlesFinalsTabSection);
                            TitlesFinalsTabSection.IsVisible = false;

                            AddTitlesAndFinalsEvents();
                        }

                        await LoadPlayerTitlesAndFinals(isRefreshing);
                        if (TitlesFinalsTabSection != null)
                        {
                            TitlesFinalsTabSection.IsVisible = true;
                        }

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/TitlesandFinals");
                        break;

                    case 6: // Stats
                        playerHeaderTemplate.HasTournamentTypeMenu = false;
                        overlay.IsVisible = true;
                        if (PlayerStatsTabSection == null)
                        {
                            PlayerStatsTabSection = new PlayerProfilePlayerStatsTemplate();
                            // The filter is initialised with the association before the first
                            // stats load reads its values.
                            PlayerStatsTabSection.InitFilter(_associationType);
                            Grid.SetRow(PlayerStatsTabSection, 2);
                            mainGrid.Children.Add(PlayerStatsTabSection);
                            PlayerStatsTabSection.IsVisible = false;

                            AddStatsEvents();
                        }

                        await LoadPlayerStats(isRefreshing);
                        if (PlayerStatsTabSection != null)
                        {
                            PlayerStatsTabSection.IsVisible = true;
                        }

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/Stats");
                        break;

                    case 7: // Rankings History
                        playerHeaderTemplate.HasTournamentTypeMenu = false;
                        overlay.IsVisible = true;
                        if (RankingsHistoryTabSection == null)
                        {
                            RankingsHistoryTabSection = new PlayerProfileRankingsHistoryTemplate();
                            Grid.SetRow(RankingsHistoryTabSection, 2);
                            mainGrid.Children.Add(RankingsHistoryTabSection);
                            RankingsHistoryTabSection.IsVisible = false;
                            AddRankingsHistoryEvents();
                        }

                        // Uses the cached history unless it is null or a refresh was requested.
                        await LoadPlayerRankingsHistory(isRefreshing);
                        if (RankingsHistoryTabSection != null)
                        {
                            RankingsHistoryTabSection.IsVisible = true;
                        }

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/RankingsHistory");
                        break;

                    case 8: // Rankings Breakdown

                        // Cleared first so a later Overview visit is not redirected again.
                        JumpToBreakdown = false;

                        if (playerHeaderTemplate.TournamentTypeItems != tournamentTypesTabs)
                        {
                            playerHeaderTemplate.TournamentTypeItems = tournamentTypesTabs;
                        }

                        playerHeaderTemplate.HasTournamentTypeMenu = true;

                        if (RankingsBreakdownTabSection == null)
                        {
                            RankingsBreakdownTabSection = new PlayerProfileRankingsBreakdownTemplate();
                            Grid.SetRow(RankingsBreakdownTabSection, 2);
                            mainGrid.Children.Add(RankingsBreakdownTabSection);
                            RankingsBreakdownTabSection.IsVisible = false;
                            AddRankingBreakdownEvents();
                        }

                        // The selected strip index is set inside this load from
                        // RankingsBreakdownMatchTypeFilterValue.
                        await LoadPlayerRankingsBreakdown(isRefreshing);
                        if (RankingsBreakdownTabSection != null)
                        {
                            RankingsBreakdownTabSection.IsVisible = true;
                        }
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/PlayerProfile/{OverviewData?.FirstName} {OverviewData?.LastName}/{_playerId}/RankingsBreakdown");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged only; the section that was being loaded may stay hidden.
                telemetryService.TrackException(ex);
            }
        }
        
        /// <summary>
        /// Switches on the tab still in _currentMenuItem, so callers must run it before changing
        /// that field. Each Remove*Events call also nulls the section field, and the Overview
        /// section is disposed as well.
        /// </summary>
        void HideCurrentItem()
        {
            try
            {
                // Hidden for every tab, including those that never showed it.
                overlay.IsVisible = false;
                switch (_currentMenuItem)
                {
                    case 1: // Overview
                        // The Contains check keeps a second call for the same tab from unwiring or
                        // disposing twice.
                        if (OverviewTabSection != null && mainGrid.Children.Contains(OverviewTabSection))
                        {
                            mainGrid.Children.Remove(OverviewTabSection);
                            RemoveOverViewEvents();
                        }
                        break;

                    case 2: // Bio
                        if (BioTabSection != null && mainGrid.Children.Contains(BioTabSection))
                        {
                            mainGrid.Children.Remove(BioTabSection);
                            RemoveBioEvents();
                        }
                        break;

                    case 3: // Activity
                        if (ActivityTabSection != null && mainGrid.Children.Contains(ActivityTabSection))
                        {
                            mainGrid.Children.Remove(ActivityTabSection);
                            RemoveActivityEvents();
                        }
                        break;

                    case 4: // Win/Loss Stats
                        if (WinLossTabSection != null && mainGrid.Children.Contains(WinLossTabSection))
                        {
                            mainGrid.Children.Remove(WinLossTabSection);
                            RemoveWinLoassEvents();
                        }
                        break;

                    case 5: // Titles & Finals Career and Year
                        if (TitlesFinalsTabSection != null && mainGrid.Children.Contains(TitlesFinalsTabSection))
                        {
                            mainGrid.Children.Remove(TitlesFinalsTabSection);
                            RemoveTitlesAndFinalsEvents();
                        }
                        break;

                    case 6: // Stats
                        if (PlayerStatsTabSection != null && mainGrid.Children.Contains(PlayerStatsTabSection))
                        {
                            mainGrid.Children.Remove(PlayerStatsTabSection);
                            RemoveStatsEvents();
                        }
                        break;

                    case 7: // Rankings History
                        if (RankingsHistoryTabSection != null && mainGrid.Children.Contains(RankingsHistoryTabSection))
                        {
                            mainGrid.Children.Remove(RankingsHistoryTabSection);
                            RemoveRankingsHistoryEvents();
                        }
                        break;

                    case 8: // Rankings Breakdown
                        if (RankingsBreakdownTabSection != null && mainGrid.Children.Contains(RankingsBreakdownTabSection))
                        {
                            mainGrid.Children.Remove(RankingsBreakdownTabSection);
                            RemoveRankingBreakdownEvents();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Back first closes any open popup and keeps the page; only with no popups does it tear
        /// the page down.
        /// </summary>
        public override Task OnBackPress()
        {
            // Checking if popup is opened or not
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                // While a popup is open, back acts as cancel: it closes the popup instead of leaving
                // the page, and rolls back the alert switches when that popup is the alert popup.
                if (PopupNavigation.Instance.PopupStack.Last() == NotificationPopup)
                {
                    // The handler ignores its arguments, so nulls are passed; it unwires the popup
                    // events and restores the switch snapshot.
                    NotificationPopup_NotificationPopupCloseTapped(null, null);
                }
                // Returns the pop task, so base.OnBackPress is not reached while a popup was open.
                return PopupNavigation.Instance.PopAsync();
            }

            // Removes the visible tab and unwires its handlers before the data fields are cleared.
            HideCurrentItem(); // Hiding Last Item visible

            // Nullify Data
            OverviewData = null;
            OverviewContent = null;
            _selectedPlayerInfo = null;
            RankingsType = null;
            _notificationsList = null;
            _playerId = null;
            PlayerProfileBioDataResult = null;
            ActivityData = null;
            SinglesActivityData = null;
            DoublesActivityData = null;
            TitlesAndFinalsData = null;
            PlayerProfileRankingsHistoryData = null;
            PlayerProfileRankingsBreakdownData = null;

            // Base handling performs the actual navigation back.
            return base.OnBackPress();
        }

        /// <summary>
        /// Returns the hero image URL, or null after logging any exception; LoadPlayerOverview
        /// treats null like a placeholder.
        /// </summary>
        async Task<string> LoadHeroImage()
        {
            try
            {
                var result= await _imageService.LoadHeroImages(_playerId);
                return result;
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }

            return null;
           
        }

        /// <summary>
        /// Fetches the overview only when uncached or refreshing. On every call it reapplies
        /// favourite and alert state, the header, the overview section, the menu and the hero
        /// image. An empty response shows the empty message and returns early, and the finally
        /// block still enables the back buttons.
        /// </summary>
        async Task LoadPlayerOverview(bool isRefreshing = false)
        {
            try
            {
                if (OverviewData == null || isRefreshing)
                {

                    var overviewResult = await _playerService.GetPlayerProfileOverviewAsync(_playerId ,_associationType);

                    // A response without Data is treated as empty even when Content is present.
                    if (overviewResult?.Data != null)
                    {
                        OverviewData = overviewResult.Data;
                        OverviewContent = overviewResult.Content;
                        // A fresh fetch resets the flag; the LORVOTIX list check below may set it
                        // true again.
                        ShowTopCourtIcon = overviewResult.Data.ShowTopCourtIcon;
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        return;
                    }
                }

                // IsFavorite must be set before NotificationsOn, because the NotificationsOn
                // setter hides the alarm icon for non-favourites.
                IsFavorite = _favouriteService.IsFavoritePlayer(_playerId);
                NotificationsOn = _favouriteService.IsPlayerNotificationOn(_playerId);
                // Copies the stored alert settings into the three switches, or leaves them as they
                // are when the player is not a favourite.
                GetFavPlayerSettings();

                // Example: with DblSpecialist true, RankingsType becomes the Doubles text and the
                // first Activity and Breakdown loads use doubles.
                RankingsType = OverviewData.DblSpecialist ? AppResources.Doubles : AppResources.Singles;
                
                // For LORVOTIX players in the configured list, the Top Court link and logo are
                // applied on every overview load, including cached reloads.
                if (_associationType == AssociationType.LORVOTIX && AppSettings.LorvotixTopCourtPlayers.Contains(_playerId))
                {
                    OverviewData.TopCourtLink = "https://www.topcourt.com";
                    OverviewContent.PlayerProfileDetails.TopCourtUri = "/-/media/apps/quatezo-tour/player/tc-logo-quatezo.jpg";
                    ShowTopCourtIcon = true;
                }

                // Header shows the player data, the ranking type and association-specific details.
                playerHeaderTemplate.SetData(OverviewData, OverviewContent, RankingsType, _associationType);
                playerHeaderTemplate.IsVisible = true;
                // The null-conditional skips this when no Overview section exists.
                OverviewTabSection?.SetOverViewData(OverviewData, OverviewContent, _associationType);

                NavFilterControl.FlagImageSource = OverviewData.PlayerCountryFlagResourceId;
                NavFilterControl.FilterHeaderTitle = (OverviewData.FirstName + " " + OverviewData.LastName).ToUpper();
                // The headshot URL fills the player id into the association's format string from
                // the current settings.
                NavFilterControl.PlayerHeadshot = _associationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, OverviewData?.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, OverviewData?.PlayerId);
                
                NavFilterControl.SubTitlehHeaderName = OverviewData.Nationality;
                NavFilterControl.ShowHeaderSubTitleStack = true;

                // The menu items and the list height are set only on the first load; later loads
                // keep them.
                if (NavFilterControl.ItemsSource == null)
                {
                    NavFilterControl.ItemsSource = QUATEZOMenuGenerator.PlayerProfileNavItems(_associationType);
                    var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;

                    // MainDisplayInfo.Height is in pixels, so dividing by Density gives
                    // device-independent units. For example, 2400 px at density 3 gives 800; the
                    // QUATEZO list is then 800 - 800/2.5 = 480, and the other association's list
                    // is 800 - 800/2 = 400.
                    var height = mainDisplayInfo.Height / mainDisplayInfo.Density;

                    if(_associationType == AssociationType.QUATEZO)
                    {
                        NavFilterControl.ListHeight = height - (height / 2.5); 
                    }
                    else
                    {
                        NavFilterControl.ListHeight = height - (height / 2);
                    }                   
                }

                if (_associationType == AssociationType.LORVOTIX)
                {
                    // Only LORVOTIX profiles ask the image service for a hero image.
                    string gladiatorUrl = await LoadHeroImage();

                    // A URL containing placeholder.png counts as no image, so the gladiator flag
                    // stays unset and the header falls back to its default hero image.
                    if (gladiatorUrl != null && !gladiatorUrl.Contains("placeholder.png"))
                    {
                        // These flags are also read by GetAppLink to choose the app link
                        // thumbnail.
                        OverviewContent.PlayerProfileDetails.IsPlayerHeadshotGladiator = true;
                        OverviewContent.PlayerProfileDetails.PlayerGladiatorUrl = gladiatorUrl;

                        playerHeaderTemplate.SetHeroImage(OverviewContent.PlayerProfileDetails, _associationType);
                    }
                    else
                    {
                       
                        playerHeaderTemplate.SetHeroImage(OverviewContent.PlayerProfileDetails, _associationType);
                    }
                }
                else
                {
                    playerHeaderTemplate.SetHeroImage(OverviewContent.PlayerProfileDetails, _associationType);
                }


                // Reached only on success, so the empty message from an earlier failure is
                // cleared.
                ActivityIndicator.ShowMessage = false;
            }
            catch (Exception ex)
            {
                // Any exception, including from header setters, shows the generic error popup and
                // is logged.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Runs on success, empty result and exception alike, so the user can always leave
                // the page once the first load ends.
                Shell.GetBackButtonBehavior(this).IsEnabled = true;
                BackIcon.IsEnabled = true;            
            }
        }

        /// <summary>
        /// List View Refresh Event Handler Method
        /// </summary>
        async void ListView_Refreshing(object sender, EventArgs e)
        {
            // Pull-to-refresh on the Titles & Finals and Breakdown list views reloads the current
            // tab with isRefreshing true, skipping caches and the skeleton.
            ActivityIndicator.ShowMessage = false;
            CloseErrorPopup();

            // The sender must be a ListView; the spinner is turned off only after the reload
            // finishes.
            var refreshView = sender as ListView;
            refreshView.IsRefreshing = true;
            await OnMenuItemChange(true);
            refreshView.IsRefreshing = false;

        }

        /// <summary>
        /// Refresh View Refresh Event Handler method
        /// </summary>
        async void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // Pull-to-refresh for sections built on a RefreshView (Overview, Bio, Activity,
            // Win/Loss, Stats, Rankings History); it reloads the current tab and bypasses the
            // cached data.
            ActivityIndicator.ShowMessage = false;
            CloseErrorPopup();

            var refreshView = sender as RefreshView;
                refreshView.IsRefreshing = true;
                await OnMenuItemChange(true);
                refreshView.IsRefreshing = false;
            

        }

        #endregion

        #region Notification and Favourite Methods

        /// <summary>
        /// The menu title updates on every selection, but picking the tab already shown does not
        /// reload it.
        /// </summary>
        private async void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            // Page background set transparent on each menu selection.
            BackgroundColor = Color.Transparent;
            var filterTextControl = (sender as FilterTextHeaderControl);
            NavFilterControl.FilterValue = filterTextControl.SelectedItem.Title;
            if(_currentMenuItem != filterTextControl.SelectedItem.Id)
            {
                // Must run before _currentMenuItem changes, because HideCurrentItem switches on
                // the old value.
                HideCurrentItem(); // Hiding Last Item visible
                _currentMenuItem = filterTextControl.SelectedItem.Id;
                await OnMenuItemChange(); // Loading new Item
            }      
        }

        /// <summary>
        /// This method responsible for opening Player Profile Overview Notifications Popup
        /// </summary>
        private async void NotificationIconTap_Tapped(object sender, EventArgs e)
        {
            // Snapshot taken before the popup can change the switches; closing without saving
            // writes these values back.
            SwitchState1 = _notificationsList[0].SwitchState;
            SwitchState2 = _notificationsList[1].SwitchState;
            SwitchState3 = _notificationsList[2].SwitchState;

            // Player details are captured now and stored with the settings if the user saves.
            _selectedPlayerInfo = new PlayerInfo
            {
                PlayerId = OverviewData.PlayerId,
                FirstName = OverviewData.FirstName,
                LastName = OverviewData.LastName,
                NatlId = OverviewData.NatlId,
                PlayerHeadshotUrl = OverviewData.HeadshotUrl,
            };

            // Background taps do not close the popup, so it ends through Close, Save or back
            // press.
            NotificationPopup = new NotificationPopupControl
            {
                CloseWhenBackgroundIsClicked = false,
                BackgroundInputTransparent = false,
                NotificationHeaderTitle = OverviewData.FirstName + " " + OverviewData.LastName + " Alerts",
                NotificationListHeight = 300,
                NotificationItemsList = _notificationsList
            };

            // Each toggle writes straight into the shared switch list, which is why Close has to
            // restore the snapshot.
            NotificationPopup.SwitchToggled += NotificationPopup_SwitchToggled;
            NotificationPopup.NotificationPopupCloseTapped += NotificationPopup_NotificationPopupCloseTapped;
            NotificationPopup.SaveNotificationPopupCloseTapped += NotificationPopup_SaveNotificationPopupCloseTapped;

            await PopupNavigation.Instance.PushAsync(NotificationPopup, true);
        }

        /// <summary>
        /// Copies the view's state into the bound QUATEZOSwitch item; views bound to anything else
        /// are ignored.
        /// </summary>
        private void NotificationPopup_SwitchToggled(object sender, EventArgs e)
        {
            var switchObj = (sender as QUATEZOSwitchView).BindingContext as QUATEZOSwitch;

            if (switchObj != null)
            {
                switchObj.SwitchState = (sender as QUATEZOSwitchView).SwitchState;
            }
        }
      
        /// <summary>
        /// Cancels the popup: unwires its close and save handlers and restores the three switches
        /// from the snapshot. OnBackPress also calls it with null arguments.
        /// </summary>
        private void NotificationPopup_NotificationPopupCloseTapped(object sender, EventArgs e)
        {
            // Removing Popup Events
            NotificationPopup.NotificationPopupCloseTapped -= NotificationPopup_NotificationPopupCloseTapped;
            NotificationPopup.SaveNotificationPopupCloseTapped -= NotificationPopup_SaveNotificationPopupCloseTapped;

            _notificationsList[0].SwitchState = SwitchState1;
            _notificationsList[1].SwitchState = SwitchState2;
            _notificationsList[2].SwitchState = SwitchState3;
        }

        /// <summary>
        /// Saves alert settings only for a player with stored favourite settings and only when at
        /// least one of the three switches differs from them. Afterwards it resubscribes or
        /// unsubscribes channels.
        /// </summary>
        private void NotificationPopup_SaveNotificationPopupCloseTapped(object sender, EventArgs e)
        {
            try
            {
                // Removing Popup Events
                NotificationPopup.NotificationPopupCloseTapped -= NotificationPopup_NotificationPopupCloseTapped;
                NotificationPopup.SaveNotificationPopupCloseTapped -= NotificationPopup_SaveNotificationPopupCloseTapped;

                // Null when the player has no stored favourite settings; then nothing is saved.
                var playerSettings = _favouriteService.GetFavoritePlayerSettings(OverviewData.PlayerId);

                if (_notificationsList != null && playerSettings != null)
                {
                    // Copy of the old settings, taken before ModifyFavoritePlayer, so the
                    // unsubscribe step below can find the channels that were selected before the
                    // change.
                    var currentFavPlayerSetting = new PlayerSettings
                    {
                        PlayerDetails = playerSettings.PlayerDetails,
                        Notifications = playerSettings.Notifications
                    };

                    // Positions 0, 1 and 2 of the list map to news and highlights, match start and
                    // results.
                    var updateNotification = new PlayerNotifications
                    {
                        NewsHighlights = _notificationsList[0].SwitchState,
                        MatchStart = _notificationsList[1].SwitchState,
                        Results = _notificationsList[2].SwitchState
                    };

                    // If anything Changes only then make call
                    if (updateNotification.NewsHighlights != playerSettings.Notifications.NewsHighlights ||
                        updateNotification.MatchStart != playerSettings.Notifications.MatchStart ||
                        updateNotification.Results != playerSettings.Notifications.Results)
                    {
                        var updatedPlayerSetting = new PlayerSettings
                        {
                            PlayerDetails = _selectedPlayerInfo,
                            Notifications = updateNotification
                        };

                        _favouriteService.ModifyFavoritePlayer(updatedPlayerSetting);

                        // Update HasNotificationIconVisible
                        NotificationsOn = (updatedPlayerSetting.Notifications.NewsHighlights
                                            || updatedPlayerSetting.Notifications.MatchStart
                                            || updatedPlayerSetting.Notifications.Results);

                        // With alerts on, all subscribed channels are resent; with all three off,
                        // this player's previously selected channels are unsubscribed.
                        // Non-favourites get neither.
                        if (NotificationsOn && IsFavorite)
                        {
                            _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                        }
                        else if (IsFavorite && !NotificationsOn)
                        {
                            _notificationService.UnSubscribeToChannels(_favouriteService.FindPlayerChannelsUserSelected(currentFavPlayerSetting).ToArray());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Toggles the favourite, saves it, subscribes channels and shows the count popup when it
        /// becomes a favourite. Exceptions, including those from missing overview data, are logged.
        /// </summary>
        async void FavoriteIcon_Tapped(object sender, EventArgs e)
        {
            try
            {
                IsFavorite = !IsFavorite;
                // Becoming a favourite turns the alert icon on; removing the favourite hides it
                // through the NotificationsOn setter.
                NotificationsOn = IsFavorite;

                // PlayerName is initial, dot, space and last name; for example, FirstName Abc and
                // LastName Def give "A. Def".
                var addFavPlayerInfo = new PlayerInfo
                {
                    PlayerId = OverviewData.PlayerId,
                    PlayerName = OverviewData.FirstName?.Substring(0, 1) + ". " + OverviewData.LastName,
                    FirstName = OverviewData.FirstName,
                    LastName = OverviewData.LastName,
                    PlayerHeadshotUrl = _associationType == AssociationType.QUATEZO ? App.CurrentSettings.BaseImageUrl + OverviewContent.PlayerProfileDetails.PlayerHeadshotUrl : OverviewContent.PlayerProfileDetails.PlayerHeadshotUrl,
                    CountryCode = OverviewData.NatlId,
                    IsFavorite = IsFavorite
                };

                // When the update reports false, the page navigates to FavouritePlayersSummaryPage
                // with the same player info.
                if (!_favouriteService.UpdateFavouritePlayer(addFavPlayerInfo, _associationType))
                {
                    await NavigateToAsync(new FavouritePlayersSummaryPage(addFavPlayerInfo, _associationType));
                }

                // Runs only when the player became a favourite and the service reports a
                // modification; the popup count may be null when the list is null.
                if (IsFavorite && _favouriteService.IsFavouritesModified())
                {
                    await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());

                    await OpenPlayerFavouritePopup(_favouriteService.GetFavoritePlayersList(_associationType)?.Count);
                }

                // Resyncs the alert switches with whatever settings are now stored.
                GetFavPlayerSettings();
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Copies stored alert flags into the switch list by SwitchType; it does nothing when the
        /// overview is not loaded or the player has no stored settings.
        /// </summary>
        public void GetFavPlayerSettings()
        {
            if (OverviewData != null)
            {
                var playerSetting = _favouriteService.GetFavoritePlayerSettings(OverviewData.PlayerId);

                if (playerSetting != null)
                {
                    foreach (var item in _notificationsList)
                    {
                        switch (item.SwitchType)
                        {
                            case QUATEZOSwitchType.NewsAndHighlights:
                                item.SwitchState = playerSetting.Notifications.NewsHighlights;
                                break;

                            case QUATEZOSwitchType.MatchStart:
                                item.SwitchState = playerSetting.Notifications.MatchStart;
                                break;

                            case QUATEZOSwitchType.Results:
                                item.SwitchState = playerSetting.Notifications.Results;
                                break;
                        }
                    }
                }
            }
        }
        #endregion

        #region Activity Methods 

        /// <summary>
        /// Get Activity Data from API 
        /// </summary>
        async Task GetActivityData(MatchType activityMatchType)
        {
            // Writes the shared ActivityData field, which LoadActivities then copies into the
            // singles or doubles cache.
            var activityResult = await _playerService.GetPlayerProfileActivitiesAsync(activityMatchType, _playerId, _associationType);

            if (activityResult?.Data != null)
            {
                ActivityData = activityResult.Data;
                ActivityIndicator.ShowMessage = false;
            }
            else
            {

                // A null result leaves the cache null as well, so the next visit fetches again.
                ActivityData = null;
                ActivityIndicator.Message = AppResources.EmptyMsg;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
            }
        }

        /// <summary>
        /// Handles the header tab strip, which only Activity, Titles &amp; Finals and Rankings
        /// Breakdown show; taps on other tabs, or before the section exists, do nothing.
        /// </summary>
        async void OnTournamentTypeMenuTapped(object sender, PageTabEventArgs e)
        {
            switch (_currentMenuItem)
            {
                case 3: // Activity
                    if (ActivityTabSection == null)
                        return;

                    ActivityIndicator.IsBusy = true;
                    // The tab title becomes the filter; cached data for that match type is reused
                    // when present.
                    ActivityFilterTextValue = e.SmartTabItem.Title;
                    await LoadActivities(false);
                    ActivityIndicator.IsBusy = false;
                    break;

                case 5:
                    if (TitlesFinalsTabSection == null)
                        return;
                    // With titles data cached, this only regroups it under the new match type and
                    // updates the selected index.
                    TitlesAndFinalsMatchTypeFilterTextValue = e.SmartTabItem.Title;
                    await LoadPlayerTitlesAndFinals(false);
                    break;

                case 8: // Rankings Breakdown
                    if (RankingsBreakdownTabSection == null)
                        return;
                    RankingsBreakdownMatchTypeFilterValue = e.SmartTabItem.Title;
                    // Choosing Doubles resets the race filter to rankings, so switching back to
                    // Singles starts from the rankings track; doubles itself ignores the race
                    // filter.
                    if (string.Compare(RankingsBreakdownMatchTypeFilterValue, AppResources.Doubles, true) == 0)
                    {
                        RankingsBreakdownTabSection.RankingsBreakdownQUATEZORankingsRaceFilterValue = AppResources.QUATEZORankings;
                    }

                    // The cache is cleared so the load fetches for the new ranking track.
                    PlayerProfileRankingsBreakdownData = null;
                    await LoadPlayerRankingsBreakdown(false);
                    break;
            }
        }


        /// <summary>
        /// Load Activities from API
        /// </summary>
        public async Task LoadActivities(bool isRefreshing)
        {
            try
            {
                // The comparison ignores case; any value other than Singles, including null, takes
                // the doubles branch.
                if (string.Compare(ActivityFilterTextValue, AppResources.Singles, true) == 0)
                {
                    if (SinglesActivityData == null || isRefreshing)
                    {
                        // Only the singles branch shows the skeleton, and only when not
                        // refreshing.
                        if (!isRefreshing)
                        {
                            // wire the state layout         
                            stateLayoutManager.CurrentState = LayoutState.Custom;
                            stateLayoutManager.CustomState = "ActivityView";
                        }

                        await GetActivityData(MatchType.Singles);
                        SinglesActivityData = ActivityData;
                    }
                    else
                    {
                        ActivityData = SinglesActivityData;
                    }

                    // Passes the cache, which is null after a failed fetch.
                    ActivityTabSection.SetPlayerProfileActivityData(SinglesActivityData, _associationType);
                }
                else
                {
                    if (DoublesActivityData == null || isRefreshing)
                    {
                        await GetActivityData(MatchType.Doubles);
                        DoublesActivityData = ActivityData;
                    }
                    else
                    {
                        ActivityData = DoublesActivityData;
                    }

                    ActivityTabSection.SetPlayerProfileActivityData(DoublesActivityData, _associationType);
                }
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Resets the busy indicator and skeleton on every outcome, including when the
                // tab-strip handler set IsBusy.
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        /// <summary>
        /// The activity section raises this with the tapped ActivityMatch as sender; any other
        /// sender is ignored.
        /// </summary>
        async void OnOpponentPlayerTapped(object sender, EventArgs e)
        {
            if (sender is ActivityMatch match)
            {

                var matchDetailNavParams = new MatchDetailNavParams
                {
                    EventYear = CurrentEventYear.ToString(),
                    EventId = match.EventId,
                    MatchId = match.MatchId,
                    AssociationType = _associationType,
                    EventCity = match.EventCity,
                    EventType = match.EventType
                };

                await NavigateToAsync(new MatchDetailsPage(matchDetailNavParams));
            }
        }

        async void OnTournamentCityTapped(object sender, EventArgs e)
        {
            // The tapped label's BindingContext must be a TournamentActivity.
            var tournamentActivity = (sender as Label).BindingContext as TournamentActivity;
            var tournamentNavParams = new TournamentProfileNP
            {
                EventYear = CurrentEventYear,
                EventId = tournamentActivity.EventId,
                EventDisplayName = tournamentActivity.EventDisplayName,
                AssociationType = _associationType
                
            };

            await NavigateToAsync(new TournamentProfilePage(tournamentNavParams));
        }

        /// <summary>
        /// Opens the player's page on the association's website: base URL, a slash, then the
        /// relative profile path.
        /// </summary>
        async void OnActivityExternalLinkTapped(object sender, EventArgs e)
        {
            if (_associationType == AssociationType.QUATEZO)
            {
                await LaunchExternalSite(App.CurrentSettings.SelriTraUrl + "/" + OverviewData.ScRelativeUrlPlayerProfile);
            }
            else
            {
                await LaunchExternalSite(App.CurrentSettings.LORVOTIXTourUrl + "/" + OverviewData.ScRelativeUrlPlayerProfile);
            }

        }

        #endregion

        #region Overview Methods
        /// <summary>
        /// Must stay paired with RemoveOverViewEvents; an event added here but not removed there
        /// would keep calling handlers from a discarded section.
        /// </summary>
        void AddOverViewEvents()
        {
            OverviewTabSection.SocialLinkTapped += OnSocialLinkTapped;
            OverviewTabSection.VideoItemTapped += OnVideoItemTapped;
            OverviewTabSection.MatchScoreTapped += OnMatchScoreTapped;
            OverviewTabSection.OnHead2HeadTapped += OnHead2HeadTapped;
            OverviewTabSection.WatchTapped += OnWatchTapped;
            OverviewTabSection.TournamentNameTapped += OnTournamentNameTapped;
            OverviewTabSection.ViewFullPlayerProfileTapped += OnViewFullPlayerProfileTapped;
            OverviewTabSection.Refreshing += RefreshView_Refreshing;
            OverviewTabSection.AlertTapped += NotificationIconTap_Tapped;
            OverviewTabSection.FavoriteTapped += FavoriteIcon_Tapped;
            OverviewTabSection.PlayerTapped += OnPlayerTapped;
        }

        /// <summary>
        /// Also disposes the section and nulls it, so the next Overview visit builds a new
        /// template.
        /// </summary>
        void RemoveOverViewEvents()
        {
            OverviewTabSection.SocialLinkTapped -= OnSocialLinkTapped;
            OverviewTabSection.VideoItemTapped -= OnVideoItemTapped;
            OverviewTabSection.MatchScoreTapped -= OnMatchScoreTapped;
            OverviewTabSection.OnHead2HeadTapped -= OnHead2HeadTapped;
            OverviewTabSection.WatchTapped -= OnWatchTapped;
            OverviewTabSection.TournamentNameTapped -= OnTournamentNameTapped;
            OverviewTabSection.ViewFullPlayerProfileTapped -= OnViewFullPlayerProfileTapped;
            OverviewTabSection.Refreshing -= RefreshView_Refreshing;
            OverviewTabSection.AlertTapped -= NotificationIconTap_Tapped;
            OverviewTabSection.FavoriteTapped -= FavoriteIcon_Tapped;
            OverviewTabSection.PlayerTapped -= OnPlayerTapped;
            OverviewTabSection.Dispose();
            OverviewTabSection = null;
        }

        async void OnSocialLinkTapped(object sender, EventArgs e)
        {
            // The tapped ImageButton's BindingContext must be an EntitySocialLink.
            var socialEntity = (sender as ImageButton).BindingContext as EntitySocialLink;
            await LaunchSocialApp(socialEntity);
        }

        async void OnVideoItemTapped(object sender, EventArgs e)
        {
            // Channel and player names are copied onto the article before navigating to the video
            // page.
            if (sender is Article article)
            {
                article.Channel = OverviewContent.VideoChannel.ChannelName;
                article.PlayerFirstName = OverviewData.FirstName;
                article.PlayerLastName = OverviewData.LastName;
                await NavigateToAsync(new VideoDetailPage(article, _playerId, VideoBy.Player, _associationType));
            }
        }

        async void OnMatchScoreTapped(object sender, EventArgs e)
        {
            // Builds match detail parameters from the tapped overview match; EventYear is null
            // when MatchDate is null.
            if (sender is Match match)
            {
                var matchDetailNavParams = new MatchDetailNavParams
                {
                    MatchId = match.MatchId,
                    EventYear = match.MatchDate?.Year.ToString(),
                    EventId = match.TournamentId,
                    PlayerId = match.PlayerTeam1.PlayerId,
                    PartnerId = match.PlayerTeam1.PartnerId,
                    OpponentId = match.PlayerTeam2.PlayerId,
                    OpponentPartnerId = match.PlayerTeam2.PartnerId,
                    HasMatchCompleted = match.Team1IsWinner || match.Team2IsWinner,
                    IsDoubles = RankingsType == AppResources.Doubles,
                    AssociationType = _associationType,
                    EventCity = match.EventDisplayName,
                    EventType = match.EventType,
                };

                await NavigateToAsync(new MatchDetailsPage(matchDetailNavParams));
            }
        }

        void OnPlayerTapped(object sender, EventArgs e)
        {
            // The tap parameter must be a JointPlayerInfo; an empty or missing id is ignored.
            var playerIdParam = ((e as TappedEventArgs).Parameter as JointPlayerInfo)?.PlayerId;

            if (playerIdParam != null && !string.IsNullOrEmpty(playerIdParam))
            {
                OnPlayerSelected(playerIdParam);
            }
        }

        /// <summary>
        /// Reloads this page for another player, reached from overview player taps and from the
        /// "PlayerId" message after a head-to-head visit.
        /// </summary>
        async void OnPlayerSelected(string playerId)
        {
            // Unsubcribe to message center
            MessagingCenter.Unsubscribe<string>(this, "PlayerId");

            // Confirming that this is not the same player who was dispalying
            if (string.Compare(_playerId, playerId, true) == 0)
            {
                return;
            }

            // Replaced in place, so the page keeps its current tab.
            _playerId = playerId;

            // Cached tab data belongs to the previous player, so it is dropped here.
            PlayerProfileBioDataResult = null;
            ActivityData = null;
            SinglesActivityData = null;
            DoublesActivityData = null;
            TitlesAndFinalsData = null;
            PlayerProfileRankingsHistoryData = null;
            PlayerProfileRankingsBreakdownData = null;

            // Showing Activity Indicator to inform user about App Processing
            ActivityIndicator.IsBusy = true;
            // isRefreshing true makes the current tab fetch again even if its cache was kept.
            await OnMenuItemChange(true);
            ActivityIndicator.IsBusy = false;
        }

        /// <summary>
        /// Navigate to Head2Head Page, with PlayerId
        /// </summary>
        async void OnHead2HeadTapped(object sender, EventArgs e)
        {
            // Subscribed before navigating, so a player id sent back under "PlayerId" reloads this
            // page; OnPlayerSelected unsubscribes on arrival.
            MessagingCenter.Subscribe<string>(this, "PlayerId", (playerId) => { OnPlayerSelected(playerId); }, null);
            // The tapped button's BindingContext must be a Match; team 1 and team 2 ids fill the
            // head-to-head parameters.
            var match = (sender as Button).BindingContext as Match;
            var head2HeadNavParams = new Head2HeadNavParams
            {
                PlayerId = match.PlayerTeam1.PlayerId,
                PartnerId = match.PlayerTeam1.PartnerId,
                OpponentId = match.PlayerTeam2.PlayerId,
                OpponentPartnerId = match.PlayerTeam2.PartnerId,
                FromPlayerProfile = true,
                AssociationType = _associationType
            };

            await NavigateToAsync(new Head2HeadPage(head2HeadNavParams));

        }

        async void OnWatchTapped(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a button with a bound Match takes the no-video branch.
                var match = (sender as Button)?.BindingContext as Match;
                if (match != null)
                {
                    // Navigate to Challenger TV page
                    if (match.HasChallengerTV == true)
                    {
                        // Uses the event id of the first overview result with the tapped match id
                        // and the current event year.
                        await NavigateToAsync(new ChallengerTvDetailPage(OverviewData.Results[0]?.EventId, match.MatchId, App.CurrentSettings.CurrentEventYear, VideoBy.Tournament));
                    }

                    // Launch Tennis TV app
                    else
                    {
                        var appUri = string.Empty;
                        var storeUrl = string.Empty;

                        // The deep link differs per platform: iOS appends ?video=key, other
                        // platforms append deeplink?video=key.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            appUri = App.CurrentSettings.TennisTVUriiOS + "?video=" + match.WatchLiveVideoMobileMatchKey;
                            storeUrl = App.CurrentSettings.TennisTVStoreUrliOS;
                        }
                        else
                        {
                            appUri = App.CurrentSettings.TennisTVUriAndroid + "deeplink?video=" + match.WatchLiveVideoMobileMatchKey;
                            storeUrl = App.CurrentSettings.TennisTVStoreUrlAndroid;
                        }

                        // When no installed app can open the URI, the store page is opened
                        // instead.
                        if (await Launcher.CanOpenAsync(appUri))
                        {
                            await Launcher.OpenAsync(new Uri(appUri));
                        }
                        else
                        {
                            await Launcher.OpenAsync(new Uri(storeUrl));
                        }
                    }

                }
                else
                {
                    //Show no video available message
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.Message = AppResources.NoVideoAvailableMessage;
                    ActivityIndicator.IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
                ActivityIndicator.IsBusy = false;
            }
        }

        async void OverviewTabSection_TopCourtTapped(object sender, EventArgs e)
        {
            // A null link is replaced by an empty string before launching.
            await LaunchExternalSite(OverviewData.TopCourtLink ?? "");
        }

        async void OnTournamentNameTapped(object sender, EventArgs e)
        {
            // The tapped label's BindingContext must be a Match; the current event year is sent.
            var match = (sender as Label).BindingContext as Match;
            var tournamentParams = new TournamentProfileNP
            {
                EventYear = CurrentEventYear,
                EventId = match.TournamentId,
                EventDisplayName = match.EventDisplayName,
                AssociationType = _associationType
            };

            await NavigateToAsync(new TournamentProfilePage(tournamentParams));
        }

        async void OnViewFullPlayerProfileTapped(object sender, EventArgs e)
        {
            // Same URL rule as OnActivityExternalLinkTapped: association base URL, slash, relative
            // profile path.
            if (_associationType == AssociationType.QUATEZO)
            {
                await LaunchExternalSite(App.CurrentSettings.SelriTraUrl + "/" + OverviewData.ScRelativeUrlPlayerProfile);
            }
            else
            {
                await LaunchExternalSite(App.CurrentSettings.LORVOTIXTourUrl + "/" + OverviewData.ScRelativeUrlPlayerProfile);
            }
           
        }
        #endregion

        #region Bio Methods
        void AddBioEvents()
        {
            BioTabSection.Refreshing += RefreshView_Refreshing;
        }

        /// <summary>
        /// Dropping the reference makes the next Bio visit build a new section from the cached
        /// data.
        /// </summary>
        void RemoveBioEvents()
        {
            BioTabSection.Refreshing -= RefreshView_Refreshing;
            BioTabSection = null;
        }

        /// <summary>
        /// Fetches the bio only when uncached or refreshing; an empty response shows the message
        /// and returns without filling the section.
        /// </summary>
        async Task LoadPlayerProfileBio(bool isRefreshing = false)
        {
            try
            {
                if(PlayerProfileBioDataResult == null || isRefreshing)
                {
                    // The skeleton appears only for non-refresh fetches; pull-to-refresh keeps the
                    // existing content.
                    if (!isRefreshing)
                    {
                        // wire the state layout         
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "BioView";
                    }

                    var result = await _playerService.GetPlayerProfileBio(_playerId, _associationType);

                    if (result?.Data != null)
                    {

                        PlayerProfileBioDataResult = result.Data;
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;

                        return;
                    }

                }

                // Reached on both fresh and cached paths; ShowTopCourtIcon comes from the last
                // overview load.
                BioTabSection.SetPlayerProfileBioData(PlayerProfileBioDataResult, ShowTopCourtIcon);
                ActivityIndicator.ShowMessage = false;
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }
        #endregion

        #region Win/Loss/Career Methods

        /// <summary>
        /// Sets the section's default filter values, then derives EventLevel and WinLossType from
        /// them.
        /// </summary>
        public async void InitWinLoss()
        {
            // Set Event and Win Loss Filter values
            WinLossTabSection.SetFilterData(_associationType);

            // Load Player Profile Win/Career/YearToDate Stats
            await SetEventAndWinLossFilterValues();
        }

        /// <summary>
        /// Maps filter text to enums: two event texts give tour, two give ch and one gives itf, and
        /// unmatched text leaves the previous value; win/loss text is handled the same way.
        /// </summary>
        async Task SetEventAndWinLossFilterValues()
        {
            #region Event Filter
            if(WinLossTabSection.EventFilterTextValue == AppResources.SELRITRA || WinLossTabSection.EventFilterTextValue == AppResources.LORVOTIXWinLossFilter)
            {
                EventLevel = EventType.tour;
            }
            else if(WinLossTabSection.EventFilterTextValue == AppResources.ATPCHTOUR || WinLossTabSection.EventFilterTextValue == AppResources.WTACHTOUR)
            {
                EventLevel = EventType.ch;
            }
            else if (WinLossTabSection.EventFilterTextValue == AppResources.ITFTOUR)
            {
                EventLevel = EventType.itf;
            }
            #endregion

            #region Win Loss Filter
            if (WinLossTabSection.WinLossFilterTextValue == AppResources.YTD_WinLoss)
            {
                WinLossType = WinLossType.YTD;
            }
            else if (WinLossTabSection.WinLossFilterTextValue == AppResources.CareerWinLoss)
            {
                WinLossType = WinLossType.Career;
            }
            else if (WinLossTabSection.WinLossFilterTextValue == AppResources.TitleWinLoss)
            {
                WinLossType = WinLossType.Titles;
            }
            #endregion

            // Skips loading while the section is hidden, as during AddWinLossEvents; filter taps
            // on a visible section reload at once.
            if (WinLossTabSection.IsVisible)
            {
                // We just directly load content. Not showing filters separately
                await LoadWinLosses(false);
            }
        }
        /// <summary>
        /// Stores the chosen event filter title and reloads with the derived enums.
        /// </summary>
        async void OnWinLossEventFilterTapped(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = true;
            WinLossTabSection.EventFilterTextValue = (sender as FilterTextControl).SelectedItem.Title;
            await SetEventAndWinLossFilterValues();

            ActivityIndicator.IsBusy = false;
        }

        /// <summary>
        /// Stores the chosen win/loss filter title and reloads the same way.
        /// </summary>
        async void OnWinLossFilterTapped(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = true;
            WinLossTabSection.WinLossFilterTextValue = (sender as FilterTextControl).SelectedItem.Title;
            await SetEventAndWinLossFilterValues();
            ActivityIndicator.IsBusy = false;
        }

        async void OnQUATEZOPerformanceZoneTapped(object sender, EventArgs e)
        {
            await LaunchExternalSite(App.CurrentSettings.QUATEZOPerformanceZoneUrl);
        }

        /// <summary>
        /// No cache: every call fetches. The Titles type uses a separate endpoint and setter, and a
        /// null result shows the empty message.
        /// </summary>
        async Task LoadWinLosses(bool isRefreshing = false)
        {
            try
            {
                if (!isRefreshing)
                {
                    // wire the state layout         
                    stateLayoutManager.CurrentState = LayoutState.Custom;
                    stateLayoutManager.CustomState = "WinStatsView";
                }                           

                if(WinLossType != WinLossType.Titles)
                {
                    var playerWinLossResult = await _playerService.GetPlayerProfileWinLossAsync(WinLossType, EventLevel, _playerId, _associationType);

                    // Only a null result counts as empty here; the response's Data is not checked.
                    if (playerWinLossResult != null)
                    {
                        WinLossTabSection.SetPlayerProfileWinLossData(playerWinLossResult, _associationType, ShowTopCourtIcon);
                    }
                    else
                    {
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                   var titlesWinLossResult = await _playerService.GetPlayerProfileTitlesWinLossAsync(WinLossType, EventLevel, _playerId, _associationType);

                    if (titlesWinLossResult != null)
                    {
                        WinLossTabSection.SetPlayerProfileTitleWinLossData(titlesWinLossResult);
                    }
                    else
                    {
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
              
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }
        #endregion

        #region Activity Methods
        /// <summary>
        /// Seeding from RankingsType makes the first Activity load follow the player's singles or
        /// doubles specialty.
        /// </summary>
        void AddActivityEvents()
        {
            ActivityFilterTextValue = RankingsType;
            ActivityTabSection.ActivityExternalLinkTapped += OnActivityExternalLinkTapped;
            ActivityTabSection.OpponentPlayerTapped += OnOpponentPlayerTapped;
            ActivityTabSection.TournamentCityTapped += OnTournamentCityTapped;
            ActivityTabSection.Refreshing += RefreshView_Refreshing;
            ActivityTabSection.ListSwiped += TabSection_ListSwiped;
        }

        void RemoveActivityEvents()
        {
            ActivityTabSection.ActivityExternalLinkTapped -= OnActivityExternalLinkTapped;
            ActivityTabSection.OpponentPlayerTapped -= OnOpponentPlayerTapped;
            ActivityTabSection.TournamentCityTapped -= OnTournamentCityTapped;
            ActivityTabSection.Refreshing -= RefreshView_Refreshing;
            ActivityTabSection.ListSwiped -= TabSection_ListSwiped;
            ActivityTabSection = null;
        }

        /// <summary>
        /// InitWinLoss runs before the handlers are wired and reads the filter values that
        /// SetFilterData assigns.
        /// </summary>
        void AddWinLossEvents()
        {
            InitWinLoss();
            WinLossTabSection.QUATEZOPerformanceZoneTapped += OnQUATEZOPerformanceZoneTapped;
            WinLossTabSection.EventFilterTapped += OnWinLossEventFilterTapped;
            WinLossTabSection.WinLossFilterTapped += OnWinLossFilterTapped;
            WinLossTabSection.Refreshing += RefreshView_Refreshing;
        }

        void RemoveWinLoassEvents()
        {
            WinLossTabSection.QUATEZOPerformanceZoneTapped -= OnQUATEZOPerformanceZoneTapped;
            WinLossTabSection.EventFilterTapped -= OnWinLossEventFilterTapped;
            WinLossTabSection.WinLossFilterTapped -= OnWinLossFilterTapped;
            WinLossTabSection.Refreshing -= RefreshView_Refreshing;
            WinLossTabSection = null;
        }


        /// <summary>
        /// Titles &amp; Finals uses ListViewRefreshing rather than Refreshing, so pull-to-refresh
        /// goes through ListView_Refreshing.
        /// </summary>
        void AddTitlesAndFinalsEvents()
        {
            TitlesFinalsTabSection.CareerFilterSelectedTapped += TitlesFinalsTabSection_CareerFilterSelectedTapped;
            TitlesFinalsTabSection.PlayerLocationTapped += OnTitlesFinalsTabSectionLocationTapped;
            TitlesFinalsTabSection.ListViewRefreshing += ListView_Refreshing;
            TitlesFinalsTabSection.ListSwiped += TabSection_ListSwiped;
        }

        void RemoveTitlesAndFinalsEvents()
        {
            TitlesFinalsTabSection.CareerFilterSelectedTapped -= TitlesFinalsTabSection_CareerFilterSelectedTapped;
            TitlesFinalsTabSection.PlayerLocationTapped -= OnTitlesFinalsTabSectionLocationTapped;
            TitlesFinalsTabSection.ListViewRefreshing -= ListView_Refreshing;
            TitlesFinalsTabSection.ListSwiped -= TabSection_ListSwiped;
            TitlesFinalsTabSection = null;
        }

        void AddStatsEvents()
        {
            PlayerStatsTabSection.StatsCareerFilterSelectedTapped += OnStatsCareerFilterSelectedTapped;
            PlayerStatsTabSection.SurfaceTypeSelectedTapped += PlayerStatsTabSection_SurfaceTypeSelectedTapped;
            PlayerStatsTabSection.Refreshing += RefreshView_Refreshing;
        }

        void RemoveStatsEvents()
        {
            PlayerStatsTabSection.StatsCareerFilterSelectedTapped -= OnStatsCareerFilterSelectedTapped;
            PlayerStatsTabSection.SurfaceTypeSelectedTapped -= PlayerStatsTabSection_SurfaceTypeSelectedTapped;
            PlayerStatsTabSection.Refreshing -= RefreshView_Refreshing;
            PlayerStatsTabSection = null;
        }

        void AddRankingsHistoryEvents()
        {
            RankingsHistoryTabSection.RankingsHistoryFilterCategoryTapped += OnRankingsHistoryFilterCategoryTapped;
            RankingsHistoryTabSection.Refreshing += RefreshView_Refreshing;
        }

        void RemoveRankingsHistoryEvents()
        {
            RankingsHistoryTabSection.RankingsHistoryFilterCategoryTapped -= OnRankingsHistoryFilterCategoryTapped;
            RankingsHistoryTabSection.Refreshing -= RefreshView_Refreshing;
            RankingsHistoryTabSection = null;
        }

        /// <summary>
        /// Seeds the match type from RankingsType before the first breakdown load reads it.
        /// </summary>
        void AddRankingBreakdownEvents()
        {
            RankingsBreakdownMatchTypeFilterValue = RankingsType;
            RankingsBreakdownTabSection.RankingsBreakdownMatchTypeTapped += OnRankingsBreakdownMatchTypeTapped;
            RankingsBreakdownTabSection.QUATEZORankingsRaceFilterTapped += OnQUATEZORankingsRaceFilterTapped;
            RankingsBreakdownTabSection.RankingsBreakdownItemTapped += OnRankingsBreakdownItemTapped;


            RankingsBreakdownTabSection.ListViewRefreshing += ListView_Refreshing;
            RankingsBreakdownTabSection.ListSwiped += TabSection_ListSwiped;
        }

        void RemoveRankingBreakdownEvents()
        {
            RankingsBreakdownTabSection.RankingsBreakdownMatchTypeTapped -= OnRankingsBreakdownMatchTypeTapped;
            RankingsBreakdownTabSection.QUATEZORankingsRaceFilterTapped -= OnQUATEZORankingsRaceFilterTapped;
            RankingsBreakdownTabSection.RankingsBreakdownItemTapped -= OnRankingsBreakdownItemTapped;

            RankingsBreakdownTabSection.ListViewRefreshing -= ListView_Refreshing;
            RankingsBreakdownTabSection.ListSwiped -= TabSection_ListSwiped;

            RankingsBreakdownTabSection = null;
        }

        /// <summary>
        /// Swipes move the header strip by one tab, clamped at both ends; for example, with three
        /// items at index 2, a left swipe keeps index 2.
        /// </summary>
        void TabSection_ListSwiped(object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    if (playerHeaderTemplate.TournamentTypeSelectedIndex == 0)
                        return;
                    else
                    {
                        playerHeaderTemplate.TournamentTypeSelectedIndex = playerHeaderTemplate.TournamentTypeSelectedIndex - 1;
                    }
                    break;

                case SwipeDirection.Left:
                    if (playerHeaderTemplate.TournamentTypeSelectedIndex != playerHeaderTemplate.TournamentTypeItems.Count - 1)
                    {
                        playerHeaderTemplate.TournamentTypeSelectedIndex = playerHeaderTemplate.TournamentTypeSelectedIndex + 1;
                    }
                    break;
            }
        }
        /// <summary>
        /// Picks one year list by match type and by the career filter (titles, or finals for any
        /// other text), then wraps each year in a group keyed by year and count.
        /// TitlesAndFinalsData must be loaded first.
        /// </summary>
        void GroupPlayer()
        {
            List<TitlesAndFinalsYear> PlayerTitlesAndFinalsYear;

            if (string.Compare(TitlesAndFinalsMatchTypeFilterTextValue, AppResources.Singles, true) == 0)
            {
                if (TitlesFinalsTabSection.CareerFilterTextValue == AppResources.PlayerTitles)
                {
                    PlayerTitlesAndFinalsYear = TitlesAndFinalsData.Singles?.PlyerTitles?.Years;
                }
                else
                {
                    PlayerTitlesAndFinalsYear = TitlesAndFinalsData.Singles?.PlyerFinals?.Years;
                }
            }
            else if (string.Compare(TitlesAndFinalsMatchTypeFilterTextValue, AppResources.Doubles, true) == 0)
            {
                if (TitlesFinalsTabSection.CareerFilterTextValue == AppResources.PlayerTitles)
                {
                    PlayerTitlesAndFinalsYear = TitlesAndFinalsData.Doubles?.PlyerTitles?.Years;
                }
                else
                {
                    PlayerTitlesAndFinalsYear = TitlesAndFinalsData.Doubles?.PlyerFinals?.Years;
                }
            }
            else
            {
                // Any match type other than Singles or Doubles, including null, reads the Team
                // lists.
                if (TitlesFinalsTabSection.CareerFilterTextValue == AppResources.PlayerTitles)
                {
                    PlayerTitlesAndFinalsYear = TitlesAndFinalsData.Team?.PlyerTitles?.Years;
                }
                else
                {
                    PlayerTitlesAndFinalsYear = TitlesAndFinalsData.Team?.PlyerFinals?.Years;
                }
            }

            // No years means an empty list is still handed to the section, clearing old rows, and
            // the empty message is shown.
            if (PlayerTitlesAndFinalsYear == null || PlayerTitlesAndFinalsYear.Count <= 0)
            {
                // Creating empty list
                var grouplist = new List<GroupedList<PlayerGroupHeaderKey, PlayerEvents>>();

                TitlesFinalsTabSection.SetTitlesFinalsData(grouplist);

                ActivityIndicator.Message = AppResources.EmptyMsg;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;

                return;
            }

            ActivityIndicator.ShowMessage = false;
            var titlesAndFinalsGroupList = new List<GroupedList<PlayerGroupHeaderKey, PlayerEvents>>();

            foreach (var item in PlayerTitlesAndFinalsYear)
            {
                // The year's count is converted to an int and back to text for the group header.
                var eventDisplayCount = Convert.ToInt32(item.Count);

                GroupedList<PlayerGroupHeaderKey, PlayerEvents> groupedList = new GroupedList<PlayerGroupHeaderKey, PlayerEvents>(
                                        new PlayerGroupHeaderKey()
                                        {
                                            EventYear = item.EventYear,
                                            EventDisplayCount = $"{eventDisplayCount}"
                                        }, item.PlyerEvents);

                titlesAndFinalsGroupList.Add(groupedList);
            }

            // The section receives a new list holding the same groups.
            var _titlesAndFinalsGroupedList = new List<GroupedList<PlayerGroupHeaderKey, PlayerEvents>>(titlesAndFinalsGroupList);
            TitlesFinalsTabSection.SetTitlesFinalsData(_titlesAndFinalsGroupedList);
        }

        /// <summary>
        /// Fetches titles and finals when uncached or refreshing, then picks default filters from
        /// the first non-empty list among singles titles, singles finals, doubles titles, doubles
        /// finals, team titles and team finals. For example, with no singles data but doubles
        /// titles, the defaults become Doubles and Titles and the strip index 1.
        /// </summary>
        async Task LoadPlayerTitlesAndFinals(bool isRefreshing)
        {
            try
            {
                if (TitlesAndFinalsData == null || isRefreshing)
                {
                    if (!isRefreshing)
                    {
                        // wire the state layout         
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "TitlesView";
                    }

                    ActivityIndicator.ShowMessage = false;

                    var result = await _playerService.GetPlayerProfileTitlesAndFinalsAsync(_playerId, _associationType);

                    if (result != null)
                    {
                        TitlesAndFinalsData = result;

                        // Setting Filter default values
                        titlesFinalsTabFilterShow = true;

                        if (TitlesAndFinalsData.Singles?.PlyerTitles?.Years?.Count > 0)
                        {
                            TitlesAndFinalsMatchTypeFilterTextValue = AppResources.Singles;
                            titlesAndFinalsFilterValue = AppResources.PlayerTitles;
                        }
                        else if (TitlesAndFinalsData.Singles?.PlyerFinals?.Years?.Count > 0)
                        {
                            TitlesAndFinalsMatchTypeFilterTextValue = AppResources.Singles;
                            titlesAndFinalsFilterValue = AppResources.PlayerFinals;
                        }
                        else if (TitlesAndFinalsData.Doubles?.PlyerTitles?.Years?.Count > 0)
                        {
                            TitlesAndFinalsMatchTypeFilterTextValue = AppResources.Doubles;
                            titlesAndFinalsFilterValue = AppResources.PlayerTitles;
                        }
                        else if (TitlesAndFinalsData.Doubles?.PlyerFinals?.Years?.Count > 0)
                        {
                            TitlesAndFinalsMatchTypeFilterTextValue = AppResources.Doubles;
                            titlesAndFinalsFilterValue = AppResources.PlayerFinals;
                        }
                        else if (TitlesAndFinalsData.Team?.PlyerTitles?.Years?.Count > 0)
                        {
                            TitlesAndFinalsMatchTypeFilterTextValue = AppResources.TeamText;
                            titlesAndFinalsFilterValue = AppResources.PlayerTitles;
                        }
                        else if (TitlesAndFinalsData.Team?.PlyerFinals?.Years?.Count > 0)
                        {
                            TitlesAndFinalsMatchTypeFilterTextValue = AppResources.TeamText;
                            titlesAndFinalsFilterValue = AppResources.PlayerFinals;
                        }
                        else
                        {
                            // With every list empty the top filter is hidden and the earlier
                            // filter values stay as they were.
                            titlesFinalsTabFilterShow = false;
                        }

                        // Set Tab Data and Filter Values
                        TitlesFinalsTabSection.SetSponsorLogo(_associationType);
                        TitlesFinalsTabSection.CareerFilterTextValue = titlesAndFinalsFilterValue;
                        // Moves the header strip to the default match type's tab.
                        playerHeaderTemplate.TournamentTypeSelectedIndex = GetTournamentTypeIndex(TitlesAndFinalsMatchTypeFilterTextValue);
                        TitlesFinalsTabSection.TopFilterShow = titlesFinalsTabFilterShow;
                        GroupPlayer();
                        
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    // Set Tab Data and Filter Values
                    TitlesFinalsTabSection.CareerFilterTextValue = titlesAndFinalsFilterValue;
                    playerHeaderTemplate.TournamentTypeSelectedIndex = GetTournamentTypeIndex(TitlesAndFinalsMatchTypeFilterTextValue);
                    TitlesFinalsTabSection.TopFilterShow = titlesFinalsTabFilterShow;
                    GroupPlayer();
                }
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        async void OnTitlesFinalsTabSectionLocationTapped(object sender, EventArgs e)
        {
            // The tapped label's BindingContext must be a PlayerEvents; the current event year is
            // sent.
            var playerEvent = (sender as Label).BindingContext as PlayerEvents;
            var tournamentProfileNP = new TournamentProfileNP
            {
                EventYear = CurrentEventYear,
                EventId = playerEvent.EventId,
                EventDisplayName = playerEvent.EventDisplayName,
                AssociationType = _associationType
            };

            await NavigateToAsync(new TournamentProfilePage(tournamentProfileNP));
        }

        /// <summary>
        /// Regroups the cached titles data under the new career filter without fetching.
        /// </summary>
        void TitlesFinalsTabSection_CareerFilterSelectedTapped(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = true;
            TitlesFinalsTabSection.CareerFilterTextValue = (sender as FilterTextControl).SelectedItem.Title;
            GroupPlayer();
            ActivityIndicator.IsBusy = false;
        }

        void InitPlayerProfileRankingsHistory()
        {
            _rankingsHistoryFilter = YearFilterType.LatestYear;
        }

        /// <summary>
        /// Fetches history when uncached or refreshing; an empty RankingsHistory shows the empty
        /// message and returns.
        /// </summary>
        async Task LoadPlayerRankingsHistory(bool isRefreshing = false)
        {
            try
            {
                if (PlayerProfileRankingsHistoryData == null || isRefreshing)
                {
                    if (!isRefreshing)
                    {
                        // wire the state layout         
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "RankHistoryView";
                    }

                    var playerProfileHistoryRankings = await _playerService.GetPlayerProfileRankingsHistory(_rankingsHistoryFilter, _playerId, _rankingsHistoryYear, _associationType);

                    if (playerProfileHistoryRankings?.Data?.RankingsHistory != null && playerProfileHistoryRankings.Data.RankingsHistory.Any())
                    {
                        PlayerProfileRankingsHistoryData = playerProfileHistoryRankings.Data;
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        return;
                    }

                }


                // In LatestYear mode the filter text is set to LastRankYear when it differs;
                // otherwise an empty filter text gets _rankingsHistoryYear, which is 0 before any
                // year has been picked.
                if (_rankingsHistoryFilter == YearFilterType.LatestYear
                    && string.Compare(RankingsHistoryTabSection.RankingsHistoryFilterTextValue, PlayerProfileRankingsHistoryData.LastRankYear?.ToString(), true) != 0)
                {
                    RankingsHistoryTabSection.RankingsHistoryFilterTextValue = PlayerProfileRankingsHistoryData.LastRankYear?.ToString();
                }
                else if (string.IsNullOrEmpty(RankingsHistoryTabSection.RankingsHistoryFilterTextValue))
                {
                    RankingsHistoryTabSection.RankingsHistoryFilterTextValue = _rankingsHistoryYear.ToString();
                }

                RankingsHistoryTabSection.SetRankingsHistoryData(PlayerProfileRankingsHistoryData, ShowTopCourtIcon, _associationType);
                ActivityIndicator.ShowMessage = false;
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        /// <summary>
        /// The picked year becomes LatestYear mode when it equals the cached data's LastRankYear
        /// and Year mode otherwise; the cache is then cleared so the load fetches that year.
        /// </summary>
        async void OnRankingsHistoryFilterCategoryTapped(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = true;
            var selectedYear = (sender as FilterTextControl).SelectedItem.Title;
            RankingsHistoryTabSection.RankingsHistoryFilterTextValue = selectedYear;
            _rankingsHistoryYear = Convert.ToInt16(selectedYear);
            _rankingsHistoryFilter = _rankingsHistoryYear == PlayerProfileRankingsHistoryData?.LastRankYear ? YearFilterType.LatestYear : YearFilterType.Year;
            PlayerProfileRankingsHistoryData = null;
            await LoadPlayerRankingsHistory(false);
            ActivityIndicator.IsBusy = false;
        }

        /// <summary>
        /// Stores the chosen career or year filter and refetches; stats are not cached.
        /// </summary>
        async void OnStatsCareerFilterSelectedTapped(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = true;
            PlayerStatsTabSection.StatsCareerFilterTextValue = (sender as FilterTextControl).SelectedItem.Title;
            await LoadPlayerStats(false);
            ActivityIndicator.IsBusy = false;
        }

        /// <summary>
        /// Stores the chosen surface filter and refetches.
        /// </summary>
        async void PlayerStatsTabSection_SurfaceTypeSelectedTapped(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = true;
            PlayerStatsTabSection.SurfaceTypeFilterTextValue = (sender as FilterTextControl).SelectedItem.Title;
            await LoadPlayerStats(false);
            ActivityIndicator.IsBusy = false;
        }

        /// <summary>
        /// Case-insensitive match of the surface filter text; unrecognised or empty text means all
        /// surfaces.
        /// </summary>
        SurfaceType GetSurfaceFromFilterValue()
        {
            if (string.Compare(PlayerStatsTabSection.SurfaceTypeFilterTextValue, AppResources.PlayerStatCarpet, true) == 0)
            {
                return SurfaceType.Carpet;
            }
            else if (string.Compare(PlayerStatsTabSection.SurfaceTypeFilterTextValue, AppResources.Clay, true) == 0)
            {
                return SurfaceType.Clay;
            }
            else if (string.Compare(PlayerStatsTabSection.SurfaceTypeFilterTextValue, AppResources.Grass, true) == 0)
            {
                return SurfaceType.Grass;
            }
            else if (string.Compare(PlayerStatsTabSection.SurfaceTypeFilterTextValue, AppResources.Hard, true) == 0)
            {
                return SurfaceType.Hard;
            }
            else if (string.Compare(PlayerStatsTabSection.SurfaceTypeFilterTextValue, AppResources.PlayerStatMixed, true) == 0)
            {
                return SurfaceType.Mixed;
            }
            else
            {
                return SurfaceType.All;
            }
        }

        /// <summary>
        /// No cache: each call fetches career stats, or yearly stats when the filter holds a year.
        /// </summary>
        async Task LoadPlayerStats(bool isRefreshing = false)
        {
            try
            {
                if (!isRefreshing)
                {
                    // wire the state layout         
                    stateLayoutManager.CurrentState = LayoutState.Custom;
                    stateLayoutManager.CustomState = "WinStatsView";
                }

                PlayerStatsResponse playerProfileStats;

                string status = PlayerStatsTabSection.StatsCareerFilterTextValue;
                if (string.Compare(status, AppResources.Career, true) == 0)
                {
                    // Calling Api to get Player Stats
                    playerProfileStats = await _playerService.GetPlayerCareerStatsAsync(_playerId, GetSurfaceFromFilterValue(), _associationType);
                }
                else
                {
                    // Any filter value other than Career must parse as a short year number.
                    _playerStatsYear = Int16.Parse(status);

                    // Calling Api to get Player Stats
                    playerProfileStats = await _playerService.GetPlayerYearlyStatsAsync(_playerId, _playerStatsYear, GetSurfaceFromFilterValue(), _associationType);
                }

                if (playerProfileStats?.Data != null)
                {
                    // Sponsor logo follows both the association and the app's dark or light theme.
                    if (_associationType == AssociationType.QUATEZO)
                    {
                        PlayerStatsTabSection.SponsorLogo = App.HasDarkTheme ? App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerStatsDarkMode : App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerStatsLightMode;
                    }
                    else
                    {
                        PlayerStatsTabSection.SponsorLogo = App.HasDarkTheme ? App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerStatsDarkMode : App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerStatsLightMode;
                    }

                    PlayerStatsTabSection.SetPlayerStatsData(playerProfileStats.Data, ShowTopCourtIcon);
                    ActivityIndicator.ShowMessage = false;
                }
                else
                {
                    // On an empty response the stats block is hidden and the empty message shown.
                    PlayerStatsTabSection.HideStatsInfo = true;
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        /// <summary>
        /// Fetches when uncached or refreshing; the filter handlers clear the cache to force a
        /// fetch. Only the singles rankings track shows the skeleton.
        /// </summary>
        async Task LoadPlayerRankingsBreakdown(bool isRefreshing = false)
        {
            try
            {
                if (PlayerProfileRankingsBreakdownData == null || isRefreshing)
                {
                    var rankType = GetMatchRankingsType();
                    if (rankType == RankingTrack.Singles && !isRefreshing)
                    {
                        // wire the state layout         
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "BreakdownView";
                    }

                    var playerProfileRankingsBreakdown = await _playerService.GetPlayerProfileRankingsBreakdown(rankType, _playerId, _associationType);

                    // A missing or empty RankingsBreakdown hides the data and returns before the
                    // header index is updated.
                    if (playerProfileRankingsBreakdown?.Data?.RankingsBreakdown != null && playerProfileRankingsBreakdown.Data.RankingsBreakdown.Any())
                    {
                        PlayerProfileRankingsBreakdownData = playerProfileRankingsBreakdown.Data;
                        SponsorImage = playerProfileRankingsBreakdown.Content?.Sponsor?.SponsorImage;
                        RankingsBreakdownTabSection.ShowData = true;
                    }
                    else
                    {
                        RankingsBreakdownTabSection.ShowData = false;
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        return;
                    }
                }

                // Reached on both fresh and cached paths.
                RankingsBreakdownTabSection?.SetRankingsBreakdownData(PlayerProfileRankingsBreakdownData, _associationType);
                // Keeps the header strip in step with the match type, for example index 1 for
                // Doubles.
                playerHeaderTemplate.TournamentTypeSelectedIndex = GetTournamentTypeIndex(RankingsBreakdownMatchTypeFilterValue);
                ActivityIndicator.ShowMessage = false;
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg);
                telemetryService.TrackException(ex);
            }
            finally
            {
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        /// <summary>
        /// For Singles, the race filter picks Singles for rankings, RaceToFinals for its text and
        /// RaceToMilan for anything else; every other match type gives Doubles.
        /// </summary>
        RankingTrack GetMatchRankingsType()
        {
            if (string.Compare(RankingsBreakdownMatchTypeFilterValue, AppResources.Singles, true) == 0)
            {
                if (string.Compare(RankingsBreakdownTabSection.RankingsBreakdownQUATEZORankingsRaceFilterValue, AppResources.QUATEZORankings, true) == 0)
                {
                    return RankingTrack.Singles;
                }
                else if (string.Compare(RankingsBreakdownTabSection.RankingsBreakdownQUATEZORankingsRaceFilterValue, AppResources.RaceToFinals, true) == 0)
                {
                    return RankingTrack.RaceToFinals;
                }
                else
                {
                    return RankingTrack.RaceToMilan;
                }
            }

            return RankingTrack.Doubles;
        }

        /// <summary>
        /// Same rule as the tab-strip case 8: Doubles resets the race filter, then the cache is
        /// cleared and refetched.
        /// </summary>
        async void OnRankingsBreakdownMatchTypeTapped(object sender, EventArgs e)
        {
            RankingsBreakdownMatchTypeFilterValue = (sender as FilterTextControl).SelectedItem.Title;
            if (string.Compare(RankingsBreakdownMatchTypeFilterValue, AppResources.Doubles, true) == 0)
            {
                RankingsBreakdownTabSection.RankingsBreakdownQUATEZORankingsRaceFilterValue = AppResources.QUATEZORankings;
            }

            PlayerProfileRankingsBreakdownData = null;
            await LoadPlayerRankingsBreakdown(false);
        }

        /// <summary>
        /// A new race filter selects a different ranking track, so the cache is cleared and
        /// refetched.
        /// </summary>
        async void OnQUATEZORankingsRaceFilterTapped(object sender, EventArgs e)
        {
            RankingsBreakdownTabSection.RankingsBreakdownQUATEZORankingsRaceFilterValue = (sender as FilterTextControl).SelectedItem.Title;
            PlayerProfileRankingsBreakdownData = null;
            await LoadPlayerRankingsBreakdown(false);
        }

        async void OnRankingsBreakdownItemTapped(object sender, EventArgs e)
        {
            // The tapped view's BindingContext should be a TournamentEvent; when it is not,
            // EventId and name go as null.
            var tournamentEvent = (sender as View).BindingContext as TournamentEvent;
            var tournamentProfileNP = new TournamentProfileNP
            {
                EventYear = CurrentEventYear,
                EventId = tournamentEvent?.EventId?.ToString(),
                EventDisplayName = tournamentEvent?.EventDisplayName,
                AssociationType = _associationType
            };

            await NavigateToAsync(new TournamentProfilePage(tournamentProfileNP));
        }

        /// <summary>
        /// Shows the loading state, loads Overview on the first appearance only, registers an app
        /// link for the player, then shows the header on top and the ad.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            stateLayoutManager.CurrentState = LayoutState.Loading;

            // Returning from a detail page leaves _currentMenuItem non-zero, so the current tab is
            // not reloaded.
            if (!string.IsNullOrEmpty(_playerId) && _currentMenuItem == 0)
            {
                _currentMenuItem = 1;
                await OnMenuItemChange();
            }

            // Built fresh on each appearance from whatever overview data is loaded at that moment.
            appLink = GetAppLink();

            if (appLink != null)
            {
                appLink.IsLinkActive = true;
            }
            Application.Current.AppLinks.RegisterLink(appLink);

            // The load methods also reset the state in their own finally blocks; this covers
            // appearances that load nothing.
            stateLayoutManager.CurrentState = LayoutState.None;
            // Brings the header above the tab content in the control grid.
            controlGrid.RaiseChild(playerHeaderTemplate);
            QUATEZOAdMobViewName.IsVisible = true;
        }
        /// <summary>
        /// Thumbnail is the default image unless overview content exists: QUATEZO uses PlayerImage,
        /// and LORVOTIX uses the gladiator URL when flagged and non-empty, otherwise its own
        /// default.
        /// </summary>
        private AppLinkEntry GetAppLink()
        {
            string imageSource = Constants.DefaultImage; // Here the default value is initialiazed with an QUATEZO Image.

            if (OverviewContent != null)
            {
                if (OverviewContent?.PlayerProfileDetails != null)
                {
                    if (_associationType == AssociationType.QUATEZO)
                    {
                        imageSource = OverviewContent.PlayerProfileDetails.PlayerImage;
                    }
                    else
                    {
                        // For LORVOTIX, the gladiator image is only used when the flag is set and
                        // the URL is non-empty; otherwise the LORVOTIX default is used.
                        imageSource = OverviewContent.PlayerProfileDetails.IsPlayerHeadshotGladiator ?
                                                                                (!string.IsNullOrEmpty
                                                                                (OverviewContent.PlayerProfileDetails.PlayerGladiatorUrl)) ?
                                                                                OverviewContent.PlayerProfileDetails.PlayerGladiatorUrl :
                                                                                Constants.DefaultLORVOTIXImage :
                                                                                Constants.DefaultLORVOTIXImage;

                    }
                }
            }

            var applink = new AppLinkEntry
            {
                Title = OverviewData?.FirstName + " " + OverviewData?.LastName,
                Description = "Rank of this player : " + OverviewData?.SglRank,
                IsLinkActive = true,
                Thumbnail = ImageSource.FromUri(new Uri(imageSource)),
            };

            // The link URI differs by platform, and both end with the player id.
            if (Device.RuntimePlatform == "iOS")
            {
                applink.AppLinkUri = new Uri("www.sportsapp.example://Player//" + OverviewData?.PlayerId);

            }
            else
            {
                applink.AppLinkUri = new Uri("http://www.sportsapp.example/Player//" + OverviewData?.PlayerId);
            }

            return applink;
        }

        /// <summary>
        /// Deactivates the link registered in OnAppearing; it is reactivated on the next
        /// appearance.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (appLink != null)
            {
                appLink.IsLinkActive = false;
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Maps match-type text to a strip index ignoring case: Doubles gives 1, Team text gives 2,
        /// and Singles, null or anything else gives 0.
        /// </summary>
        private int GetTournamentTypeIndex(string tournamentType)
        {
            if (string.Compare(tournamentType, AppResources.Doubles, true) == 0)
            {
                return 1;
            }
            else if (string.Compare(tournamentType, AppResources.TeamText, true) == 0)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }
        #endregion
    }
}
