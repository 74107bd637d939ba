/*
 * Lists the user's favourite players for one association type, and can also swap one of them for a
 * pending player. When a pending player is given and twenty or more favourites already exist, the
 * page becomes a replace screen; otherwise it is a plain list. OnAppearing reloads the list and
 * sets a flag that OnFrameLoaded copies into each card. Tapping a card runs ReplacePlayer, which
 * updates the favourites, resends notification subscriptions and goes back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Abstractions;
using SelriTra.Controls;
using SelriTra.Features.Favourites;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace SelriTra.Features.MyFeed
{
    using Shell = Xamarin.Forms.Shell;
    public partial class FavouritePlayersSummaryPage : ContentBasePage
    {
        protected readonly IFavouriteService _favouriteService;
        protected readonly INotificationService _notificationService;
        public ObservableRangeCollection<PlayerInfo> FavPlayers { get; set; }
        /// <summary>
        /// Pending player to add; set only by the second constructor and cleared by OnBackPress,
        /// and null means plain list mode.
        /// </summary>
        private PlayerInfo currentPlayer;
        /// <summary>
        /// Set in OnAppearing before ItemsSource is assigned, so cards loaded from that source read
        /// the current value.
        /// </summary>
        private bool ShowFavPlayerBtn;
        private AssociationType _associationtype;
        public FavouritePlayersSummaryPage(AssociationType associationtype)
        {
            InitializeComponent();
            this._associationtype = associationtype;

            Shell.SetTabBarIsVisible(this, false);
            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            string backIcon = "";
            if (DeviceInfo.Platform.ToString() != "Android")
            {
                backIcon = "Back";
            }
            Shell.SetBackButtonBehavior(this,
                new BackButtonBehavior()
                {
                    IconOverride = backIcon,
                    Command = new Command(() =>
                    {
                        OnBackPress();
                    })
                });

        }
        public FavouritePlayersSummaryPage(PlayerInfo playerInfo, AssociationType associationtype) : this(associationtype)
        {
            currentPlayer = playerInfo;
        }
        public override Task OnBackPress()
        {
            // With currentPlayer cleared, a later OnAppearing on this instance shows the plain
            // list.
            FavPlayersCollectionView.ItemsSource = null;
            currentPlayer = null;
            return base.OnBackPress();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Read again on every appearance, so changes made elsewhere show up.
            var _favPlayers = _favouriteService.GetFavoritePlayersDetailsList(_associationtype).ToList();
            if (currentPlayer == null)
            {
                ShowFavPlayerBtn = true;
                SummaryMsgLabel.IsVisible = ReplacePlayerMsgLabel.IsVisible = false;
                SearchControlName.IsVisible = Headerlabel.IsVisible = true;
                FavPlayers = new ObservableRangeCollection<PlayerInfo>(_favPlayers);
                FavPlayersCollectionView.ItemsSource = FavPlayers;
            }
            else if (_favPlayers != null && _favPlayers.Count >= 20)
            {
                // Replace mode, e.g. 20 favourites plus a pending player: card buttons are hidden
                // and the replace messages are shown. With 5 favourites, the else branch below
                // shows the plain list instead.
                ShowFavPlayerBtn = false;
                SummaryMsgLabel.IsVisible = ReplacePlayerMsgLabel.IsVisible = true;
                SearchControlName.IsVisible = Headerlabel.IsVisible = false;
                FavPlayers = new ObservableRangeCollection<PlayerInfo>(_favPlayers);
                FavPlayersCollectionView.ItemsSource = FavPlayers;
            }
            else
            {
                ShowFavPlayerBtn = true;
                SummaryMsgLabel.IsVisible = ReplacePlayerMsgLabel.IsVisible = false;
                SearchControlName.IsVisible = Headerlabel.IsVisible = true;
                FavPlayers = new ObservableRangeCollection<PlayerInfo>(_favPlayers);
                FavPlayersCollectionView.ItemsSource = FavPlayers;
            }

            telemetryService.TrackEvent("screenView", "screenName", "MyFeed/PlayersSummary");
        }

        private void OnFrameLoaded(object sender, System.EventArgs e)
        {
            var frame = sender as QUATEZOPlayerCardFrame;
            // Runs once per card as it loads, so cards loaded before a later flag change keep the
            // old setting.
            frame.IsVisibileFavButton = ShowFavPlayerBtn;
        }
        private async void OnReplaceTapped(object sender, System.EventArgs e)
        {
            var frame = sender as QUATEZOPlayerCardFrame;
            // The card's binding context is the player it shows; other contexts leave player null
            // and the tap does nothing.
            var player = frame.BindingContext as PlayerInfo;

            if (player != null)
            {
                await ReplacePlayer(player);
            }
        }
        private async Task ReplacePlayer(PlayerInfo player)
        {
            // Only acts when a pending player exists; in plain list mode taps do nothing.
            if (currentPlayer != null)
            {
                // Removing before adding keeps the count unchanged, so 20 favourites stay 20.
                _favouriteService.RemoveFavoritePlayer(player);
                FavPlayers.Remove(player);

                // The added player starts with default notification settings.
                _favouriteService.AddFavoritePlayer(new PlayerSettings { PlayerDetails = currentPlayer, Notifications = new PlayerNotifications() }, _associationtype);
                FavPlayers.Add(currentPlayer);
                FavPlayersCollectionView.ItemsSource = FavPlayers;

                // Subscriptions are rebuilt from the service's channel list after both changes.
                await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());

                await OnBackPress();
            }


        }
    }
}
