/*
 * A popup page for searching players, and from a second panel tournaments, either to pick one for
 * the caller or to mark favourites. The constructors resolve services and wire the search bars;
 * the parameter object then chooses favourites mode or selection mode, which decides which of two
 * collection views gets results. OnAppearing loads the top ten singles rankings as popular
 * suggestions, and the player search falls back to them when the text is cleared, too short or
 * rejected. A chosen player is sent through MessagingCenter as "PlayerInfo" or "OpponentInfo".
 * Tapping the tournament entry swaps panels and loads the current year's calendar into the popular
 * tournaments list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Features.Favourites;
using SelriTra.Features.Player.Models;
using SelriTra.Features.Player.Service;
using SelriTra.Features.Rankings.Models;
using SelriTra.Features.Rankings.Services;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;
using System.Linq;
using Plugin.Multilingual;

namespace SelriTra.Features.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouritePage : Rg.Plugins.Popup.Pages.PopupPage
    {
        private readonly IPlayerService _playerService;
        private readonly IFavouriteService _favouriteService;
        protected readonly INotificationService _notificationService;
        private readonly bool hasBlockPlayerSelected;
        private readonly bool _isPlayer;
        /// <summary>
        /// Decides whether player cards show their favourite button, applied per card in
        /// OnFrameLoaded; it is set true in OnAppearing when no parameters were given.
        /// </summary>
        private bool ShowFavPlayerBtn;
        /// <summary>
        /// Caller parameters; OpponentID is used to drop that player from search results, and the
        /// back button sets this to null.
        /// </summary>
        private PlayerSearchNP PlayerSearchNP;
        private ITelemetryService _telemetryService;
        /// <summary>
        /// Chooses the target for search results: PlayerFavCollectionView when true,
        /// PlayerSearchCollectionView when false.
        /// </summary>
        public bool IsFavouriteMode;
        /// <summary>
        /// Cached top-ten response, reused without a new request whenever the search text is
        /// cleared.
        /// </summary>
        private RankingsFull rankingsResponse;

        /// <summary>
        /// Resolved again on each call to LoadTop10Rankings rather than in the constructor.
        /// </summary>
        public IRankingsService _rankingsService { get; private set; }
        private readonly ITournamentService _tournamentProfileService;
        private TournamentType _tournamentType;
       
        /// <summary>
        /// Filled only by a non-empty calendar response, so an empty or failed load keeps whatever
        /// it held before, possibly null.
        /// </summary>
        private List<TournamentCalendar> TournamentsCalendarCollection;
        private bool _hasBlockTPSelected;
        private string SearchText;
        private PlayerInfo currentPlayer;
        private TournamentCalendar currentTournament;
        private ObservableRangeCollection<TournamentCalendar> FavTournaments;

        public AssociationType AssociationType
        {
            get { return (AssociationType)GetValue(AssociationTypeProperty); }
            set { SetValue(AssociationTypeProperty, value); }
        }

        public FavouritePage()
        {
            // InitializeComponent must run first, because the lines below set properties on the
            // named XAML elements it creates.
            InitializeComponent();
            _playerService = ServiceLocator.Instance.Resolve<IPlayerService>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            _telemetryService = ServiceLocator.Instance.Resolve<ITelemetryService>();
            _tournamentProfileService = ServiceLocator.Instance.Resolve<ITournamentService>();
            TournamentSearchBar.SearchCommand = new Command<string>(OnSearchCommand);
            // The tournament bar gets a plain Command, while the player bar gets an AsyncCommand
            // because its handler awaits the player search.
            PlayerSearchBar.SearchCommand = new AsyncCommand<string>(OnSearchPlayerCommand);
            PlayerSearchCollectionView.ItemTemplate = CreatePlayerCardTemplate();
        }

        /// <summary>
        /// With null parameters every field set here keeps its default: not favourites mode,
        /// opponent selection, and QUATEZO as the association unless it is set elsewhere.
        /// </summary>
        public FavouritePage(PlayerSearchNP playerSearchParams) : this()
        {
            if (playerSearchParams != null)
            {
                PlayerSearchNP = playerSearchParams;
                // The favourite button is hidden whenever the caller asks for the select button,
                // and shown otherwise.
                ShowFavPlayerBtn = !PlayerSearchNP.ShowSelectPlayerBtn;
                _isPlayer = PlayerSearchNP.Player;
                AssociationType = playerSearchParams.AssociationType;
                // Both popular lists, player and tournament, get the same association so their
                // suggestions match the search.
                PopularSearchlist.SetAssociationType(AssociationType);
                PopularSearchlist1.SetAssociationType(AssociationType);
                // ShowHeader turns on favourites mode: the header shows, the search bar's
                // favourites list is enabled, and results go to the favourites view.
                if (playerSearchParams.ShowHeader)
                {
                    IsFavouriteMode = true;
                    Header.IsVisible = true;
                    PlayerSearchBar.IsFavListEnable = true;
                    PlayerSearchCollectionView.IsVisible = false;
                    PlayerFavCollectionView.IsVisible = true;
                }
                else
                {
                    IsFavouriteMode = false;
                    PlayerSearchBar.IsFavListEnable = false;
                    PlayerSearchCollectionView.IsVisible = true;
                    PlayerFavCollectionView.IsVisible = false;
                }
                hasBlockPlayerSelected = PlayerSearchNP.HasBlockPlayerSelected;
            }
        }

        /// <summary>
        /// Async void: LoadTop10Rankings catches its own exceptions, so the awaited call does not
        /// surface errors here.
        /// </summary>
        protected async override void OnAppearing()
        {
            PlayerSearchBar.SearchFocused = true;
            if (PlayerSearchNP == null)
            {
                ShowFavPlayerBtn = true;
            }

            await LoadTop10Rankings();

            // Re-runs the favourites service over the list already on screen. The as cast gives
            // null if ItemsSource holds another collection type.
            if (IsFavouriteMode && PlayerFavCollectionView.ItemsSource != null)
            {
                PlayerFavCollectionView.ItemsSource = _favouriteService.InitFavPlayers(PlayerFavCollectionView.ItemsSource as List<PlayerInfo>, AssociationType);
            }

            _telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}/Favourite/Player");
        }
        /// <summary>
        /// On any failure an error snackbar is pushed unless Constants.IsMessagePopopOpen says a
        /// message popup is already shown, and rankingsResponse keeps its previous value.
        /// </summary>
        private async Task LoadTop10Rankings()
        {
            try
            {
                _rankingsService = ServiceLocator.Instance.Resolve<IRankingsService>();

                if (AssociationType == AssociationType.QUATEZO)
                {
                    // Only the first page of ten singles rankings is requested, for QUATEZO or
                    // otherwise LORVOTIX, to fill the popular suggestions.
                    rankingsResponse = await _rankingsService.GetRankingsAsync(1, 10, RankingTrack.Singles, AssociationType.QUATEZO);
                }
                else
                {
                    rankingsResponse = await _rankingsService.GetRankingsAsync(1, 10, RankingTrack.Singles, AssociationType.LORVOTIX);
                }
                LoadPopularPlayerList(rankingsResponse);
            }
            catch (Exception)
            {
                if (!Constants.IsMessagePopopOpen)
                {
                    await PopupNavigation.Instance.PushAsync(new SnackBar(MessageTypes.ErrorMsg, Localization.AppResources.ErrorMsg, true));
                }
            }
        }
        /// <summary>
        /// A null response changes nothing, so the popular list keeps its earlier content. In
        /// favourites mode SetFavPlayers runs before the rankings players are passed in.
        /// </summary>
        private void LoadPopularPlayerList(RankingsFull rankingsResponse)
        {
            if (rankingsResponse != null)
            {
                if (PlayerSearchBar.IsFavListEnable == true)
                {
                    PopularSearchlist.SetFavPlayers();
                    PopularSearchlist.SetFavPopularPlayers(rankingsResponse.Data.Rankings.Players);
                }
                else
                {
                    PopularSearchlist.SetPopularPlayers(rankingsResponse.Data.Rankings.Players);
                }
            }
        }
        private async Task OnSearchPlayerCommand(string searchPlayer)
        {
            try
            {
                // An empty search resets the panel to the popular list from the cached rankings,
                // with no network call. The finally block still clears the busy flag after the
                // return.
                if (string.IsNullOrEmpty(searchPlayer))
                {
                    if (IsFavouriteMode)
                    {
                        PlayerFavCollectionView.ItemsSource = null;
                        PlayerFavCollectionView.IsVisible = false;
                    }
                    else
                    {
                        PlayerSearchCollectionView.ItemsSource = null;
                        PlayerSearchCollectionView.IsVisible = false;
                    }
                    PopularSearchlist.IsVisible = true;
                    Noresult.IsVisible = false;
                    ActivityIndicator.ShowMessage = false;                    
                    // Get Top 10 Rankings
                    LoadPopularPlayerList(rankingsResponse);
                    return;
                }
                Noresult.IsVisible = false;
                ActivityIndicator.IsBusy = true;
                ActivityIndicator.ShowMessage = false;
                // The results header shows the term in quotes, e.g. Nadal becomes "Nadal".
                searchText.Text = "\"" + searchPlayer + "\"";
                // Matches any character other than space, Latin letters, period or hyphen. For
                // example "José" or "Nadal2" shows the information message, and no search is made.
                bool containsNonAscii = Regex.IsMatch(searchPlayer, @"[^ a-zA-Z.-]+", RegexOptions.IgnoreCase);
                if (containsNonAscii)
                {
                    searchPlayer = containsNonAscii ? searchPlayer : searchPlayer.Remove(searchPlayer.Length - 1);
                    if (IsFavouriteMode)
                    {
                        PlayerFavCollectionView.IsVisible = false;
                    }
                    else
                    {
                        PlayerSearchCollectionView.IsVisible = false;
                    }
                    PopularSearchlist.IsVisible = true;
                    ActivityIndicator.Message = Localization.AppResources.NonAsciiMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
                else if (!string.IsNullOrEmpty(searchPlayer) && searchPlayer.Length >= 3)
                {
                    ActivityIndicator.ShowMessage = false;

                    var result = await _playerService.SearchPlayers(searchPlayer, AssociationType);
                    if (result != null && result?.Count > 0)
                    {

                        // Results without a PlayerName take their DisplayName, and a null NatlId
                        // becomes empty, so the card bindings get strings.
                        foreach (var player in result.Where(x => string.IsNullOrEmpty(x.PlayerName)))
                        {
                            player.PlayerName = player.DisplayName;
                            player.NatlId ??= string.Empty;
                        }

                        // Drops the caller's current opponent from the results. SingleOrDefault
                        // throws if two results share that id, which lands in the catch below, and
                        // Remove(null) when none match leaves the list as is.
                        var selPlayer = result.SingleOrDefault(player => player.PlayerId == PlayerSearchNP?.OpponentID);
                        result.Remove(selPlayer);

                        if (IsFavouriteMode)
                        {
                            // In favourites mode results pass through IntFavPlayers so each card's
                            // favourite flag reflects the stored favourites.
                            PlayerFavCollectionView.ItemsSource = IntFavPlayers(result);
                            PlayerFavCollectionView.IsVisible = true;
                        }
                        else
                        {
                            PlayerSearchCollectionView.ItemsSource = result;
                            PlayerSearchCollectionView.IsVisible = true;
                        }
                        PopularSearchlist.IsVisible = false;
                        ActivityIndicator.ShowMessage = false;
                    }
                    else
                    {
                        // show no result found
                        if (IsFavouriteMode)
                        {
                            PlayerFavCollectionView.IsVisible = false;
                        }
                        else
                        {
                            PlayerSearchCollectionView.IsVisible = false;
                        }
                        PopularSearchlist.IsVisible = true;
                        Noresult.IsVisible = true;
                    }
                    // Logged for every search of three or more characters, whether or not it
                    // returned players.
                    _telemetryService.TrackEvent("search", "search_term", $"{AssociationType}/PlayerSearch/{searchPlayer}");
                }
                else if (string.IsNullOrEmpty(searchPlayer) || searchPlayer?.Length < 3)
                {
                    if (IsFavouriteMode)
                    {
                        PlayerFavCollectionView.IsVisible = false;
                    }
                    else
                    {
                        PlayerSearchCollectionView.IsVisible = false;
                    }
                    PopularSearchlist.IsVisible = true;
                }
            }
            catch (Exception exec)
            {
                // Any failure in the search shows an error popup and is sent to telemetry. The
                // finally block clears the busy indicator on every path.
                await OpenErrorPopup(MessageTypes.ErrorMsg, Localization.AppResources.ErrorMsg, false);
                _telemetryService.TrackException(exec);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
            }
        }

        /// <summary>
        /// The returned list is new, but it holds the same PlayerInfo objects, so IsFavorite is
        /// written onto the caller's items too. For example, stored favourite "ab12" marks a result
        /// whose PlayerId is "AB12", because ids are compared ordinally ignoring case.
        /// </summary>
        private List<PlayerInfo> IntFavPlayers(List<PlayerInfo> players)
        {
            var currentPlayers = new List<PlayerInfo>(players);
            // Clear previous fvaourites
            currentPlayers.ForEach(obj => { obj.IsFavorite = false; });
            // SingleOrDefault throws if two results share a favourite's id.
            _favouriteService.GetFavoritePlayersList(AssociationType).ForEach(FavPlayers =>
            {
                // Ids are matched with ordinal comparison that ignores case.
                var matchPlayer = currentPlayers.SingleOrDefault(player => FavPlayers.Equals(player.PlayerId, StringComparison.OrdinalIgnoreCase));

                if (matchPlayer != null)
                {
                    matchPlayer.IsFavorite = true;
                }
            });
            return currentPlayers;
        }

     

        private void OnFrameLoaded(object sender, EventArgs e)
        {

            // Player cards get the player favourite flag, and any other sender is treated as a
            // tournament card.
            if (sender is QUATEZOPlayerCardFrame)
            {
                (sender as QUATEZOPlayerCardFrame).IsVisibileFavButton = ShowFavPlayerBtn;
            }
            else
            {
                (sender as SelriTranamentCardFrame).IsVisibileFavButton = ShowFavTournamentBtn;
                (sender as SelriTranamentCardFrame).IsVisibileButton = ShowReplaceTournamentBtn;
            }

        }
        private void OnPlayerSelectedTapped(object sender, EventArgs e)
        {
            // The select button's BindingContext is the card's PlayerInfo; a null context sends
            // nothing.
            var player = (sender as Button).BindingContext as PlayerInfo;
            if (player != null)
            {
                if (_isPlayer)
                {
                    // Subscribers listen for the PlayerInfo instance under one of two keys, chosen
                    // by the Player flag from the parameters.
                    MessagingCenter.Send(player, "PlayerInfo");
                }
                else
                {
                    MessagingCenter.Send(player, "OpponentInfo");
                }
            }
        }
        private void OnPlayerTapped(object sender, EventArgs e)
        {
            // The search bar loses focus before the message is sent. Unlike the select button,
            // this handler has no null check on the player.
            PlayerSearchBar.SearchFocused = false;
            var player = (sender as QUATEZOPlayerCardFrame).BindingContext as PlayerInfo;
            if (_isPlayer)
            {
                MessagingCenter.Send(player, "PlayerInfo");
            }
            else
            {
                MessagingCenter.Send(player, "OpponentInfo");
            }
        }

        /// <summary>
        /// Besides closing, it drops the parameters and clears all four item sources; returning
        /// true marks the back press as handled.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ClosePopup();
            PlayerSearchNP = null;
            PlayerSearchCollectionView.ItemsSource = null;
            PlayerFavCollectionView.ItemsSource = null;
            TournamentCollectionView.ItemsSource = null;
            FavPlayersCollectionView.ItemsSource = null;
            return true;
        }

        /// <summary>
        /// Unlike the back button, it leaves the parameters and item sources in place.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            ClosePopup();
            return false;
        }

        private void PlayerSearchBar_CloseSearchTap(object sender, EventArgs e)
        {
            Noresult.IsVisible = false;
            ClosePopup();
        }

        /// <summary>
        /// A pick from the popular list is sent the same way as a tap on a search result.
        /// </summary>
        private void PopularSearchlist_OnSearch(object sender, PlayerInfo player)
        {
            if (_isPlayer)
            {
                MessagingCenter.Send(player, "PlayerInfo");
            }
            else
            {
                MessagingCenter.Send(player, "OpponentInfo");
            }
        }


        #region ********************* Favourite Tournaments *********************        
        /// <summary>
        /// Opens the tournament panel in favourites mode. A LORVOTIX association searches LORVOTIX
        /// tournaments and any other association searches Tour.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            CalendarSearchNP calendarSearchParams = new CalendarSearchNP()
            {
                BothTournaments = false,
                HasBlockTPSelected = true,
                ShowHeader = true,
                TournamentType = AssociationType == AssociationType.LORVOTIX ? TournamentType.LORVOTIX : TournamentType.Tour
            };
            // The calendar load starts before the panels switch visibility.
            CalendarSearchPage(calendarSearchParams);
            TournmentPage.IsVisible = true;
            PlayerPage.IsVisible = false;
        }

        /// <summary>
        /// _tournamentType is stored here for LoadTournaments. LoadCalendar is async void and is
        /// not awaited, so the header, the favourites flag and the screen-view event are set while
        /// the request may still be pending.
        /// </summary>
        public void CalendarSearchPage(CalendarSearchNP calendarSearchParams)
        {
            TournamentSearchBar.SearchFocused = true;
            ActivityIndicatorGrid.ShowMessage = false;
            Noresult1.IsVisible = false;
            _tournamentType = calendarSearchParams.TournamentType;
            if (calendarSearchParams != null)
            {
                LoadCalendar(calendarSearchParams);
            }

            if (calendarSearchParams.ShowHeader)
            {
                Header1.IsVisible = true;
                TournamentSearchBar.IsFavListEnable = true;
            }
            else
            {
                TournamentSearchBar.IsFavListEnable = false;
            }

            _telemetryService.TrackEvent("screenView", "screenName", $"{AssociationType}/Favourite/Tournament");
        }
        /// <summary>
        /// Popular tournaments come from the cached calendar, then favourites are applied when
        /// enabled; with no calendar loaded, only the favourites step runs.
        /// </summary>
        private void LoadTopTourments()
        {
            if (TournamentsCalendarCollection != null)
            {
                PopularSearchlist1.SetPopularTournments(TournamentsCalendarCollection);
            }
            if (TournamentSearchBar.IsFavListEnable)
            {
                PopularSearchlist1.SetFavTournments();
            }
        }

        private async void LoadCalendar(CalendarSearchNP calendarSearchParams)
        {
            // Both tournament types are loaded only when the user's schedule setting is BySchedule
            // and both configuration flags are on; otherwise only the chosen type is loaded.
            if (App.CurrentSettings.TournamentSchedule == TournamentSchedule.BySchedule && Configurations.BothTournamentsEnabled && Configurations.RelatedTournamentTypesEnabled)
            {
                await LoadBothTournamentTypeCalendar();
            }
            else
            {
                await LoadTournaments(_tournamentType);
            }

            // Runs after the load has finished, so the popular list sees the newest calendar, or
            // the previous one after a failure.
            LoadTopTourments();
        }
        private async Task LoadTournaments(TournamentType tournamentType)
        {
            try
            {
                ActivityIndicatorGrid.ShowMessage = false;
                // The calendar is requested for the year in the current settings, not the device
                // date.
                short tourYear = App.CurrentSettings.CurrentEventYear;
                var result = await _tournamentProfileService.GetTournamentsCalendars(tourYear, tournamentType);
                if (result?.Data?.Tournaments != null && result.Data.Tournaments.Any())
                {
                    TournamentsCalendarCollection = result.Data.Tournaments;
                }
                else
                {
                    // An empty response shows the no-result label and keeps the earlier
                    // collection.
                    Noresult1.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                // Errors are reported as in LoadTop10Rankings and also sent to telemetry.
                if (!Constants.IsMessagePopopOpen)
                {
                    await PopupNavigation.Instance.PushAsync(new SnackBar(MessageTypes.ErrorMsg, Localization.AppResources.ErrorMsg, true));
                }
                _telemetryService.TrackException(e);
            }
        }
        #endregion //Favourite Tournaments

    }
}
