/*
 * Drives a search view's favourite and popular lists of players and tournaments, binding each list
 * to a XAML BindableLayout. Callers set AssociationType and then call the Set… methods; these read
 * favourites from IFavouriteService, filter them by the IsLORVOTIX flags, and cache the lists they
 * are given. A star tap first updates the service, may raise a Replace event, refreshes
 * notification subscriptions and shows a SnackBar popup, then toggles the local lists so the
 * favourite and popular lists agree. Tapping a card raises OnSearch or OnSearchTournment with the
 * bound item, and Instance_Popped rebuilds the lists from the cached inputs.
 */
using SelriTra.Abstractions;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.ObjectModel;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPopularList : ContentView
    {
        #region Variables
        /// <summary>
        /// Raised by TapGestureRecognizer_Tapped with the tapped view's BindingContext cast to
        /// PlayerInfo, which is null if the context is some other type.
        /// </summary>
        public event EventHandler<PlayerInfo> OnSearch;
        public event EventHandler<TournamentCalendar> OnSearchTournment;
        /// <summary>
        /// Raised when IFavouriteService.UpdateFavouritePlayer returns false, so the handler can
        /// decide what to do with the player the service did not take.
        /// </summary>
        public event EventHandler<PlayerInfo> ReplacePlayer;
        public event EventHandler<TournamentCalendar> ReplaceTournment;

        public INotificationService _notificationService { get; }
        ObservableRangeCollection<PlayerInfo> FavouritePlayers;
        ObservableRangeCollection<PlayerInfo> FavouritePopularPlayers;
        ObservableRangeCollection<PlayerInfo> SearchPopularPlayers;
        ObservableRangeCollection<TournamentCalendar> FavoriteTournaments;
        ObservableRangeCollection<TournamentCalendar> FavoritePopularTournaments;
        /// <summary>
        /// Cached by SetFavPopularPlayers so Instance_Popped can rebuild the favourite-popular list
        /// with fresh favourite flags.
        /// </summary>
        List<PlayerRanking> _playerSearchResult;
        /// <summary>
        /// Set only by SetFavTournments; until then AddRemoveFavoriteTournment leaves the
        /// empty-favourites message alone.
        /// </summary>
        public bool IsFavTournmrnts;
        /// <summary>
        /// Cached by SetPopularTournments, only when the list it receives is non-empty.
        /// </summary>
        List<TournamentCalendar> _tournaments;

        IFavouriteService _favouriteService = null;

        /// <summary>
        /// Two-way, so SetAssociationType also pushes the value back to whatever it is bound to.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create(
            nameof(AssociationType), typeof(AssociationType), typeof(SearchPopularList), default(AssociationType),
            defaultBindingMode: BindingMode.TwoWay);

        public AssociationType AssociationType
        {
            get => (AssociationType)GetValue(AssociationTypeProperty);
            set => SetValue(AssociationTypeProperty, value);
        }
        #endregion

        /// <summary>
        /// Both services are resolved from ServiceLocator here, so they must be registered before
        /// this view is created from XAML.
        /// </summary>
        public SearchPopularList()
        {
            InitializeComponent();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
        }

        #region Methods
        /// <summary>
        /// QUATEZO shows only favourites whose IsLORVOTIXPlayer is false, and every other
        /// association shows only those where it is true; the list is rebuilt from the service on
        /// each call.
        /// </summary>
        internal void SetFavPlayers()
        {
            FavLabel.IsVisible = true;
            PlayerFavList.IsVisible = true;
            if (AssociationType == AssociationType.QUATEZO)
            {
                FavouritePlayers = new ObservableRangeCollection<PlayerInfo>(_favouriteService.GetFavoritePlayersDetailsList(AssociationType).Where(plyr => !plyr.IsLORVOTIXPlayer).ToList());
            }
            else
            {
                FavouritePlayers = new ObservableRangeCollection<PlayerInfo>(_favouriteService.GetFavoritePlayersDetailsList(AssociationType).Where(plyr => plyr.IsLORVOTIXPlayer).ToList());
            }

            SetFavouriteNoPlayerMessage();
            BindableLayout.SetItemsSource(PlayerFavList, FavouritePlayers);
        }

        /// <summary>
        /// Runs when a popup closes: the popped page's ToString() text is compared with two summary
        /// page type names, and on a match the favourites and popular lists are reloaded so changes
        /// made in that page show here. Other pages are ignored.
        /// </summary>
        private void Instance_Popped(object sender, Rg.Plugins.Popup.Events.PopupNavigationEventArgs e)
        {
            if (e.Page.ToString().Equals("SelriTra.Features.MyFeed.FavouritePlayersSummaryPage"))
            {
                SetAssociationType(AssociationType);
                SetFavPlayers();
                // Null until SetFavPopularPlayers has run; in that case only the favourites list
                // is rebuilt.
                if (_playerSearchResult != null)
                {
                    SetFavPopularPlayers(_playerSearchResult);
                }
            }
            else if (e.Page.ToString().Equals("SelriTra.Features.MyFeed.FavouriteTournamnetsSummaryPage"))
            {
                SetAssociationType(AssociationType);
                SetFavTournments();
                if (_tournaments != null)
                {
                    SetPopularTournments(_tournaments);
                }
            }
        }



        internal void SetAssociationType(AssociationType associationType)
        {
            AssociationType = associationType;
        }

        /// <summary>
        /// The rankings are mapped to PlayerInfo and passed through InitFavPlayers, which sets
        /// their favourite state for this association; only the first 10 are bound.
        /// </summary>
        internal void SetFavPopularPlayers(List<PlayerRanking> playerSearchResult)
        {
            _playerSearchResult = playerSearchResult;
            popularfavLabel.IsVisible = true;
            PlayerFavPopularList.IsVisible = true;
            FavouritePopularPlayers = new ObservableRangeCollection<PlayerInfo>(_favouriteService.InitFavPlayers(GetPlayerInfoCollection(playerSearchResult).ToList(), AssociationType));
            BindableLayout.SetItemsSource(PlayerFavPopularList, FavouritePopularPlayers.Take(10));
        }

        /// <summary>
        /// Also shows the favourite-popular label and list, but binds only PlayerSearchList, using
        /// the first 10 mapped players.
        /// </summary>
        internal void SetPopularPlayers(List<PlayerRanking> playerSearchResult)
        {
            popularLabel.IsVisible = true;
            PlayerSearchList.IsVisible = true;
            popularfavLabel.IsVisible = true;
            PlayerFavPopularList.IsVisible = true;
            SearchPopularPlayers = GetPlayerInfoCollection(playerSearchResult);
            BindableLayout.SetItemsSource(PlayerSearchList, SearchPopularPlayers.Take(10));
        }

        /// <summary>
        /// Copies id, names, headshot URL, favourite flag and the flag resource id (into
        /// CountryCode) from each ranking; an empty input gives an empty collection.
        /// </summary>
        private static ObservableRangeCollection<PlayerInfo> GetPlayerInfoCollection(List<PlayerRanking> playerSearchResult)
        {
            var playerInfo = new ObservableRangeCollection<PlayerInfo>();
            foreach (var item in playerSearchResult)
            {
                var playerItem = new PlayerInfo();
                playerItem.PlayerId = item.PlayerId;
                playerItem.FirstName = item.FirstName;
                playerItem.LastName = item.LastName;
                playerItem.HeadshotUrl = item.PlayerHeadshotImageCmsUrl;
                playerItem.IsFavorite = item.IsFavorite;
                playerItem.CountryCode = item.PlayerCountryFlagResourceId;
                playerInfo.Add(playerItem);
            }

            return playerInfo;
        }

        private void SetFavouriteNoPlayerMessage()
        {
            // A null collection compares as not equal to 0, so the list stays visible rather than
            // the no-favourites message.
            if (FavouritePlayers?.Count == 0)
            {
                FavLabel.IsVisible = false;
                PlayerFavList.IsVisible = false;
                NoFavs.IsVisible = true;
            }
            else
            {
                NoFavs.IsVisible = false;
                FavLabel.IsVisible = true;
                PlayerFavList.IsVisible = true;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            OnSearch?.Invoke(sender, (sender as View).BindingContext as PlayerInfo);
        }

        /// <summary>
        /// The service update runs first, so the count passed to the popup already includes this
        /// change; the local lists are toggled last.
        /// </summary>
        private async void EventCard_FavoriteSelectedTapped(object sender, EventArgs e)
        {
            var item = (sender as ImageButton).BindingContext;
            TournamentCalendar tournamentCalendarItem = item as TournamentCalendar;

            if (tournamentCalendarItem != null)
            {
                // A false result raises ReplaceTournment; the method still goes on to the popup
                // check and the local toggle.
                if (!_favouriteService.UpdateFavouriteTournament(tournamentCalendarItem, AssociationType))
                {
                    ReplaceTournment?.Invoke(sender, tournamentCalendarItem);
                }

                // Subscriptions are resent and the popup shown only when the tournament ended up a
                // favourite and the service reports that favourites changed.
                if (tournamentCalendarItem.IsFavorite && _favouriteService.IsFavouritesModified())
                {
                    await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                    await OpenTournamentFavouritePopup(_favouriteService.GetFavoriteTournamentsList(AssociationType)?.Count);
                }
                AddRemoveFavoriteTournment(tournamentCalendarItem);
            }
        }

        /// <summary>
        /// Same order as the tournament handler: the service is updated, then subscriptions and
        /// popup, then the local lists.
        /// </summary>
        private async void OnFavoriteSelectedTapped(object sender, EventArgs e)
        {
            var item = (sender as ImageButton).BindingContext;
            PlayerInfo player = item as PlayerInfo;
            if (player != null)
            {
                if (!_favouriteService.UpdateFavouritePlayer(player, AssociationType))
                {
                    QUATEZOPlayerCardFrame_ReplacePlayer(sender, player);
                }

                if (player.IsFavorite && _favouriteService.IsFavouritesModified())
                {
                    await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());

                    await OpenPlayerFavouritePopup(_favouriteService.GetFavoritePlayersList(AssociationType)?.Count);
                }

                AddRemoveFavoritePlayer(player);
            }
        }

        /// <summary>
        /// The message depends on the favourite count after the update: 19 shows the near-limit
        /// notice, 20 shows the maximum message formatted with 20, and any other value or null
        /// shows the plain success message. For example, adding a 19th player shows the information
        /// notice.
        /// </summary>
        protected async Task OpenPlayerFavouritePopup(int? count)
        {
            if (count.HasValue)
                switch (count)
                {
                    case 19:
                        await OpenErrorPopup(MessageTypes.InformationMsg, AppResources.PlayerFavWarningMsg);
                        break;
                    case 20:
                        await OpenErrorPopup(MessageTypes.WarningMsg, string.Format(AppResources.PlayerFavMaximumMsg, 20));
                        break;
                    default:
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg);
                        break;
                }
            else
                await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg);

        }

        /// <summary>
        /// Same scheme as players with limits 9 and 10: 9 favourites shows the notice, 10 the
        /// maximum message formatted with 10, anything else success.
        /// </summary>
        protected async Task OpenTournamentFavouritePopup(int? count)
        {
            if (count.HasValue)
                switch (count)
                {
                    case 9:
                        await OpenErrorPopup(MessageTypes.InformationMsg, AppResources.TournamentFavWarningMsg);
                        break;
                    case 10:
                        await OpenErrorPopup(MessageTypes.WarningMsg, string.Format(AppResources.TournamentFavMaximumMsg, 10));
                        break;
                    default:
                        await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.TournamentFavouriteMsg);
                        break;
                }
            else
                await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.TournamentFavouriteMsg);

        }

        protected async Task OpenErrorPopup(MessageTypes messageType, string message, bool hasBottomTab = false)
        {
            // Nothing is pushed while Constants.IsMessagePopopOpen is set, so the message for that
            // tap is dropped rather than queued.
            if (!Constants.IsMessagePopopOpen)
            {
                await PopupNavigation.Instance.PushAsync(new SnackBar(messageType, message, hasBottomTab));
            }
        }

        /// <summary>
        /// Toggles by PlayerId: a player already in FavouritePlayers is removed, otherwise added.
        /// The matching popular entry then copies player.IsFavorite, so both lists show the same
        /// state.
        /// </summary>
        internal void AddRemoveFavoritePlayer(PlayerInfo player)
        {
            if (FavouritePlayers != null)
            {
                var item = FavouritePlayers.Where(playr => playr.PlayerId.Equals(player.PlayerId)).FirstOrDefault();
                if (item != null)
                {
                    FavouritePlayers.Remove(item);
                }
                else
                {
                    FavouritePlayers.Add(player);
                }
                var playerInfoItem = FavouritePopularPlayers.Where(playr => playr.PlayerId.Equals(player.PlayerId)).FirstOrDefault();
                if (playerInfoItem != null)
                {
                    FavouritePopularPlayers.Where(playr => playr.PlayerId.Equals(player.PlayerId)).FirstOrDefault().IsFavorite = player.IsFavorite;
                }
                SetFavouriteNoPlayerMessage();
                // Setting the source to null and then back makes BindableLayout rebuild its
                // children, so changed IsFavorite values on existing items are redrawn.
                BindableLayout.SetItemsSource(PlayerFavList, null);
                BindableLayout.SetItemsSource(PlayerFavList, FavouritePlayers);
            }
            // Runs even when FavouritePlayers is null, and rebinds the whole popular collection,
            // not just the first 10.
            BindableLayout.SetItemsSource(PlayerFavPopularList, null);
            BindableLayout.SetItemsSource(PlayerFavPopularList, FavouritePopularPlayers);
        }

        internal void SetPopularTournments(List<TournamentCalendar> tournaments)
        {
            // A null or empty list is ignored and the current popular tournaments stay as they
            // were.
            if (tournaments != null && tournaments.Any())
            {
                _tournaments = tournaments;
                popularLabel1.IsVisible = true;
                TournentFavPopularList.IsVisible = true;
                FavoritePopularTournaments = new ObservableRangeCollection<TournamentCalendar>(tournaments?.Take(10));
                FavoriteTournaments = new ObservableRangeCollection<TournamentCalendar>(_favouriteService.GetFavoriteTournamentsDetailsList(AssociationType));
                // With no favourites, the first 10 keep the IsFavorite values they came with;
                // otherwise each flag is reset and set true only when some favourite's EventId
                // Contains this item's EventId.
                if (FavoriteTournaments != null && FavoriteTournaments.Any())
                    FavoritePopularTournaments.ForEach(item =>
                    {
                        item.IsFavorite = false;
                        item.IsFavorite = FavoriteTournaments.Where(ite => ite.EventId.Contains(item.EventId)).FirstOrDefault() != null;
                    });
                BindableLayout.SetItemsSource(TournentFavPopularList, null);
                BindableLayout.SetItemsSource(TournentFavPopularList, FavoritePopularTournaments);
            }
        }

        /// <summary>
        /// Same QUATEZO/IsLORVOTIXTournment split as SetFavPlayers; each favourite's SeparatorColor
        /// is set from the app resource PrimaryBorderColor, converted from a Xamarin.Forms Color to
        /// System.Drawing.Color.
        /// </summary>
        internal void SetFavTournments()
        {
            IsFavTournmrnts = true;
            FavLabel1.IsVisible = true;
            TournentFavList.IsVisible = true;
            if (AssociationType == AssociationType.QUATEZO)
            {
                FavoriteTournaments = new ObservableRangeCollection<TournamentCalendar>(
                    _favouriteService.GetFavoriteTournamentsDetailsList(AssociationType).Where(tournn => !tournn.IsLORVOTIXTournment).ToList());
            }
            else
            {
                FavoriteTournaments = new ObservableRangeCollection<TournamentCalendar>(_favouriteService.GetFavoriteTournamentsDetailsList(AssociationType).Where(tournn => tournn.IsLORVOTIXTournment).ToList());
            }

            FavoriteTournaments.ForEach(item => item.SeparatorColor = (System.Drawing.Color)(Color)global::Xamarin.Forms.Application.Current.Resources["PrimaryBorderColor"]);

            SetFavouriteNoTournmrntMessage();
            BindableLayout.SetItemsSource(TournentFavList, FavoriteTournaments);
        }

        /// <summary>
        /// Toggles by EventId: a tournament already in FavoriteTournaments is removed, otherwise it
        /// is added; the popular copy, if any, then takes tourcal.IsFavorite.
        /// </summary>
        internal void AddRemoveFavoriteTournment(TournamentCalendar tourcal)
        {
            TournamentCalendar FavouriteTourcnmt = null;
            if (FavoriteTournaments != null)
            {
                FavouriteTourcnmt = FavoriteTournaments.Where(playr => playr.EventId.Equals(tourcal.EventId)).FirstOrDefault();
            }

            if (FavouriteTourcnmt != null)
            {
                FavoriteTournaments.Remove(FavouriteTourcnmt);
            }
            else
            {
                FavoriteTournaments.Add(tourcal);
            }


            // Skipped until FavoritePopularTournaments is set by SetPopularTournments.
            if (FavoritePopularTournaments?.Where(playr => playr.EventId.Equals(tourcal.EventId)).FirstOrDefault() != null)
            {
                FavoritePopularTournaments.Where(playr => playr.EventId.Equals(tourcal.EventId)).FirstOrDefault().IsFavorite = tourcal.IsFavorite;
            }

            if (IsFavTournmrnts)
            {
                SetFavouriteNoTournmrntMessage();
            }

            // Both lists are cleared and rebound so BindableLayout redraws them with the updated
            // flags.
            BindableLayout.SetItemsSource(TournentFavPopularList, null);
            BindableLayout.SetItemsSource(TournentFavPopularList, FavoritePopularTournaments);
            BindableLayout.SetItemsSource(TournentFavList, null);
            BindableLayout.SetItemsSource(TournentFavList, FavoriteTournaments);
        }


        /// <summary>
        /// Expects FavoriteTournaments to be set; an empty list hides the label and list and shows
        /// NoFavsTour.
        /// </summary>
        private void SetFavouriteNoTournmrntMessage()
        {
            if (FavoriteTournaments.Count == 0)
            {
                FavLabel1.IsVisible = false;
                TournentFavList.IsVisible = false;
                NoFavsTour.IsVisible = true;
            }
            else
            {
                NoFavsTour.IsVisible = false;
                FavLabel1.IsVisible = true;
                TournentFavList.IsVisible = true;
            }
        }
        #endregion

        /// <summary>
        /// Forwards the sender and player unchanged to ReplacePlayer subscribers, if any.
        /// </summary>
        private void QUATEZOPlayerCardFrame_ReplacePlayer(object sender, PlayerInfo e)
        {
            ReplacePlayer?.Invoke(sender, e);
        }

        #region Tap events
        /// <summary>
        /// Raised with the tapped EventCard's BindingContext cast to TournamentCalendar, which is
        /// null if the context is some other type.
        /// </summary>
        private void TapGestureRecognizer_Tapped1(object sender, EventArgs e)
        {
            if (OnSearchTournment != null)
                OnSearchTournment(sender, (sender as EventCard).BindingContext as TournamentCalendar);
        }
        #endregion
    }
}
