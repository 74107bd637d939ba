/*
 * Shows one tournament's profile page with five sections, chosen from a header filter menu:
 * overview, who played, past champions, seeds, and points and prize money. The header fields are
 * looked up by name when the control template is applied, and both the constructors and the header
 * properties write to them. OnAppearing and every menu choice go through OnMenuItemChange. It
 * removes the previous section's view and handlers, creates the chosen section in row 2 of the
 * main grid on first use, and calls that section's load method. Each load method keeps its service
 * result in a field, so a later visit reuses it unless a pull-to-refresh is running. The overview
 * load builds the shared calendar entry, status and favourite flags that the favourite, alert,
 * draws and results handlers read later.
 */
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Convertors;
using SelriTra.Extensions;
using SelriTra.Features.ChallengerTV;
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using SelriTra.Features.Media;
using SelriTra.Features.MyFeed;
using SelriTra.Features.Player;
using SelriTra.Features.Scores;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Tournament.Models;
using SelriTra.Features.Tournament.Templates;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LayoutState = Xamarin.CommunityToolkit.UI.Views.LayoutState;

namespace SelriTra.Features.Tournament
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentProfilePage : ContentBasePage
    {
        #region Private Variables

        /// <summary>
        /// Services are resolved from the service locator in the constructor and set to default in
        /// OnBackPress, so any handler that reaches them after the page has been torn down finds
        /// null.
        /// </summary>
        ITournamentService TournamentProfileService;
        INotificationService NotificationService;
        IFavouriteService FavouriteService;
        private readonly IChallengerTvService ChallengerVideosService;
        /// <summary>
        /// Starts as an empty list. It is replaced only when an overview load sees a "ch" event
        /// type and the service returns at least one match, so an empty or failed response keeps
        /// the previous list. The overview section and both challenger video pages receive this
        /// same list.
        /// </summary>
        private List<ChallengerTvMatch> ChallengerTvMatches;
        /// <summary>
        /// Found in the header template. The parameter constructor sets its source from the QUATEZO
        /// or LORVOTIX sponsor settings, based on the association passed in.
        /// </summary>
        private CachedImage SponsorLogo;
        /// <summary>
        /// Stay 0 when the page is built without navigation parameters. Otherwise they come from
        /// the parameters and feed every service request, the score and archive navigation, and the
        /// app-link URI.
        /// </summary>
        private short _eventYear = 0;
        private int _eventId = 0;
        /// <summary>
        /// Set by the overview load to 2 when the event level equals "challenger" or "CH" ignoring
        /// case, and to 1 otherwise. The draws, results and past-champion handlers cast this number
        /// to TournamentType for the score pages.
        /// </summary>
        private int TypeOfTournament;
        /// <summary>
        /// Holds the enum default until TournamentStatus runs after an overview load. The draws and
        /// results handlers navigate only for Started or Completed, so any other value makes those
        /// taps do nothing.
        /// </summary>
        private TournamentStatus _tournamentStatus;
        /// <summary>
        /// A reference to the calendar entry, taken when the alert popup opens. The save handler
        /// stores it as the tournament details of the updated settings.
        /// </summary>
        private TournamentCalendar _selectedEventInfo;
        private FilterTextHeaderControl NavFilterControl;
        /// <summary>
        /// LoadPastChampions sets this before GetPastChampions reads it for the request. The draw
        /// handler also reads it to choose the singles or the doubles archive URL for older
        /// champions.
        /// </summary>
        private MatchType matchType;
        /// <summary>
        /// The switch rows shown in the alert popup. The popup handlers read and restore only the
        /// first row, while GetFavTournamentSettings copies stored settings into every
        /// NewsAndHighlights row.
        /// </summary>
        private ObservableRangeCollection<QUATEZOSwitch> TournamentNotifications { get; }
        /// <summary>
        /// One cache per match type, filled from GetPastChampions. A fetch that finds no champions
        /// stores null, so the next visit to that tab asks the service again.
        /// </summary>
        private List<PastChampion> _singlesPastChampionList;
        private List<PastChampion> _doublesPastChampionList;
        private List<PastChampion> _teamsPastChampionList;
        /// <summary>
        /// The filter control whose selected item decides which section is shown. It stays null
        /// until the first OnAppearing, which builds one preset to the "Over" key. After that it
        /// holds the sender of the last menu choice.
        /// </summary>
        private FilterTextHeaderControl filtercontrol;
        /// <summary>
        /// The cached overview response. Null makes the next overview load call the service.
        /// OnBackPress also sets it to default, so a page shown again after back press would fetch
        /// anew.
        /// </summary>
        private TournamentProfileOverview TournamentProfileOverview;
        private TournamentPointAndPrizeMoney PointAndPrizeMoneyData;
        private TournamentProfileSeeds TournamentProfileSeeds;
        private NotificationPopupControl NotificationPopup;
        /// <summary>
        /// Each section view is created on the first visit to its menu item. HideCurrentMenu
        /// removes it from the grid, and its Remove method detaches its handlers and sets the field
        /// to null, so every later visit builds a new instance.
        /// </summary>
        private TournamentProfileOverviewTemplate OverviewTabSection;
        private TournamentProfileWhoPlayedTemplate WhoPlayedTabSection;
        private TournamentProfilePastChampionsTemplate PastChampionsTabSection;
        private TournamentProfileSeedsTemplate SeedsTabSection;
        private TournamentProfilePointsPrizeMoneyTemplate PointsPrizeMoneyTabSection;
        private IAppLinkEntry appLink;
        /// <summary>
        /// The calendar entry built from the overview data. The favourite and alert handlers read
        /// and change it, so they need an overview load to have finished first.
        /// </summary>
        private TournamentCalendar tournament;
        #endregion Private Variables

        #region Structure Variables
        /// <summary>
        /// The skeleton layout from the control template, bound to the state layout manager.
        /// OnAppearing hides it once the first section has loaded.
        /// </summary>
        public StackLayout StateStackLayout { get; private set; }
        /// <summary>
        /// The cached who-played list. It is kept across visits to that section and is only
        /// replaced by a fetch that returns at least one player.
        /// </summary>
        private List<PlayerInfo> WhoPlayedTabSectionPlayers { get; set; }
        /// <summary>
        /// The key of the section on screen: "Over", "WhoPlayed", "PastChampions", "Seeds" or
        /// "PrizeMoney". HideCurrentMenu and OnTabChange switch on it, and OnMenuItemChange
        /// compares it with the next choice so that picking the same item again does nothing.
        /// </summary>
        private string CurrentMenuItem;
        #endregion Structure Variables

        #region Header Variables
        private bool _isFavorite;
        private bool _notificationsOn;
        /// <summary>
        /// Copied from the overview data. It affects the past champions section only when that
        /// section is first created, in AddPastChampionEvents.
        /// </summary>
        private bool _isTeamEvent;
        /// <summary>
        /// Stays false unless the navigation parameters carry a display name, so a missing name
        /// also disables menu clicks in the constructor.
        /// </summary>
        private bool _showFilterMenus;
        private TournamentType TournamentType;
        /// <summary>
        /// The last tab tapped in the tab bar, slot 0 or 1. It is kept when the section changes, so
        /// seeds, prize money and past champions all open on the same slot.
        /// </summary>
        private SmartTabItem _currentTab;
        private TournamentProfilePageHeaderTemplate TournamentProfilePageHeader;
        private PageTabBarViewTemplate tabBarControl;
        /// <summary>
        /// The setter swaps the header heart icon at once, so it needs the header template to be
        /// found first. Set it before NotificationsOn, because that setter reads it.
        /// </summary>
        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                _isFavorite = value;
                var favImage = _isFavorite
                    ? Application.Current.Resources["HeartSelectIconWhite"]
                    : Application.Current.Resources["HeartIconWhite"];
                TournamentProfilePageHeader.FavoriteIcon.Source = (ImageSource)favImage;
            }
        }

        public bool NotificationsOn
        {
            get => _notificationsOn;
            set
            {
                _notificationsOn = value;
                // The alarm icon is shown only for a favourite tournament. Turning off the
                // favourite hides it whatever the notification flag holds.
                if (IsFavorite)
                {
                    TournamentProfilePageHeader.NotificationIcon.IsVisible = true;
                    TournamentProfilePageHeader.NotificationIcon.Source = (ImageSource)(_notificationsOn
                ? Application.Current.Resources["AlarmIconSelectWhite"]
                : Application.Current.Resources["AlarmIconWhite"]);
                }
                else
                {
                    TournamentProfilePageHeader.NotificationIcon.IsVisible = false;
                }

            }
        }
        /// <summary>
        /// Header controls found by name in LoadNavigationMenu. They stay null until the control
        /// template has been applied.
        /// </summary>
        Grid OverViewGrid;
        Button BackIcon;
        Button TicketButton;
        Button WebsiteButton;
        BoxView Separtor;
        BoxView VignetteTransparencyBoxView;
        CachedImage TournamentImg;
        ImageButton favButton;
        ImageButton notificationBtn;
        Label TournamentCityName;
        AssociationType AssociationType;
        /// <summary>
        /// The first switch's state, saved when the alert popup opens. Closing without saving puts
        /// this value back, undoing toggles that were already written to the switch row.
        /// </summary>
        private bool SwitchState1;

        #endregion Header Variables

        #region Constrcutor

        public TournamentProfilePage()
        {

            // InitializeComponent must run before the tab bar is used, because the tab bar field
            // is found when the template is applied.
            InitializeComponent();
            TournamentProfileService = ServiceLocator.Instance.Resolve<ITournamentService>();
            NotificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            FavouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            TournamentNotifications = QUATEZOMenuGenerator.TournamentNotificationsSwitchLinks();
            ChallengerVideosService = ServiceLocator.Instance.Resolve<IChallengerTvService>();
            ChallengerTvMatches = new List<ChallengerTvMatch>();
            tabBarControl.ItemsSource = QUATEZOMenuGenerator.RaceTypesTabs();
            // The first tab, slot 0, is the default, so tabbed sections start on their singles
            // lists.
            _currentTab = QUATEZOMenuGenerator.RaceTypesTabs()[0];
        }

        public TournamentProfilePage(TournamentProfileNP tournamentProfileParams)
                    : this()
        {
            // Null parameters leave year and id at 0 and skip all association setup, so the
            // tournament type and header colours keep their defaults.
            if (tournamentProfileParams == null)
            {
                return;
            }
            _eventYear = tournamentProfileParams.EventYear;
            _eventId = Convert.ToInt32(tournamentProfileParams.EventId);
            var association = tournamentProfileParams.AssociationType;
            // Only QUATEZO maps to the Tour type. Any other association is sent to the service as
            // LORVOTIX.
            this.TournamentType =
            association.Equals(AssociationType.QUATEZO) ? TournamentType.Tour : TournamentType.LORVOTIX;
            // One chained assignment gives the same association to the field, the header template
            // and the ad control, so all three agree.
            AssociationType = TournamentProfilePageHeader.CurrentAssociationType = AdControlName.AssociationType = tournamentProfileParams.AssociationType;
            // The filter bar's background, separator colour and sponsor image are each chosen from
            // QUATEZO or LORVOTIX resources by the same association test.
            NavFilterControl.GridBackgroundColor = AssociationType.Equals(AssociationType.QUATEZO) ? (Color)Application.Current.Resources["QUATEZOPrimaryColor"] : (Color)Application.Current.Resources["LORVOTIXPrimaryColor"];

            NavFilterControl.SeparatorColor = AssociationType.Equals(AssociationType.QUATEZO) ? Color.FromHex("#122f42") : Color.FromHex("#7f1fff");
            SponsorLogo.Source = AssociationType.Equals(AssociationType.QUATEZO) ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
            if (tournamentProfileParams.EventDisplayName != null)
                _showFilterMenus = !(tournamentProfileParams.EventDisplayName.Contains("Davis Cup") && !tournamentProfileParams.EventDisplayName.Contains("Finals"));

            if (!_showFilterMenus)
                NavFilterControl.DisbableMenuClick = true;
        }

        // Data Loading
        private async void OnRefreshViewRefreshing(object sender, EventArgs e)
        {
            // A refresh reloads the section on screen, so it hides any message and open error
            // popup before loading.
            ActivityIndicator.ShowMessage = false;
            CloseErrorPopup();

            if (sender is RefreshView RefreshViewName)
            {
                // IsRefreshing is set to true before the reload. Each load method reads that flag
                // to skip its cache and the skeleton state, so the refresh always fetches fresh
                // data.
                RefreshViewName.IsRefreshing = true;
                // A null sender tells OnMenuItemChange to reload the current section and not to
                // switch sections.
                await OnMenuItemChange(null);
                RefreshViewName.IsRefreshing = false;
            }
            else if (sender is ListView listView)
            {
                // A list view has already set its own refresh flag, so the flag is only cleared
                // once the reload is done.
                await OnMenuItemChange(null);
                listView.IsRefreshing = false;
            }
        }

        #endregion Constructor

        #region Base Page Method
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The loading state stays on for the whole first load and is set back to None once the
            // section and the app link are ready.
            stateLayoutManager.CurrentState = LayoutState.Loading;
            // The first appearance builds a filter control preset to the overview and loads it.
            // Later appearances, such as returning from a pushed page, reload the current section
            // so that favourite and cache states are read again.
            if (filtercontrol == null)
            {
                filtercontrol = new FilterTextHeaderControl();
                filtercontrol.SelectedItem = new QUATEZOCheckMenuItem();
                filtercontrol.SelectedItem.Key = "Over";
                filtercontrol.SelectedItem.Title = AppResources.Overview;
                await OnMenuItemChange(filtercontrol);
            }
            else
            {
                await OnMenuItemChange(null);
            }
            // Built after the load so the link title, description and flag thumbnail come from the
            // overview data. Before any overview exists, they fall back to empty text and the
            // missing image.
            appLink = GetAppLink();
            if (appLink != null) appLink.IsLinkActive = true;
            Application.Current.AppLinks.RegisterLink(appLink);
            stateLayoutManager.CurrentState = LayoutState.None;
            // Once loaded, the skeleton layout is hidden and the ad stack is shown.
            this.StateStackLayout.IsVisible = false;
            this.AdStack.IsVisible = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving the page only turns the link off; the link built in OnAppearing is not
            // removed here.
            if (appLink != null) appLink.IsLinkActive = false;
        }

        private AppLinkEntry GetAppLink()
        {
            // Title falls back to empty text. The description joins a label with the website, so a
            // null website leaves only the label. An empty flag id uses the file "missing.png".
            AppLinkEntry link = new AppLinkEntry
            {
                Title = TournamentProfileOverview?.Data?.Tournament?.EventDisplayName != null
                    ? TournamentProfileOverview.Data.Tournament.EventDisplayName
                    : "",
                Description = "website : " + TournamentProfileOverview?.Data?.Tournament?.Website,
                IsLinkActive = true,
                Thumbnail = string.IsNullOrEmpty(TournamentProfileOverview?.Data?.Tournament?.EventCountryFlagResourceId)
                        ? "missing.png"
                        : TournamentProfileOverview?.Data?.Tournament?.EventCountryFlagResourceId
            };
            // The string thumbnail is read as a file image source. A file name shorter than 3
            // characters, such as "ab", is also replaced by the missing image.
            if (((FileImageSource)link.Thumbnail).File.Length < 3)
            {
                link.Thumbnail = "missing.png";
            }
            // iOS and other platforms get different URI forms. Both end with the event year and
            // the event id, so the link names one edition of one tournament.
            if (Device.RuntimePlatform == "iOS")
            {
                link.AppLinkUri = new Uri("www.sportsapp.example://Tournament//" + _eventYear + "//" + _eventId);
            }
            else
            {
                link.AppLinkUri = new Uri("http://www.sportsapp.example/Tournament//" + _eventYear + "//" + _eventId);
            }
            return link;
        }

        #endregion Base Page Method

        #region Nav Header

        protected override void OnApplyTemplate()
        {
            // The header template exists only once the control template is applied, so all header
            // lookups and handler hookups run from here.
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            // Every control below is looked up by its name in the header template, so renaming an
            // element in the XAML breaks these lookups.
            Grid templateGrid = GetTemplateChild("controlTemplateGrid") as Grid;
            TournamentProfilePageHeader = templateGrid.FindByName<TournamentProfilePageHeaderTemplate>("TournamentProfilePageHeaderTemplateName");
            StateStackLayout = templateGrid?.FindByName<StackLayout>("SkeletonViewName");
            StateStackLayout.BindingContext = stateLayoutManager;
            BackIcon = TournamentProfilePageHeader.FindByName<Button>("CloseBtn");
            // Back is disabled until the overview load's finally block enables it. That stops back
            // press from tearing down the page while the first load is still running.
            BackIcon.IsEnabled = false;
            BackIcon.Clicked += OnBackIconClicked;

            TicketButton = TournamentProfilePageHeader.FindByName<Button>("TicketButtonName");
            TicketButton.Clicked += OnTicketsSelectedTapped;

            WebsiteButton = TournamentProfilePageHeader.FindByName<Button>("WebsiteButtonName");
            WebsiteButton.Clicked += OnWebsiteSelectedTapped;
            Separtor = TournamentProfilePageHeader.FindByName<BoxView>("SepartorName");
            favButton = TournamentProfilePageHeader.FindByName<ImageButton>("FavoriteImageName");
            favButton.Clicked += FavoriteIcon_Tapped;
            notificationBtn = TournamentProfilePageHeader.FindByName<ImageButton>("NotificationImageName");
            notificationBtn.Clicked += NotificationIconTap_Tapped;
            NavFilterControl = TournamentProfilePageHeader.FindByName<FilterTextHeaderControl>("NavFilterControl");
            TournamentCityName = TournamentProfilePageHeader.FindByName<Label>("SubTitle");
            VignetteTransparencyBoxView = TournamentProfilePageHeader.FindByName<BoxView>("VignetteTransparencyBottomLayerName");
            tabBarControl = TournamentProfilePageHeader.FindByName<PageTabBarViewTemplate>("tabBarControlName");
            tabBarControl.ItemTapped += OnTabMenuItemTapped;

            OverViewGrid = TournamentProfilePageHeader.FindByName<Grid>("OverViewGridName");

            NavFilterControl.filterPopupTheme = FilterPopupTheme.Colored;
            SponsorLogo = TournamentProfilePageHeader.FindByName<CachedImage>("SponsorLogoName");
            TournamentImg = TournamentProfilePageHeader.FindByName<CachedImage>("TournamentImgName");
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var height = mainDisplayInfo.Height / mainDisplayInfo.Density;
            // The filter list is half the screen height in device-independent units. For example,
            // 2400 pixels at density 3 gives 800, and 800 - 800 / 2 = 400.
            NavFilterControl.ListHeight = (int)height - (int)height / 2;
        }

        private void OnBackIconClicked(object sender, EventArgs e)
        {
            OnBackPress();
        }

        private async void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            // The filter control itself is the sender, so OnMenuItemChange reads the chosen key
            // from its selected item.
            await OnMenuItemChange(sender);
        }

        private void HideCurrentMenu()
        {
            try
            {
                // All three header parts are hidden first, and each section case in
                // OnMenuItemChange shows again only the parts it uses.
                OverViewGrid.IsVisible = Separtor.IsVisible = tabBarControl.IsVisible = false;
                switch (CurrentMenuItem)
                {
                    case "Over":
                        // The section is removed only if it is still in the grid. Its Remove
                        // method then detaches its handlers and sets the field to null, so the
                        // next visit builds a new view.
                        if (OverviewTabSection != null && mainGrid.Children.Contains(OverviewTabSection))
                        {
                            mainGrid.Children.Remove(OverviewTabSection);
                            RemoveOverViewEvents();
                        }
                        break;
                    case "WhoPlayed":
                        if (WhoPlayedTabSection != null && mainGrid.Children.Contains(WhoPlayedTabSection))
                        {
                            mainGrid.Children.Remove(WhoPlayedTabSection);
                            RemoveWhoPlayedEvents();
                        }
                        break;
                    case "PastChampions":
                        if (PastChampionsTabSection != null && mainGrid.Children.Contains(PastChampionsTabSection))
                        {
                            mainGrid.Children.Remove(PastChampionsTabSection);
                            RemovePastChampionEvents();
                        }
                        break;
                    case "Seeds":
                        if (SeedsTabSection != null && mainGrid.Children.Contains(SeedsTabSection))
                        {
                            mainGrid.Children.Remove(SeedsTabSection);
                            RemoveSeedsEvents();
                        }
                        break;
                    case "PrizeMoney":
                        if (PointsPrizeMoneyTabSection != null && mainGrid.Children.Contains(PointsPrizeMoneyTabSection))
                        {
                            mainGrid.Children.Remove(PointsPrizeMoneyTabSection);
                            RemovePrizeMoneyEvents();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors here are only tracked, so a failed teardown never stops the switch to the
                // next section.
                telemetryService.TrackException(ex);
            }
        }

        private async Task OnMenuItemChange(object sender)
        {
            try
            {
                // A non-null sender is a new menu choice: the header filter text is updated first,
                // and choosing the section already on screen returns before anything reloads.
                if (sender != null)
                {
                    filtercontrol = sender as FilterTextHeaderControl;
                    NavFilterControl.FilterValue = filtercontrol.SelectedItem.Title;
                    if (CurrentMenuItem == filtercontrol.SelectedItem.Key)
                        return;
                    // The old section is removed before the key changes, because HideCurrentMenu
                    // switches on CurrentMenuItem.
                    HideCurrentMenu();
                }
                ActivityIndicator.ShowMessage = false;
                // With a null sender, the key comes from the stored filter control. This reloads
                // the same section, as during refresh or on appearing again.
                CurrentMenuItem = filtercontrol.SelectedItem.Key;
                switch (CurrentMenuItem)
                {
                    case "Over":
                        // The overview is added hidden and shown only after its data load, so a
                        // half-filled overview never appears.
                        if (OverviewTabSection == null)
                        {
                            OverviewTabSection = new TournamentProfileOverviewTemplate
                            {
                                Org = TournamentType.ToString()
                            };
                            mainGrid.Children.Add(OverviewTabSection);
                            Grid.SetRow(OverviewTabSection, 2);
                            OverviewTabSection.IsVisible = false;
                            AddOverViewEvents();
                        }
                        await LoadTournamentProfileOverviewData();
                        VignetteTransparencyBoxView.IsVisible = false;
                        // The header image height depends on the section: 207 for the overview,
                        // 135 for who played, and 183 for the three tabbed sections.
                        TournamentImg.HeightRequest = 207;
                        if (OverviewTabSection != null)
                        {
                            OverviewTabSection.IsVisible = true;
                        }
                        // Each section logs one screen view whose name is built from the
                        // association, the tournament name, the event id and the section.
                        telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}/TournamentProfile/{tournament?.EventDisplayName}/{_eventId}/Overview");
                        break;
                    case "WhoPlayed":
                        Separtor.IsVisible = true;
                        TournamentImg.HeightRequest = 135;
                        if (WhoPlayedTabSection == null)
                        {
                            WhoPlayedTabSection = new TournamentProfileWhoPlayedTemplate
                            {
                                Org = AssociationType.ToString()
                            };
                            Grid.SetRow(WhoPlayedTabSection, 2);
                            mainGrid.Children.Add(WhoPlayedTabSection);
                            AddWhoPlayedEvents();
                        }
                        await LoadTournamentProfileWhoPlayedData();
                        VignetteTransparencyBoxView.IsVisible = false;

                        telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}TournamentProfile/{tournament?.EventDisplayName}/{_eventId}/WhoPlayed");
                        break;
                    case "PastChampions":
                        TournamentImg.HeightRequest = 183;
                        // Only past champions, seeds and prize money have singles and doubles
                        // tabs, so only they show the tab bar.
                        tabBarControl.IsVisible = true;
                        // The vignette is shown only when the header has a tournament image to
                        // shade.
                        VignetteTransparencyBoxView.IsVisible = !string.IsNullOrEmpty(TournamentProfilePageHeader.TournamentImg);
                        if (PastChampionsTabSection == null)
                        {
                            PastChampionsTabSection = new TournamentProfilePastChampionsTemplate
                            {
                                Org = AssociationType.Equals(AssociationType.QUATEZO) ? "QUATEZO" : "LORVOTIX"
                            };
                            Grid.SetRow(PastChampionsTabSection, 2);
                            mainGrid.Children.Add(PastChampionsTabSection);
                            AddPastChampionEvents();
                        }
                        // Past champions are loaded through OnTabChange, which fetches the list
                        // for the remembered tab slot.
                        await OnTabChange(_currentTab);
                        telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}TournamentProfile/{tournament?.EventDisplayName}/{_eventId}/PastChampions");

                        break;
                    case "Seeds":
                        tabBarControl.IsVisible = true;
                        TournamentImg.HeightRequest = 183;
                        VignetteTransparencyBoxView.IsVisible = !string.IsNullOrEmpty(TournamentProfilePageHeader.TournamentImg);
                        if (SeedsTabSection == null)
                        {
                            SeedsTabSection = new TournamentProfileSeedsTemplate
                            {
                                Org = AssociationType.Equals(AssociationType.QUATEZO) ? "QUATEZO" : "LORVOTIX"
                            };
                            Grid.SetRow(SeedsTabSection, 2);
                            mainGrid.Children.Add(SeedsTabSection);
                            AddSeedsEvents();
                        }
                        // Seeds are fetched first, and then OnTabChange picks the singles or
                        // doubles list from the cached data for the current slot.
                        await LoadSeeds();
                        await OnTabChange(_currentTab);
                        telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}TournamentProfile/{tournament?.EventDisplayName}/{_eventId}/Seeds");
                        break;
                    case "PrizeMoney":
                        tabBarControl.IsVisible = true;
                        TournamentImg.HeightRequest = 183;
                        VignetteTransparencyBoxView.IsVisible = !string.IsNullOrEmpty(TournamentProfilePageHeader.TournamentImg);

                        if (PointsPrizeMoneyTabSection == null)
                        {
                            PointsPrizeMoneyTabSection = new TournamentProfilePointsPrizeMoneyTemplate();

                            Grid.SetRow(PointsPrizeMoneyTabSection, 2);
                            mainGrid.Children.Add(PointsPrizeMoneyTabSection);
                            AddPrizeMoneyEvents();
                        }
                        // As with seeds, the data is fetched first and OnTabChange then shows the
                        // list for the current slot.
                        await LoadPointsPrizeMoney();
                        await OnTabChange(_currentTab);
                        telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}TournamentProfile/{tournament?.EventDisplayName}/{_eventId}/PointsandPrizeMoney");
                        break;
                }

            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        private async Task OnTabChange(SmartTabItem smartTabItem)
        {
            // Slot 0 shows singles data and slot 1 shows doubles data. Any other slot changes
            // nothing.
            switch (smartTabItem.Slot)
            {
                case 0:
                    switch (CurrentMenuItem)
                    {
                        case "Seeds":
                            // Seeds and prize money only read their cached responses here, and
                            // ShowAlert turns the empty-list message on or off. Past champions
                            // fetch through LoadPastChampions.
                            SeedsTabSection.SeedsList = TournamentProfileSeeds?.Singles;
                            // With a null seeds object or singles list the comparison is false, so
                            // the alert is shown.
                            SeedsTabSection.HasSeedList = TournamentProfileSeeds?.Singles?.Count > 0;
                            ShowAlert(SeedsTabSection.HasSeedList, AppResources.TournamentProfileSeedsVisibiltyAlert);
                            break;
                        case "PrizeMoney":
                            PointsPrizeMoneyTabSection.PointPrizeList = PointAndPrizeMoneyData?.Singles;
                            PointsPrizeMoneyTabSection.HasPointPrizeList = PointAndPrizeMoneyData?.Singles.Count > 0;
                            ShowAlert(PointsPrizeMoneyTabSection.HasPointPrizeList, AppResources.TournamentProfilePrizemoneyVisibiltyAlert);
                            break;
                        case "PastChampions":
                            await LoadPastChampions(AppResources.Singles);
                            break;
                        default:
                            break;
                    }

                    break;
                case 1:
                    switch (CurrentMenuItem)
                    {
                        case "Seeds":
                            SeedsTabSection.SeedsList = TournamentProfileSeeds?.Doubles;
                            SeedsTabSection.HasSeedList = TournamentProfileSeeds?.Doubles?.Count > 0;
                            ShowAlert(SeedsTabSection.HasSeedList, AppResources.TournamentProfileSeedsVisibiltyAlert);
                            break;
                        case "PrizeMoney":
                            PointsPrizeMoneyTabSection.PointPrizeList = PointAndPrizeMoneyData?.Doubles;
                            PointsPrizeMoneyTabSection.HasPointPrizeList = PointAndPrizeMoneyData?.Doubles.Count > 0;
                            ShowAlert(PointsPrizeMoneyTabSection.HasPointPrizeList, AppResources.TournamentProfilePrizemoneyVisibiltyAlert);
                            break;
                        case "PastChampions":
                            await LoadPastChampions(AppResources.Doubles);
                            break;
                        default:
                            break;
                    }

                    break;
            }
        }

        private async void OnTabMenuItemTapped(object sender, PageTabEventArgs e)
        {
            // The tab is stored before loading, so a later section switch opens on this slot.
            _currentTab = e.SmartTabItem;
            await OnTabChange(e.SmartTabItem);

        }

        private void ShowAlert(bool hasListItems, string alertMsg)
        {
            // A false flag puts up an information message with the given text. A true flag hides
            // any message still showing from an earlier tab or section.
            if (!hasListItems)
            {
                ActivityIndicator.Message = alertMsg;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
            }
            else
            {
                ActivityIndicator.ShowMessage = false;
            }
        }

        #endregion Nav Header

        #region Over View

        private void AddOverViewEvents()
        {
            // Each += here has a matching -= in RemoveOverViewEvents. A handler added without its
            // pair would keep firing from a discarded section.
            OverviewTabSection.Refreshing += OnRefreshViewRefreshing;
            OverviewTabSection.FavoriteImageNameTapped += FavoriteIcon_Tapped;
            OverviewTabSection.NotificationImageNameTapped += NotificationIconTap_Tapped;
            OverviewTabSection.ResultsSelectedTapped += OnResultsSelectedTapped;
            OverviewTabSection.DrawsSelectedTapped += OnDrawsSelectedTapped;
            OverviewTabSection.FullProfileSelectedTapped += OnFullProfileSelectedTapped;
            OverviewTabSection.SocialLinkSelectedTapped += OnSocialLinkSelected;
            OverviewTabSection.VideoArticleSelectedTapped += OnVideoArticleSelectedTapped;
            OverviewTabSection.ChallengerVideoTapped += OnChallengerVideoTapped;
            OverviewTabSection.WebsiteSelectedTapped += OnWebsiteSelectedTapped;
            OverviewTabSection.TicketsSelectedTapped += OnTicketsSelectedTapped;
        }

        private void RemoveOverViewEvents()
        {
            OverviewTabSection.Refreshing -= OnRefreshViewRefreshing;
            OverviewTabSection.FavoriteImageNameTapped -= FavoriteIcon_Tapped;
            OverviewTabSection.NotificationImageNameTapped -= NotificationIconTap_Tapped;
            OverviewTabSection.ResultsSelectedTapped -= OnResultsSelectedTapped;
            OverviewTabSection.DrawsSelectedTapped -= OnDrawsSelectedTapped;
            OverviewTabSection.FullProfileSelectedTapped -= OnFullProfileSelectedTapped;
            OverviewTabSection.SocialLinkSelectedTapped -= OnSocialLinkSelected;
            OverviewTabSection.VideoArticleSelectedTapped -= OnVideoArticleSelectedTapped;
            OverviewTabSection.ChallengerVideoTapped -= OnChallengerVideoTapped;
            OverviewTabSection.WebsiteSelectedTapped -= OnWebsiteSelectedTapped;
            OverviewTabSection.TicketsSelectedTapped -= OnTicketsSelectedTapped;
            // The overview section is also disposed, which the other sections' Remove methods do
            // not do.
            OverviewTabSection.Dispose();
            OverviewTabSection = null;
        }

        private async void NotificationIconTap_Tapped(object sender, EventArgs e)
        {
            // Saves the first switch state so that closing without saving can restore it.
            SwitchState1 = TournamentNotifications[0].SwitchState;
            // The calendar entry must exist, so the alert icon works only after an overview load.
            tournament.IsFavorite = IsFavorite;
            _selectedEventInfo = tournament;
            // Background clicks do not close the popup, so it closes through its own close or save
            // actions or through back press, and those paths run the close handlers.
            NotificationPopup = new NotificationPopupControl()
            {
                CloseWhenBackgroundIsClicked = false,
                BackgroundInputTransparent = false,
                NotificationHeaderTitle = this.TournamentProfileOverview.Data.Tournament.ScDisplayName + " Alerts",
                NotificationListHeight = 200
            };
            NotificationPopup.SwitchToggled += NotificationPopup_SwitchToggled;
            NotificationPopup.NotificationItemsList = TournamentNotifications;
            NotificationPopup.NotificationPopupCloseTapped += NotificationPopup_NotificationPopupCloseTapped;
            NotificationPopup.SaveNotificationPopupCloseTapped += NotificationPopup_SaveNotificationPopupCloseTapped;
            await PopupNavigation.Instance.PushAsync(NotificationPopup, true);
            // Sent after the popup is pushed, not after saving, so listeners get the message each
            // time the popup opens.
            MessagingCenter.Send<string>("Update Favorite Tournament", "UpdateFavoriteTournaments");
        }

        private void NotificationPopup_SwitchToggled(object sender, EventArgs e)
        {
            // Copies each toggle into its switch row at once. That is why cancelling has to
            // restore the saved state.
            if ((sender as QUATEZOSwitchView).BindingContext is QUATEZOSwitch item)
            {
                item.SwitchState = (sender as QUATEZOSwitchView).SwitchState;
            }
        }

        private void NotificationPopup_NotificationPopupCloseTapped(object sender, EventArgs e)
        {
            // Both handlers are detached whether the popup was cancelled or saved, so the other
            // action cannot also run for this popup.
            NotificationPopup.NotificationPopupCloseTapped -= NotificationPopup_NotificationPopupCloseTapped;
            NotificationPopup.SaveNotificationPopupCloseTapped -= NotificationPopup_SaveNotificationPopupCloseTapped;
            TournamentNotifications[0].SwitchState = SwitchState1;
        }

        private async void NotificationPopup_SaveNotificationPopupCloseTapped(object sender, EventArgs e)
        {
            try
            {
                NotificationPopup.NotificationPopupCloseTapped -= NotificationPopup_NotificationPopupCloseTapped;
                NotificationPopup.SaveNotificationPopupCloseTapped -= NotificationPopup_SaveNotificationPopupCloseTapped;

                // Stored settings exist only for saved favourite tournaments. With none found, the
                // toggles are kept in the rows but nothing is saved or subscribed.
                TournamentSettings settings = FavouriteService.GetFavoriteTournamentSettings(tournament.EventId);
                if (TournamentNotifications != null && settings != null)
                {
                    // The old settings are copied before the change so that unsubscribing can work
                    // out the channels from the old selection.
                    TournamentSettings currentSettings = new TournamentSettings()
                    {
                        TournamentDetails = settings.TournamentDetails,
                        Notifications = settings.Notifications
                    };

                    // Only the news and highlights choice is carried into the new settings. An
                    // unchanged choice returns before anything is written.
                    TournamentNotifications temp = new TournamentNotifications()
                    {
                        NewsHighlights = TournamentNotifications[0].SwitchState
                    };

                    if (temp.NewsHighlights == settings.Notifications.NewsHighlights)
                        return;
                    TournamentSettings updatedSettings = new TournamentSettings()
                    {
                        TournamentDetails = _selectedEventInfo,
                        Notifications = temp
                    };
                    FavouriteService.ModifyFavoriteTournament(updatedSettings);
                    NotificationsOn = updatedSettings.Notifications.NewsHighlights;

                    // Turning alerts on for a favourite re-syncs every subscribed channel and
                    // shows a success message. Turning them off unsubscribes only this
                    // tournament's selected channels.
                    if (NotificationsOn && IsFavorite)
                    {
                        await NotificationService.SetSubscriptions(FavouriteService.GetSubscribedChannels());
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.TournamentFavouriteMsg, false);
                    }
                    else if (IsFavorite && !NotificationsOn)
                    {
                        await NotificationService.UnSubscribeToChannels(FavouriteService.FindTournamentChannelsUserSelected(currentSettings).ToArray());
                    }

                }
            }
            catch (Exception Ex)
            {
                telemetryService.TrackException(Ex);
            }
        }

        private async Task LoadTournamentProfileOverviewData()
        {
            try
            {
                // The page spinner is used only when the refresh view is not spinning, so the two
                // never show together.
                ActivityIndicator.IsBusy = !OverviewTabSection.RefreshViewName.IsRefreshing;
                // The service is called when there is no cache or a pull-to-refresh is running.
                // Otherwise the cached response feeds the UI below.
                if (TournamentProfileOverview == null || OverviewTabSection.RefreshViewName.IsRefreshing)
                {
                    var tournamentProfileOverview = await TournamentProfileService.GetTournamentProfileOverview(_eventYear, _eventId, TournamentType);
                    // The "UC" type, matched without regard to case, hides the header sponsor
                    // image and gives the ad control the "UC" event type.
                    if (string.Compare(tournamentProfileOverview.Data.Tournament.EventType, "UC", true) == 0)
                    {
                        AdControlName.EventType = "UC";
                        TournamentProfilePageHeader.HideSponsorImage = true;
                    }
                    // Only a "ch" event type, in any case, fetches challenger video matches.
                    if (tournamentProfileOverview?.Data?.Tournament?.EventType != null && tournamentProfileOverview.Data.Tournament.EventType.ToLower().Equals("ch"))
                    {
                        var challengerMatchResponse = await ChallengerVideosService.GetChallengerTournamentsAsync();
                        if (challengerMatchResponse?.Data?.ChallengerTvMatches != null && challengerMatchResponse.Data.ChallengerTvMatches.Any())
                        {
                            ChallengerTvMatches = challengerMatchResponse?.Data?.ChallengerTvMatches?.ToList();
                        }
                    }
                    // A response without data or tournament shows the empty message and returns
                    // early, leaving the earlier cache, buttons and header as they were.
                    if (tournamentProfileOverview?.Data != null && tournamentProfileOverview?.Data?.Tournament != null)
                    {
                        TournamentProfileOverview = tournamentProfileOverview;
                        TournamentProfileOverview.Data.Tournament.TournamentType = this.TournamentType;
                        // A name containing "LORVOTIX Final" forces EventType to "LORVOTIX". That
                        // value flows into the calendar entry, the nav items and the score pages.
                        TournamentProfileOverview.Data.Tournament.EventType = (!string.IsNullOrEmpty(TournamentProfileOverview.Data.Tournament.ScDisplayName) && TournamentProfileOverview.Data.Tournament.ScDisplayName.Contains("LORVOTIX Final", StringComparison.CurrentCultureIgnoreCase))
                            ? "LORVOTIX"
                            : TournamentProfileOverview.Data.Tournament.EventType;
                        // Missing draw start or end dates become the current time in this calendar
                        // entry. TournamentStatus still reads the original nullable dates.
                        this.tournament = new TournamentCalendar()
                        {
                            EventId = TournamentProfileOverview.Data.Tournament.EventId,
                            EventDisplayName = TournamentProfileOverview.Data.Tournament.ScDisplayName,
                            EventType = TournamentProfileOverview.Data.Tournament.EventType,
                            EventLevel = TournamentProfileOverview.Data.Tournament.EventLevel,
                            TournamentDisplayDate = TournamentProfileOverview.Data.Tournament.TournamentDisplayDate,
                            MainDrawStartDate = TournamentProfileOverview.Data.Tournament.MainDrawStartDate ?? DateTime.Now,
                            PlayEndDate = TournamentProfileOverview.Data.Tournament.PlayEndDate ?? DateTime.Now,
                            Location = TournamentProfileOverview.Data.Tournament.Location,
                            IsFavorite = IsFavorite


                        };
                        _isTeamEvent = TournamentProfileOverview.Data.Tournament.IsTeamEvent;
                    }
                    else
                    {

                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        return;
                    }
                    tournamentProfileOverview = null;
                }
                // Runs for both fresh and cached data, so the section and header are filled again
                // on every visit to the overview.
                OverviewTabSection.SetOverviewContent(TournamentProfileOverview.Content, ChallengerTvMatches, _eventId);
                OverviewTabSection.SetTournament(TournamentProfileOverview.Data.Tournament);
                TournamentProfilePageHeader.SetTournament(TournamentProfileOverview.Data.Tournament);

                // A missing or empty logo leaves the header logo unset.
                if (!string.IsNullOrEmpty(TournamentProfileOverview.Content?.TournamentDetails?.SponsorLogo))
                {
                    // QUATEZO logos are relative paths joined to the image base URL. LORVOTIX
                    // logos are used as given, but any URL containing "placeholder" is dropped.
                    TournamentProfilePageHeader.TournamentLogoImage = AssociationType is AssociationType.QUATEZO ? $"{App.CurrentSettings.BaseImageUrl}/{TournamentProfileOverview.Content?.TournamentDetails?.SponsorLogo}" : TournamentProfileOverview.Content?.TournamentDetails?.SponsorLogo ?? "";
                    if (AssociationType == AssociationType.LORVOTIX)
                    {
                        TournamentProfilePageHeader.TournamentLogoImage = TournamentProfileOverview.Content.TournamentDetails.SponsorLogo.Contains("placeholder") ? string.Empty : TournamentProfileOverview.Content?.TournamentDetails?.SponsorLogo ?? "";
                    }
                }
                // LORVOTIX images are set only when present and free of "placeholder". Otherwise
                // the header keeps its earlier image value.
                if (AssociationType is AssociationType.QUATEZO)
                {
                    TournamentProfilePageHeader.TournamentImg = $"{App.CurrentSettings.BaseImageUrl}/{TournamentProfileOverview.Content?.TournamentDetails?.TournamentImage}";
                }
                else if (AssociationType == AssociationType.LORVOTIX)
                {
                    if (!string.IsNullOrEmpty(TournamentProfileOverview.Content?.TournamentDetails?.TournamentImage))
                        TournamentProfilePageHeader.TournamentImg = TournamentProfileOverview.Content.TournamentDetails.TournamentImage.Contains("placeholder") ? string.Empty : TournamentProfileOverview.Content?.TournamentDetails?.TournamentImage ?? "";
                }
                // The ticket and website buttons are enabled only when their URL is present. Their
                // handlers check the same URLs again.
                TicketButton.IsEnabled = !string.IsNullOrEmpty(TournamentProfileOverview.Data?.Tournament?.TicketUrl);
                WebsiteButton.IsEnabled = !string.IsNullOrEmpty(TournamentProfileOverview.Data?.Tournament?.Website);
                NavFilterControl.FlagImageSource = TournamentProfileOverview.Data.Tournament.EventCountryFlagResourceId;
                NavFilterControl.FilterHeaderTitle = TournamentProfileOverview.Data.Tournament.Location.EventCity?.ToUpper();
                NavFilterControl.SubTitlehHeaderName = TournamentProfileOverview.Data.Tournament.EventDisplayName;
                NavFilterControl.ShowHeaderSubTitleStack = true;

                // The menu items are built once, from the first loaded event type and
                // who-is-playing flag. Later reloads keep them.
                if (NavFilterControl.ItemsSource == null)
                {
                    NavFilterControl.ItemsSource = QUATEZOMenuGenerator.TournamentNavItems(TournamentProfileOverview.Data.Tournament.EventType, TournamentProfileOverview.Content?.TournamentDetails?.IsWhoIsPlayingEnabled, AssociationType);
                }

                // Favourite and notification state are read from the store on every load, so
                // changes made on other pages show up when the page is reached again. IsFavorite
                // is set first because the NotificationsOn setter reads it.
                IsFavorite = FavouriteService.IsFavoriteTournament(TournamentProfileOverview.Data.Tournament.EventId);
                NotificationsOn = FavouriteService.IsTournamentNotificationOn(TournamentProfileOverview.Data.Tournament.EventId);
                GetFavTournamentSettings();
                // For example, level "Challenger" or "ch" gives 2, and any other level, or a
                // missing level, gives 1.
                TypeOfTournament = string.Compare(TournamentProfileOverview.Data.Tournament.EventLevel, "challenger", true) == 0
                || string.Compare(TournamentProfileOverview.Data.Tournament.EventLevel, "CH", true) == 0
                    ? 2
                    : 1;
                // Runs last because it shows or hides the draws and results buttons on the
                // overview section created above.
                TournamentStatus(TournamentProfileOverview.Data.Tournament);
                ActivityIndicator.ShowMessage = false;
                OverviewTabSection.HasTournamentOverview = true;
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                // Back is enabled here even after a failed load, so the page can always be left.
                BackIcon.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sets the status that the Draws and Results taps read. Comparisons are by date only, and
        /// the start day and the end day count as started.
        /// </summary>
        private void TournamentStatus(TournamentData tournamentData)
        {
            if (!tournamentData.IsSuspended)
            {
                // Dates are compared as whole days. With start day D and end day D+6, day D-1 is
                // NotStarted, days D to D+6 are Started, and day D+7 is Completed. A null date
                // makes its comparison false, so with both dates missing no branch runs and the
                // earlier status and buttons stay.
                if (DateTime.Now.Date < tournamentData.MainDrawStartDate?.Date)
                {
                    _tournamentStatus = SelriTra.Models.Enums.TournamentStatus.NotStarted;
                    OverviewTabSection.SetShowButtons(false);
                }
                else if (DateTime.Now.Date >= tournamentData.MainDrawStartDate?.Date
                    && DateTime.Now.Date <= tournamentData.PlayEndDate?.Date)
                {
                    _tournamentStatus = SelriTra.Models.Enums.TournamentStatus.Started;
                    OverviewTabSection.SetShowButtons(true);
                }
                else if (DateTime.Now.Date > tournamentData.PlayEndDate?.Date)
                {
                    _tournamentStatus = SelriTra.Models.Enums.TournamentStatus.Completed;
                    OverviewTabSection.SetShowButtons(true);
                }
            }
            else
            {
                // A suspended event hides the buttons and keeps the earlier status value.
                OverviewTabSection.SetShowButtons(false);
            }
        }

        public void GetFavTournamentSettings()
        {
            // Settings are looked up by the numeric event id as text. Without stored settings the
            // switch rows are left unchanged, not reset.
            TournamentSettings currentTournament = FavouriteService?.GetFavoriteTournamentSettings(_eventId.ToString());
            if (currentTournament != null)
            {
                foreach (QUATEZOSwitch item in TournamentNotifications)
                {
                    if (item.SwitchType == QUATEZOSwitchType.NewsAndHighlights)
                    {
                        item.SwitchState = currentTournament.Notifications.NewsHighlights;
                    }
                }
            }
        }

        private async void OnDrawsSelectedTapped(object sender, EventArgs e)
        {
            // A running event opens the live scores page on its draws tab. A completed event opens
            // the archive page for this page's year. A not-started event does nothing.
            if (this._tournamentStatus.Equals(SelriTra.Models.Enums.TournamentStatus.Started))
            {
                CurrentTournamentScoresPage currentTournamentScoresPage = new CurrentTournamentScoresPage(new ScoreNP() { EventId = this._eventId.ToString(), TournamentType = (TournamentType)this.TypeOfTournament, JumpTab = ((int)ScoreCategoryType.Draws), EventType = this.tournament.EventType, AssociationType = this.AssociationType }, false);
                await NavigateToAsync(currentTournamentScoresPage);
            }
            else if (this._tournamentStatus.Equals(SelriTra.Models.Enums.TournamentStatus.Completed))
            {
                ScoreNP scoreNP = new ScoreNP()
                {
                    EventId = this._eventId.ToString(),
                    JumpTab = Convert.ToInt32(ArchiveScoreCategoryType.Draws),
                    TournamentType = (TournamentType)this.TypeOfTournament,
                    EventYear = this._eventYear,
                    EventType = this.tournament.EventType,
                    AssociationType = AssociationType
                };
                await NavigateToAsync(new TournamentArchivePage(scoreNP));
            }
        }

        private async void OnResultsSelectedTapped(object sender, EventArgs e)
        {
            // Same choice as the draws handler, but it opens the completed-matches tab. The live
            // page gets no association here.
            if (this._tournamentStatus.Equals(SelriTra.Models.Enums.TournamentStatus.Started))
            {
                CurrentTournamentScoresPage currentTournamentScoresPage = new CurrentTournamentScoresPage(new ScoreNP() { EventId = this._eventId.ToString(), TournamentType = (TournamentType)this.TypeOfTournament, EventType = this.tournament.EventType, JumpTab = ((int)ScoreCategoryType.Completed) }, false);
                await NavigateToAsync(currentTournamentScoresPage);
            }
            else if (this._tournamentStatus.Equals(SelriTra.Models.Enums.TournamentStatus.Completed))
            {
                ScoreNP scoreNP = new ScoreNP()
                {
                    EventId = this._eventId.ToString(),
                    JumpTab = Convert.ToInt32(ArchiveScoreCategoryType.Completed),
                    TournamentType = (TournamentType)this.TypeOfTournament,
                    EventYear = this._eventYear,
                    EventType = this.tournament.EventType,
                    AssociationType = AssociationType
                };
                await NavigateToAsync(new TournamentArchivePage(scoreNP));
            }
        }

        public async void OnVideoArticleSelectedTapped(object sender, EventArgs e)
        {
            // An article gets the tournament's display name before opening the video page. A
            // challenger item opens the match whose event id equals this id padded to four digits,
            // so 451 is matched as "0451"; no match means nothing opens.
            if ((sender as VideoArticleFrame).BindingContext is Article selectedItems)
            {
                selectedItems.TournamentName = this.TournamentProfileOverview.Data.Tournament.ScDisplayName;
                await NavigateToAsync(new VideoDetailPage(selectedItems, this._eventId.ToString(), VideoBy.Tournament, AssociationType));
            }
            else if ((sender as VideoArticleFrame).BindingContext is ChallengerTvMatch)
            {
                var ctvMatchByEventId = ChallengerTvMatches.FirstOrDefault(f => f.EventId == _eventId.ToString().PadLeft(4, '0'));
                if (ctvMatchByEventId != null)
                    await NavigateToAsync(new ChallengerTvDetailPage(ChallengerTvMatches, ctvMatchByEventId, VideoBy.Tournament));
            }

        }

        public async void OnChallengerVideoTapped(object sender, EventArgs e)
        {
            // Opens the tapped challenger match, with the whole list, on the detail page.
            if ((sender as VideoArticleFrame).BindingContext is ChallengerTvMatch selectedChallengerTVMatchFeeds)
            {
                await NavigateToAsync(new ChallengerTvDetailPage(ChallengerTvMatches, selectedChallengerTVMatchFeeds, VideoBy.Tournament));
            }
        }

        public async void OnSocialLinkSelected(object sender, EventArgs e)
        {
            // Taps on items bound to anything other than a social link are ignored.
            if ((sender as ImageButton).BindingContext is EntitySocialLink link)
            {
                await LaunchSocialApp(link);
            }
        }

        private async void OnFullProfileSelectedTapped(object sender, EventArgs e)
        {
            // An empty profile path does nothing. For QUATEZO the site URL, a "/" and the path are
            // joined. For other associations the LORVOTIX tour URL and the path are joined with no
            // separator added.
            if (!string.IsNullOrEmpty(TournamentProfileOverview?.Content?.TournamentDetails?.TournamentProfileUrl))
            {
                // QUATEZO profile URLs join the site URL plus "/", while other associations use
                // the LORVOTIX tour URL as the prefix.
                string urlToShow = $"{(AssociationType != AssociationType.QUATEZO ? App.CurrentSettings.LORVOTIXTourUrl : $"{App.CurrentSettings.SelriTraUrl}/")}{TournamentProfileOverview.Content.TournamentDetails.TournamentProfileUrl}";
                await Browser.OpenAsync(urlToShow, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }

        private async void OnWebsiteSelectedTapped(object sender, EventArgs e)
        {
            // The stored website is passed through the URL wrapper before the browser opens it. An
            // empty website does nothing.
            if (!string.IsNullOrEmpty(TournamentProfileOverview?.Data?.Tournament?.Website))
            {
                await Browser.OpenAsync(UriUtility.WrapUrl(TournamentProfileOverview.Data.Tournament.Website));
            }
        }

        private async void OnTicketsSelectedTapped(object sender, EventArgs e)
        {
            // Works like the website handler, but with the ticket URL.
            if (!string.IsNullOrEmpty(TournamentProfileOverview?.Data?.Tournament?.TicketUrl))
            {
                await Browser.OpenAsync(UriUtility.WrapUrl(TournamentProfileOverview.Data.Tournament.TicketUrl));
            }
        }

        #endregion Over View

        #region Who Played

        public void AddWhoPlayedEvents()
        {
            // Paired with RemoveWhoPlayedEvents, which detaches the same three handlers and sets
            // the field to null.
            WhoPlayedTabSection.Refreshing += OnRefreshViewRefreshing;
            WhoPlayedTabSection.FavoritePlayerSelectedTapped += OnFavoritePlayerSelectedTapped;
            WhoPlayedTabSection.PlayerSelectedTapped += OnPlayerSelectedTapped;
        }
        public void RemoveWhoPlayedEvents()
        {
            WhoPlayedTabSection.Refreshing -= OnRefreshViewRefreshing;
            WhoPlayedTabSection.FavoritePlayerSelectedTapped -= OnFavoritePlayerSelectedTapped;
            WhoPlayedTabSection.PlayerSelectedTapped -= OnPlayerSelectedTapped;
            WhoPlayedTabSection = null;
        }

        private async Task LoadTournamentProfileWhoPlayedData()
        {
            try
            {

                // A non-empty cache that is not being refreshed only runs again through
                // InitFavPlayers, so favourite flags changed elsewhere show without a fetch.
                if (WhoPlayedTabSectionPlayers != null && WhoPlayedTabSectionPlayers.Any() && !WhoPlayedTabSection.RefreshViewName.IsRefreshing)
                {
                    WhoPlayedTabSectionPlayers = FavouriteService.InitFavPlayers(WhoPlayedTabSectionPlayers, AssociationType);
                }
                else
                {
                    // The who-played skeleton is shown only when the refresh view is not spinning.
                    if (!WhoPlayedTabSection.RefreshViewName.IsRefreshing)
                    {
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "WhoPlayed";
                    }
                    TournamentProfileFeaturedWhoPlayed tournamentProfileFeaturedWhoPlayed = await TournamentProfileService.GetTournamentProfileFeaturedWhoPlayed(_eventYear, _eventId, TournamentType);
                    // An empty or missing player list shows the information message and keeps the
                    // earlier cache, which is still given to the section below.
                    if (tournamentProfileFeaturedWhoPlayed?.FeaturedPlayers != null && tournamentProfileFeaturedWhoPlayed.FeaturedPlayers.Any())
                    {
                        WhoPlayedTabSectionPlayers = FavouriteService.InitFavPlayers(tournamentProfileFeaturedWhoPlayed.FeaturedPlayers, AssociationType);
                        ActivityIndicator.ShowMessage = false;
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.TournamentProfilePlayerVisibiltyAlert;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                WhoPlayedTabSection.Players = WhoPlayedTabSectionPlayers;
            }
            catch (Exception ex)
            {

                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                // The custom state name is cleared and the layout goes back to None whether the
                // load worked or failed.
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        private async void OnPlayerSelectedTapped(object sender, EventArgs e)
        {
            // Opens the tapped player's profile for the current association.
            if ((sender as QUATEZOPlayerCardFrame).BindingContext is PlayerInfo selectedItems)
            {
                PlayerProfilePage playerProfilePage = new PlayerProfilePage(selectedItems.PlayerId, AssociationType);
                await NavigateToAsync(playerProfilePage);
            }
        }

        private async void OnFavoritePlayerSelectedTapped(object sender, EventArgs e)
        {
            if ((sender as CachedImage).BindingContext is PlayerInfo playerInfo)
            {
                // When either name part is missing, both are taken from the full name split on
                // spaces. For example, "A B C" gives first name "A" and last name "C".
                if (string.IsNullOrEmpty(playerInfo.FirstName) || string.IsNullOrEmpty(playerInfo.LastName))
                {
                    var nameArr = playerInfo.PlayerName.Split(' ');
                    playerInfo.FirstName = nameArr.FirstOrDefault();
                    playerInfo.LastName = nameArr.LastOrDefault();
                }

                // When the update is refused, the favourite players summary page opens with this
                // player.
                if (!FavouriteService.UpdateFavouritePlayer(playerInfo, AssociationType))
                {
                    await NavigateToAsync(new FavouritePlayersSummaryPage(playerInfo, AssociationType));
                }

                // Subscriptions are synced only after a change that leaves the player a favourite.
                // The message depends on whether the favourite list for this association holds
                // exactly 20 players.
                if (playerInfo.IsFavorite && FavouriteService.IsFavouritesModified())
                {
                    await NotificationService.SetSubscriptions(FavouriteService.GetSubscribedChannels());
                    if (FavouriteService.GetFavoritePlayersList(AssociationType)?.Count == 20)
                    {
                        await OpenErrorPopup(MessageTypes.InformationMsg, $"You can pick one more favorite player ", false);
                    }
                    else
                    {
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.TournamentFavouriteMsg, false);
                    }

                }
            }
        }

        #endregion Who Played

        #region Past Champion

        public void AddPastChampionEvents()
        {
            // Team mode is applied only when the section is created, using the flag from the last
            // overview load.
            if (_isTeamEvent)
            {
                PastChampionsTabSection.IsTeamEvent = true;
            }
            PastChampionsTabSection.Refreshing += OnRefreshViewRefreshing;
            PastChampionsTabSection.PastChampionDrawSelectedTapped += OnPastChampionDrawSelectedTapped;
            PastChampionsTabSection.PastChampionResultSelectedTapped += OnPastChampionResultSelectedTapped;
            PastChampionsTabSection.PastChampionPlayerSelectedTapped += OnPastChampionPlayerSelectedTapped;
            PastChampionsTabSection.PastChampionPartnerSelectedTapped += OnPastChampionPartnerSelectedTapped;
            PastChampionsTabSection.ListSwiped += TabSection_ListSwiped;
        }
        public void RemovePastChampionEvents()
        {
            PastChampionsTabSection.Refreshing -= OnRefreshViewRefreshing;
            PastChampionsTabSection.PastChampionDrawSelectedTapped -= OnPastChampionDrawSelectedTapped;
            PastChampionsTabSection.PastChampionResultSelectedTapped -= OnPastChampionResultSelectedTapped;
            PastChampionsTabSection.PastChampionPlayerSelectedTapped -= OnPastChampionPlayerSelectedTapped;
            PastChampionsTabSection.PastChampionPartnerSelectedTapped -= OnPastChampionPartnerSelectedTapped;
            PastChampionsTabSection.ListSwiped -= TabSection_ListSwiped;
            PastChampionsTabSection = null;
        }

        private async Task LoadPastChampions(string currentTab)
        {
            try
            {
                // The tab label is compared, ignoring case, with the localized singles and doubles
                // labels. Any other label is treated as teams.
                if (string.Compare(currentTab, AppResources.Singles, true) == 0)
                {
                    matchType = MatchType.Singles;
                    // A cached singles list is shown at once. This branch then calls
                    // GetPastChampions in every case, so the shown list is replaced by fresh data.
                    if (_singlesPastChampionList != null && _singlesPastChampionList.Any() && !PastChampionsTabSection.RefreshViewName.IsRefreshing)
                    {
                        PastChampionsTabSection.PastChampionList = _singlesPastChampionList;
                        PastChampionsTabSection.HasPastChampionList = true;
                        ActivityIndicator.ShowMessage = false;
                    }
                    else if (!PastChampionsTabSection.RefreshViewName.IsRefreshing)
                    {
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "PlayerView";
                    }

                    _singlesPastChampionList = await GetPastChampions();
                }
                else if (string.Compare(currentTab, AppResources.Doubles, true) == 0)
                {
                    matchType = MatchType.Doubles;
                    // Doubles are fetched only when there is no cache or a refresh is running. The
                    // list is marked empty first so the skeleton stands alone.
                    if (_doublesPastChampionList != null && _doublesPastChampionList.Any() && !PastChampionsTabSection.RefreshViewName.IsRefreshing)
                    {
                        PastChampionsTabSection.PastChampionList = _doublesPastChampionList;
                        PastChampionsTabSection.HasPastChampionList = true;
                        ActivityIndicator.ShowMessage = false;
                    }
                    else
                    {
                        if (!PastChampionsTabSection.RefreshViewName.IsRefreshing)
                        {
                            PastChampionsTabSection.HasPastChampionList = false;
                            stateLayoutManager.CurrentState = LayoutState.Custom;
                            stateLayoutManager.CustomState = "PlayerView";
                        }

                        _doublesPastChampionList = await GetPastChampions();
                    }
                }
                else
                {
                    matchType = MatchType.Team;
                    if (_teamsPastChampionList != null && _teamsPastChampionList.Any() && !PastChampionsTabSection.RefreshViewName.IsRefreshing)
                    {
                        PastChampionsTabSection.PastChampionList = _teamsPastChampionList;
                        PastChampionsTabSection.HasPastChampionList = true;
                        ActivityIndicator.ShowMessage = false;
                    }
                    else
                    {
                        // A team fetch that finds nothing turns team mode off for this section
                        // instance.
                        _teamsPastChampionList = await GetPastChampions();
                        if (_teamsPastChampionList == null)
                        {
                            PastChampionsTabSection.IsTeamEvent = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        private async Task<List<PastChampion>> GetPastChampions()
        {
            // Reads matchType, which the caller has just set. It asks for the settings' current
            // event year, not the page's event year.
            TournamentPastChampion tournamentPastChampion = await TournamentProfileService.GetTournamentPastChampions(matchType, App.CurrentSettings.CurrentEventYear, _eventId, TournamentType);
            // Found champions fill the section. An empty result shows the information message and
            // sets the section list to null. The return value is the section's list, so the
            // caller's cache gets null and the next visit fetches again.
            if (tournamentPastChampion?.PastChampionList != null && tournamentPastChampion.PastChampionList.Any())
            {
                PastChampionsTabSection.PastChampionList = tournamentPastChampion.PastChampionList;
                ActivityIndicator.ShowMessage = false;
                PastChampionsTabSection.HasPastChampionList = true;
            }
            else
            {
                ActivityIndicator.Message = AppResources.TournamentProfilePastChampionsVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                PastChampionsTabSection.PastChampionList = null;
                PastChampionsTabSection.HasPastChampionList = false;
            }
            return PastChampionsTabSection.PastChampionList;
        }

        public async void OnPastChampionResultSelectedTapped(object sender, EventArgs e)
        {
            if ((sender as Button).BindingContext is PastChampion pastChampion)
            {
                // A champion from the current event year opens the in-app archive on the completed
                // tab. Earlier years open their archive URL in the browser, and nothing happens
                // without one.
                if (pastChampion.EventYear == App.CurrentSettings.CurrentEventYear)
                {
                    ScoreNP scoreNP = new ScoreNP()
                    {
                        EventId = this._eventId.ToString(),
                        TournamentType = (TournamentType)TypeOfTournament,
                        JumpTab = Convert.ToInt32(ArchiveScoreCategoryType.Completed),
                        EventYear = pastChampion.EventYear,
                        AssociationType = AssociationType
                    };
                    await NavigateToAsync(new TournamentArchivePage(scoreNP));
                }
                else if (!string.IsNullOrEmpty(pastChampion.ScRelativeUrlTournamentScoreCentreArchiveUri))
                {
                    string urlToShow = UriUtility.WrapUrl(pastChampion.ScRelativeUrlTournamentScoreCentreArchiveUri);
                    await Browser.OpenAsync(urlToShow, new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show,
                        PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PageBackgroundColor"],
                        PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryTextColor"]
                    });
                }
            }
        }

        public async void OnPastChampionDrawSelectedTapped(object sender, EventArgs e)
        {
            if ((sender as Button).BindingContext is PastChampion pastChampion)
            {
                // The current year opens the in-app archive on the draws tab. Earlier years use
                // the singles draw URL for singles and the doubles draw URL for any other match
                // type, teams included.
                if (pastChampion.EventYear == App.CurrentSettings.CurrentEventYear)
                {
                    ScoreNP scoreNP = new ScoreNP()
                    {
                        EventId = this._eventId.ToString(),
                        TournamentType = (TournamentType)TypeOfTournament,
                        JumpTab = Convert.ToInt32(ArchiveScoreCategoryType.Draws),
                        EventYear = pastChampion.EventYear,
                        AssociationType = AssociationType
                    };
                    await NavigateToAsync(new TournamentArchivePage(scoreNP));
                }
                else
                {
                    if (matchType.Equals(MatchType.Singles))
                    {
                        if (!string.IsNullOrEmpty(pastChampion.ScRelativeUrlSinglesDrawArchiveUri))
                        {
                            string urlToShow = UriUtility.WrapUrl(pastChampion.ScRelativeUrlSinglesDrawArchiveUri);
                            await Browser.OpenAsync(urlToShow, new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Show,
                                PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PageBackgroundColor"],
                                PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryTextColor"]
                            });
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(pastChampion.ScRelativeUrlDoublesDrawArchiveUri))
                        {
                            string urlToShow = UriUtility.WrapUrl(pastChampion.ScRelativeUrlDoublesDrawArchiveUri);
                            await Browser.OpenAsync(urlToShow, new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Show,
                                PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PageBackgroundColor"],
                                PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryTextColor"]
                            });
                        }
                    }
                }
            }
        }

        public async void OnPastChampionPlayerSelectedTapped(object sender, EventArgs e)
        {
            if ((sender as Label).BindingContext is PastChampion pastChampion)
            {
                // Opens the champion's own profile. The partner handler below opens the partner's
                // profile in the same way.
                await NavigateToAsync(new PlayerProfilePage(pastChampion.PlayerId, AssociationType));
            }
        }

        public async void OnPastChampionPartnerSelectedTapped(object sender, EventArgs e)
        {
            if ((sender as Label).BindingContext is PastChampion pastChampion1)
            {
                await NavigateToAsync(new PlayerProfilePage(pastChampion1.PartnerId, AssociationType));
            }
        }

        #endregion Past Champion

        #region Seeds

        private void AddSeedsEvents()
        {
            // Paired with RemoveSeedsEvents, which detaches these four handlers and sets the field
            // to null.
            SeedsTabSection.Refreshing += OnRefreshViewRefreshing;
            SeedsTabSection.PlayerSelectedTapped += OnSeedPlayerSelectedTapped;
            SeedsTabSection.PartnerSelectedTapped += OnSeedPartnerSelectedTapped;
            SeedsTabSection.ListSwiped += TabSection_ListSwiped;
        }

        private void RemoveSeedsEvents()
        {
            SeedsTabSection.Refreshing -= OnRefreshViewRefreshing;
            SeedsTabSection.PlayerSelectedTapped -= OnSeedPlayerSelectedTapped;
            SeedsTabSection.PartnerSelectedTapped -= OnSeedPartnerSelectedTapped;
            SeedsTabSection.ListSwiped -= TabSection_ListSwiped;
            SeedsTabSection = null;
        }

        private async Task LoadSeeds()
        {
            try
            {
                // Cached seeds are reused unless a refresh is running. A fetch that returns null
                // clears the section list and shows the message.
                if (TournamentProfileSeeds != null && !SeedsTabSection.RefreshViewName.IsRefreshing)
                {
                    SetPlayerSeedsData();
                }
                else
                {
                    if (!SeedsTabSection.RefreshViewName.IsRefreshing)
                    {
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "PlayerView";
                    }
                    // Like past champions, seeds are asked for with the settings' current event
                    // year.
                    TournamentProfileSeeds tournamentProfileSeeds = await TournamentProfileService.GetTournamentProfileSeeds(App.CurrentSettings.CurrentEventYear, _eventId, TournamentType);
                    if (tournamentProfileSeeds != null)
                    {
                        TournamentProfileSeeds = tournamentProfileSeeds;
                        SetPlayerSeedsData();
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.TournamentProfileSeedsVisibiltyAlert;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        SeedsTabSection.SeedsList = null;
                        SeedsTabSection.HasSeedList = false;
                    }
                }
            }
            catch (Exception ex)
            {

                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        private void SetPlayerSeedsData()
        {
            // When both singles and doubles are empty or missing, the cache is cleared, so the
            // next visit fetches again.
            if ((TournamentProfileSeeds.Singles == null || !TournamentProfileSeeds.Singles.Any())
                && (TournamentProfileSeeds.Doubles == null || !TournamentProfileSeeds.Doubles.Any()))
            {
                ActivityIndicator.Message = AppResources.TournamentProfileSeedsVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                SeedsTabSection.SeedsList = null;
                TournamentProfileSeeds = null;
                SeedsTabSection.HasSeedList = false;
            }
            else if (SeedsTabSection.SeedsList == null || !SeedsTabSection.SeedsList.Any())
            {
                if ((TournamentProfileSeeds.Singles == null || !TournamentProfileSeeds.Singles.Any())
                    && (TournamentProfileSeeds.Doubles == null || !TournamentProfileSeeds.Doubles.Any()))
                {
                    ActivityIndicator.Message = AppResources.TournamentProfileSeedsVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    SeedsTabSection.SeedsList = null;
                    SeedsTabSection.HasSeedList = false;
                }
            }
            else
            {
                SeedsTabSection.HasSeedList = true;
                ActivityIndicator.ShowMessage = false;
            }
        }

        public async void OnSeedPlayerSelectedTapped(object sender, EventArgs e)
        {
            // Opens the seeded player's profile. The partner handler below opens the partner's
            // profile from the same seed row.
            if ((sender as Label).BindingContext is TournamentSeeds seeds && seeds != null)
            {
                await NavigateToAsync(new PlayerProfilePage(seeds.PlayerTeam.PlayerId, AssociationType));
            }
        }

        public async void OnSeedPartnerSelectedTapped(object sender, EventArgs e)
        {
            if ((sender as Label).BindingContext is TournamentSeeds seeds && seeds != null)
            {
                await NavigateToAsync(new PlayerProfilePage(seeds.PlayerTeam.PartnerId, AssociationType));
            }
        }

        #endregion Seeds

        #region Points and Prize Money

        private void AddPrizeMoneyEvents()
        {
            // Paired with RemovePrizeMoneyEvents, which detaches these two handlers and sets the
            // field to null.
            PointsPrizeMoneyTabSection.ListSwiped += TabSection_ListSwiped;
            PointsPrizeMoneyTabSection.Refreshing += OnRefreshViewRefreshing;
        }

        private void RemovePrizeMoneyEvents()
        {
            PointsPrizeMoneyTabSection.ListSwiped -= TabSection_ListSwiped;
            PointsPrizeMoneyTabSection.Refreshing -= OnRefreshViewRefreshing;
            PointsPrizeMoneyTabSection = null;
        }

        private async Task LoadPointsPrizeMoney()
        {
            try
            {

                // Cached data is reused unless a refresh is running. Unlike seeds and past
                // champions, this request uses the page's event year.
                if (PointAndPrizeMoneyData != null && !PointsPrizeMoneyTabSection.RefreshViewName.IsRefreshing)
                {
                    SetPointAndOPrizeMoneyData();
                }
                else
                {
                    if (!PointsPrizeMoneyTabSection.RefreshViewName.IsRefreshing)
                    {
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = "PrizeMoneyView";
                    }

                    TournamentPointAndPrizeMoney tournamentPointAndPrizeMoney = await TournamentProfileService.GetTournamentPointsAndPrizeMoney(_eventYear, _eventId, TournamentType);
                    // A null response clears the cache and the section list and shows the
                    // information message.
                    if (tournamentPointAndPrizeMoney != null)
                    {
                        PointAndPrizeMoneyData = tournamentPointAndPrizeMoney;
                        SetPointAndOPrizeMoneyData();
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.TournamentProfilePrizemoneyVisibiltyAlert;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        PointsPrizeMoneyTabSection.HasPointPrizeList = false;
                        PointAndPrizeMoneyData = null;
                        PointsPrizeMoneyTabSection.PointPrizeList = null;
                    }
                }
            }
            catch (Exception ex)
            {

                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        private void SetPointAndOPrizeMoneyData()
        {
            // The cache is cleared only when both lists exist and hold zero items. A null list
            // counts as not empty here, so singles null with doubles empty keeps the data.
            if (PointAndPrizeMoneyData.Singles?.Count() == 0)
            {
                if (PointAndPrizeMoneyData.Doubles?.Count == 0)
                {
                    PointAndPrizeMoneyData = null;
                    ActivityIndicator.Message = AppResources.TournamentProfilePrizemoneyVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    PointsPrizeMoneyTabSection.HasPointPrizeList = false;
                    return;
                }
            }
            // A section list that exists but is empty shows the message and is set to null.
            // OnTabChange, which runs next, sets the list for the current slot again.
            if (PointsPrizeMoneyTabSection.PointPrizeList?.Count == 0)
            {
                ActivityIndicator.Message = AppResources.TournamentProfilePrizemoneyVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                PointsPrizeMoneyTabSection.HasPointPrizeList = false;
                PointsPrizeMoneyTabSection.PointPrizeList = null;
                return;
            }
            PointsPrizeMoneyTabSection.HasPointPrizeList = true;
            ActivityIndicator.ShowMessage = false;
        }

        #endregion Points and Prize Money

        #region TabControl

        private void TabSection_ListSwiped(object sender, SwipedEventArgs e)
        {
            // A right swipe selects slot 0 and a left swipe selects slot 1. The tab bar index
            // changes only when that slot is not already the remembered tab.
            switch (e.Direction)
            {
                //Right Swipe
                case SwipeDirection.Right:
                    if (_currentTab.Slot != 0) tabBarControl.SelectedItemIndex = 0;
                    break;

                //Left Swipe
                case SwipeDirection.Left:
                    if (_currentTab.Slot != 1) tabBarControl.SelectedItemIndex = 1;
                    break;
                default:
                    break;
            }
        }
        #endregion TabControl

        #region Overrides Base Page

        public override Task OnBackPress()
        {

            // An open popup is closed before the page is left. Only the alert popup runs its
            // cancel handler first, which restores the saved switch state.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                // Only the alert popup has edits to cancel; any other popup, such as a message,
                // is just closed.
                if (PopupNavigation.Instance.PopupStack.Last() == NotificationPopup)
                {
                    NotificationPopup_NotificationPopupCloseTapped(null, null);
                }
                return PopupNavigation.Instance.PopAsync();
            }
            else
            {
                // The current section is removed and its handlers are detached before the cached
                // data, sections and services are set to default. After that, the base class
                // handles the back navigation.
                HideCurrentMenu();
                SponsorLogo = default;
                _selectedEventInfo = default;
                NavFilterControl = default;
                _singlesPastChampionList = default;
                _doublesPastChampionList = default;
                _teamsPastChampionList = default;
                filtercontrol = default;
                TournamentProfileOverview = default;
                PointAndPrizeMoneyData = default;
                TournamentProfileSeeds = default;
                OverviewTabSection = default;
                WhoPlayedTabSection = default;
                PastChampionsTabSection = default;
                SeedsTabSection = default;
                PointsPrizeMoneyTabSection = default;
                NotificationPopup = default;
                tournament = default;
                this.WhoPlayedTabSectionPlayers = default;
                this.TournamentProfileService = default;
                this.NotificationService = default;
                this.FavouriteService = default;
                return base.OnBackPress();
            }
        }

        #endregion

        #region Favorite and Notification
        private async void FavoriteIcon_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Notifications follow the favourite flag, so favouriting turns alerts on and
                // unfavouriting turns them off. IsFavorite is set first because the
                // NotificationsOn setter reads it to show or hide the alarm icon.
                IsFavorite = !IsFavorite;
                NotificationsOn = IsFavorite;

                // Needs the calendar entry from an overview load. When the update is refused, the
                // favourite tournaments summary page opens.
                tournament.IsFavorite = IsFavorite;
                if (!FavouriteService.UpdateFavouriteTournament(this.tournament, AssociationType))
                {
                    await NavigateToAsync(new FavouriteTournamnetsSummaryPage(this.tournament, AssociationType));
                }

                // Subscriptions are synced and the count popup is shown only when alerts are on
                // and the favourites really changed.
                if (NotificationsOn && FavouriteService.IsFavouritesModified())
                {
                    await NotificationService.SetSubscriptions(FavouriteService.GetSubscribedChannels());
                    await OpenTournamentFavouritePopup(FavouriteService.GetFavoriteTournamentsList(AssociationType)?.Count);
                }
                // Re-reads the stored settings so the alert switches match the new favourite state
                // before other pages are told to update.
                GetFavTournamentSettings();
                MessagingCenter.Send<string>("Update Favorite Tournament", "UpdateFavoriteTournaments");
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }
        #endregion Favorite and Notification
    }
}
