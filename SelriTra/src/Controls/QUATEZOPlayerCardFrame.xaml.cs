/*
 * A player card that shows a favourite heart and, for favourites, an alarm icon, each drawn from
 * application resources, with a separate icon set for LORVOTIX cards. Tapping the heart flips the
 * bound PlayerInfo's favourite flag, redraws the icons and hands the tap to a listener event or
 * else a bindable command. Tapping the alarm opens a popup over _notificationsList, the card's own
 * list of notification switches. Toggles in the popup edit that list in place, so the card
 * snapshots the first three states first: closing restores them, and saving writes them through
 * the favourite service and updates channel subscriptions. Binding a PlayerInfo reloads both icons
 * and the switch states from stored settings.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using SelriTra.Abstractions;
using SelriTra.Models;
using Rg.Plugins.Popup.Services;
using SelriTra.Models.Enums;
using System.Linq;
using SelriTra.Utils;
using SelriTra.Features.Favourites;
using SelriTra.Features.Config;
using System.Threading.Tasks;
using SelriTra.Features.Localization;
using Xamarin.CommunityToolkit.ObjectModel;

namespace SelriTra.Controls
{
    public partial class QUATEZOPlayerCardFrame : ContentView
    {
        /// <summary>
        /// Player whose alerts popup was opened last; the save handler reads its id and stores it
        /// in the new settings.
        /// </summary>
        private PlayerInfo _player;
        /// <summary>
        /// Switch states copied from _notificationsList indexes 0 to 2 when the popup opens, and
        /// written back if it is closed without saving.
        /// </summary>
        private bool SwitchState1 = false;
        private bool SwitchState2 = false;
        private bool SwitchState3 = false;

        private INotificationService _notificationService;
        private IFavouriteService _favouriteService;
        /// <summary>
        /// The same instance is handed to the popup, so a toggle there changes these items
        /// directly. Save reads index 0 as news and highlights, 1 as match start and 2 as results.
        /// </summary>
        private ObservableRangeCollection<QUATEZOSwitch> _notificationsList;

        /// <summary>
        /// A new popup is created on every alarm tap. Close and save act on whichever one is
        /// current.
        /// </summary>
        public NotificationPopupControl NotificationPopup { get; private set; }

        public event EventHandler FavSelectedTapped;

        public event EventHandler FrameLoaded;

        public event EventHandler SelectPlayerTapped;

        /// <summary>
        /// These initialisers run before the constructor body, so every resource key must be
        /// present and hold a FontImageSource by the time a card is built.
        /// </summary>
        FontImageSource favIconSelect = (FontImageSource)Application.Current.Resources["HeartSelectIconDark"];

        FontImageSource favIcon = (FontImageSource)Application.Current.Resources["HeartIconDark"];

        FontImageSource favIconSelectLORVOTIX = (FontImageSource)Application.Current.Resources["HeartSelectIconDarkLORVOTIX"];

        FontImageSource favIconLORVOTIX = (FontImageSource)Application.Current.Resources["HeartIconDarkLORVOTIX"];

        FontImageSource alarmIconSelect = (FontImageSource)Application.Current.Resources["AlarmIconSelect"];

        FontImageSource alarmIcon = (FontImageSource)Application.Current.Resources["AlarmIcon"];

        FontImageSource alarmIconSelectLORVOTIX = (FontImageSource)Application.Current.Resources["AlarmIconSelectLORVOTIX"];

        FontImageSource alarmIconLORVOTIX = (FontImageSource)Application.Current.Resources["AlarmIconLORVOTIX"];

        /// <summary>
        /// When FavSelectedTapped has a subscriber, that event is raised instead and the command is
        /// not run.
        /// </summary>
        public static readonly BindableProperty FavoriteSelectedCommandProperty =
        BindableProperty.Create(nameof(FavoriteSelectedCommand), typeof(ICommand), typeof(QUATEZOPlayerCardFrame), null, BindingMode.TwoWay);
        public ICommand FavoriteSelectedCommand { get { return (ICommand)GetValue(FavoriteSelectedCommandProperty); } set { SetValue(FavoriteSelectedCommandProperty, value); } }

        public static readonly BindableProperty SelectedPlayerCommandProperty =
        BindableProperty.Create(nameof(SelectedPlayerCommand), typeof(ICommand), typeof(QUATEZOPlayerCardFrame), null, BindingMode.TwoWay);
        public ICommand SelectedPlayerCommand { get { return (ICommand)GetValue(SelectedPlayerCommandProperty); } set { SetValue(SelectedPlayerCommandProperty, value); } }

        public static readonly BindableProperty IsVisibileFavButtonProperty =
        BindableProperty.Create(nameof(IsVisibileFavButton), typeof(bool), typeof(QUATEZOPlayerCardFrame), true, BindingMode.TwoWay);

        /// <summary>
        /// A binding writes through SetValue and skips this setter, so FavoriteIcon visibility
        /// follows only assignments made in code.
        /// </summary>
        public bool IsVisibileFavButton
        {
            get { return (bool)GetValue(IsVisibileFavButtonProperty); }
            set
            {
                SetValue(IsVisibileFavButtonProperty, value);
                FavoriteIcon.IsVisible = value;
            }
        }


        /// <summary>
        /// The default text is worked out once, when the type is first used, so it keeps the
        /// language active at that moment.
        /// </summary>
        public static readonly BindableProperty SelectButtonTextProperty =
        BindableProperty.Create(nameof(SelectButtonText), typeof(string), typeof(QUATEZOPlayerCardFrame), AppResources.Select.ToUpper(), BindingMode.TwoWay);
        public string SelectButtonText
        {
            get { return (string)GetValue(SelectButtonTextProperty); }
            set { SetValue(SelectButtonTextProperty, value); }
        }

        public static readonly BindableProperty IsEnabelFavouriteProperty =
               BindableProperty.Create(nameof(IsEnabelFavourite), typeof(bool), typeof(QUATEZOPlayerCardFrame), true, BindingMode.TwoWay);

        public bool IsEnabelFavourite
        {
            get { return (bool)GetValue(IsEnabelFavouriteProperty); }
            set { SetValue(IsEnabelFavouriteProperty, value); }
        }

        public static readonly BindableProperty AssociationTypeProperty =
        BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(QUATEZOPlayerCardFrame), AssociationType.QUATEZO, BindingMode.TwoWay);
        public AssociationType AssociationType { get { return (AssociationType)GetValue(AssociationTypeProperty); } set { SetValue(AssociationTypeProperty, value); } }

        private bool _isFavorite;
        public bool IsFavorite
        {
            get { return _isFavorite; }
            // Assigning this always makes the heart visible, even when IsVisibileFavButton is
            // false.
            set
            {
                _isFavorite = value;

                // LORVOTIX cards use their own heart icons. Every other association uses the default
                // set.
                var iconBylanguage = ((AssociationType == AssociationType.LORVOTIX) ? (_isFavorite ? favIconSelectLORVOTIX : favIconLORVOTIX) : (_isFavorite ? favIconSelect : favIcon));

                FavoriteIcon.IsVisible = true;
                FavoriteIcon.Source = iconBylanguage;

            }
        }

        /// <summary>
        /// Write-only shortcut for the alarm icon's visibility.
        /// </summary>
        bool HasNotificationIconVisible
        {
            set
            {
                NotificationIcon.IsVisible = value;
            }
        }
        /// <summary>
        /// Only a stored flag. It does not show or hide the icon itself, but NotificationsOn and
        /// OnBindingContextChanged check it before they show the alarm.
        /// </summary>
        bool isNotificationIconVisible;
        public bool IsNotificationIconVisible
        {
            get { return isNotificationIconVisible; }
            set
            {
                isNotificationIconVisible = value;
            }
        }
        bool _notificationsOn;
        public bool NotificationsOn
        {
            // Setting this also redraws the alarm. For example, a LORVOTIX favourite with the icon
            // enabled and value true gets alarmIconSelectLORVOTIX, and a non-favourite hides the
            // icon whatever the value.
            set
            {
                _notificationsOn = value;
                // The icon only shows for a favourite whose notification icon is enabled.
                // Otherwise it is hidden.
                if (IsFavorite && IsNotificationIconVisible)
                {
                    HasNotificationIconVisible = true;
                    NotificationIcon.Source = (AssociationType == AssociationType.LORVOTIX) ? ((_notificationsOn) ? alarmIconSelectLORVOTIX : alarmIconLORVOTIX) : ((_notificationsOn) ? alarmIconSelect : alarmIcon);

                }
                else
                {
                    HasNotificationIconVisible = false;
                }
            }
            get { return _notificationsOn; }
        }

        public QUATEZOPlayerCardFrame()
        {
            InitializeComponent();

            // Reader view drops the headshot and narrows its column from 50 to 20.
            if (AppConfig.IsReaderView)
            {
                PlayerHeadShotFrame.IsVisible = false;
                playerheadshotCol.Width = 20;
                PlayerHeadShotFrame.WidthRequest = 0;
            }
            else
            {
                PlayerHeadShotFrame.IsVisible = true;
                playerheadshotCol.Width = 50;
                PlayerHeadShotFrame.WidthRequest = 30;
            }

            _notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            _favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            _notificationsList = QUATEZOMenuGenerator.PlayerNotificationsSwitchLinks();
        }

        /// <summary>
        /// Runs only for a PlayerInfo context. Other contexts leave the icons as they were and do
        /// not raise FrameLoaded.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext != null)
            {
                var item = (BindingContext as PlayerInfo);
                if (item != null)
                {
                    // The field, not the property, so the heart stays as the lines below set it.
                    _isFavorite = item.IsFavorite;
                    if (IsVisibileFavButton)
                    {
                        FavoriteIcon.IsVisible = true;
                        if (item.IsFavorite)
                        {
                            FavoriteIcon.Source = (AssociationType == AssociationType.LORVOTIX) ? favIconSelectLORVOTIX : favIconSelect;
                            if (IsNotificationIconVisible)
                            {
                                // The alarm is shown before settings are looked up, so with no
                                // stored settings it stays visible with its previous source.
                                NotificationIcon.IsVisible = true;
                                var data = _favouriteService.GetFavoritePlayerSettings(item.PlayerId);
                                if (data != null)
                                {
                                    // The alarm counts as on when any one of the three stored
                                    // flags is set. The NotificationsOn setter already redraws the
                                    // icon, and the next line sets the same source again.
                                    NotificationsOn = data.Notifications.MatchStart || data.Notifications.NewsHighlights || data.Notifications.Results;
                                    NotificationIcon.Source = (AssociationType == AssociationType.LORVOTIX) ? ((NotificationsOn) ? alarmIconSelectLORVOTIX : alarmIconLORVOTIX) : ((NotificationsOn) ? alarmIconSelect : alarmIcon);
                                }
                            }
                        }
                        else
                        {
                            FavoriteIcon.Source = (AssociationType == AssociationType.LORVOTIX) ? favIconLORVOTIX : favIcon;
                            HasNotificationIconVisible = false;
                        }
                    }
                    // Loads the switch states even when the heart is hidden, so the popup starts
                    // from stored settings. FrameLoaded fires only after this.
                    GetFavPlayerSettings(item);
                    FrameLoaded?.Invoke(this, null);
                }
            }
        }

        /// <summary>
        /// An event subscriber takes priority. Otherwise the command runs with the binding context
        /// as its parameter.
        /// </summary>
        private void OnSelectPlayerTapped(object sender, EventArgs args)
        {
            if (SelectPlayerTapped != null)
                SelectPlayerTapped.Invoke(sender, args);
            else
                SelectedPlayerCommand?.Execute(BindingContext);
        }

        private void FavoriteIcon_Tapped(object sender, EventArgs e)
        {
            if (sender is ImageButton button)
            {
                if (BindingContext is PlayerInfo item)
                {
                    // Flips the model's flag and the card's flag together. The IsFavorite setter
                    // redraws the heart to match.
                    IsFavorite = item.IsFavorite = !item.IsFavorite;
                    // A new favourite starts with news and highlights on, and a removed one hides
                    // the alarm.
                    NotificationsOn = IsFavorite;
                    // Refreshes the switches from the favourite service after the toggle. If no
                    // settings are stored for the player, the switches keep their earlier values.
                    GetFavPlayerSettings(item);
                    if (FavSelectedTapped != null)
                        FavSelectedTapped.Invoke(sender, e);
                    else
                        FavoriteSelectedCommand?.Execute(item);
                }
            }
        }

        /// <summary>
        /// Matches switches by SwitchType, not by position. Any switch of another type is left
        /// unchanged.
        /// </summary>
        public void GetFavPlayerSettings(PlayerInfo player)
        {
            var existingData = _favouriteService.GetFavoritePlayerSettings(player.PlayerId);
            if (existingData != null)
            {

                foreach (var EditedItem in _notificationsList)
                {
                    switch (EditedItem.SwitchType)
                    {
                        case QUATEZOSwitchType.NewsAndHighlights:
                            EditedItem.SwitchState = existingData.Notifications.NewsHighlights;
                            break;
                        case QUATEZOSwitchType.MatchStart:
                            EditedItem.SwitchState = existingData.Notifications.MatchStart;
                            break;
                        case QUATEZOSwitchType.Results:
                            EditedItem.SwitchState = existingData.Notifications.Results;
                            break;
                    }
                }

            }
        }

        private async void OnAlertTapped(object sender, EventArgs e)
        {
            // The snapshot is taken before the sender and context checks, and it assumes the list
            // has at least three items.
            SwitchState1 = _notificationsList[0].SwitchState;
            SwitchState2 = _notificationsList[1].SwitchState;
            SwitchState3 = _notificationsList[2].SwitchState;
            if (sender is ImageButton button)
            {
                if (this.BindingContext is PlayerInfo item)
                {
                    _player = item;

                    // For example, "Ana Lopez" gives the header "Ana Lopez Alerts".
                    string title = item.FirstName + " " + item.LastName + " Alerts";

                    NotificationPopup = new NotificationPopupControl()
                    {
                        CloseWhenBackgroundIsClicked = false,
                        BackgroundInputTransparent = false,
                        NotificationHeaderTitle = title,
                        NotificationListHeight = 300,
                        NotificationItemsList = _notificationsList
                    };
                    // The close and save handlers detach themselves when they run, so a popup
                    // reports at most one close or save to this card.
                    NotificationPopup.SwitchToggled += NotificationPopup_SwitchToggled;
                    NotificationPopup.NotificationPopupCloseTapped += NotificationPopup_NotificationPopupCloseTapped;
                    NotificationPopup.SaveNotificationPopupCloseTapped += NotificationPopup_SaveNotificationPopupCloseTapped;

                    await PopupNavigation.Instance.PushAsync(NotificationPopup);

                }
            }

        }
        /// <summary>
        /// Write the toggled value back to the QUATEZOSwitch behind the switch view, which is an
        /// item of _notificationsList.
        /// </summary>
        private void NotificationPopup_SwitchToggled(object sender, EventArgs e)
        {
            var swithObj = (sender as QUATEZOSwitchView);
            if (swithObj.BindingContext is QUATEZOSwitch atpswitc)
            {
                atpswitc.SwitchState = (sender as QUATEZOSwitchView).SwitchState;
            }
        }

        /// <summary>
        /// Undoes the in-place edits made through SwitchToggled by restoring the snapshot taken
        /// when the popup opened.
        /// </summary>
        private void NotificationPopup_NotificationPopupCloseTapped(object sender, EventArgs e)
        {
            NotificationPopup.NotificationPopupCloseTapped -= NotificationPopup_NotificationPopupCloseTapped;
            NotificationPopup.SaveNotificationPopupCloseTapped -= NotificationPopup_SaveNotificationPopupCloseTapped;

            _notificationsList[0].SwitchState = SwitchState1;
            _notificationsList[1].SwitchState = SwitchState2;
            _notificationsList[2].SwitchState = SwitchState3;
        }

        private void NotificationPopup_SaveNotificationPopupCloseTapped(object sender, EventArgs e)
        {
            try
            {
                NotificationPopup.NotificationPopupCloseTapped -= NotificationPopup_NotificationPopupCloseTapped;
                NotificationPopup.SaveNotificationPopupCloseTapped -= NotificationPopup_SaveNotificationPopupCloseTapped;

                // When the player has no stored settings, nothing is saved and the icons keep
                // their state.
                var existingItem = _favouriteService.GetFavoritePlayerSettings(_player.PlayerId);

                if (this._notificationsList != null)
                {
                    if (existingItem != null)
                    {
                        // Copy of the settings as they stood before this save. If every alert is
                        // turned off, it is used to find which channels to leave.
                        var existingNotifications = new PlayerSettings()
                        {
                            PlayerDetails = existingItem.PlayerDetails,
                            Notifications = existingItem.Notifications

                        };

                        var notificationItems = new PlayerNotifications()
                        {
                            NewsHighlights = _notificationsList[0].SwitchState,
                            MatchStart = _notificationsList[1].SwitchState,
                            Results = _notificationsList[2].SwitchState
                        };

                        // Unchanged flags end the save here, with no write and no subscription
                        // change.
                        if (notificationItems.NewsHighlights == existingItem.Notifications.NewsHighlights && notificationItems.MatchStart == existingItem.Notifications.MatchStart
                              && notificationItems.Results == existingItem.Notifications.Results)
                        {
                            return;
                        }
                        else
                        {
                            var newItem = new PlayerSettings()
                            {
                                PlayerDetails = _player,
                                Notifications = notificationItems
                            };

                            _favouriteService.ModifyFavoritePlayer(newItem);
                            // On when any switch is on. For example, news off, match start on and
                            // results off gives true and the selected alarm icon.
                            NotificationsOn = (newItem.Notifications.NewsHighlights || newItem.Notifications.MatchStart || newItem.Notifications.Results) ? true : false;
                            NotificationIcon.Source = (AssociationType == AssociationType.LORVOTIX) ? ((NotificationsOn) ? alarmIconSelectLORVOTIX : alarmIconLORVOTIX) : ((NotificationsOn) ? alarmIconSelect : alarmIcon);

                            // With alerts on, the full list of subscribed channels from the
                            // favourite service is sent again. With all alerts off, only the
                            // channels from the previous settings are unsubscribed. A card that is
                            // not a favourite changes no subscriptions.
                            if (NotificationsOn && IsFavorite)
                            {
                                _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
                            }
                            else if (IsFavorite && (!NotificationsOn))
                            {
                                _notificationService.UnSubscribeToChannels(_favouriteService.FindPlayerChannelsUserSelected(existingNotifications).ToArray());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Chooses the message from the favourites count: 19 gives an information warning and 20 a
        /// warning with the maximum of 20 filled in. Any other value, including null, shows the
        /// success message.
        /// </summary>
        protected async Task OpenPlayerFavouritePopup(int? count)
        {
            switch (count)
            {
                case 19:
                    await OpenErrorPopup(MessageTypes.InformationMsg, AppResources.PlayerFavWarningMsg, false);
                    break;
                case 20:
                    await OpenErrorPopup(MessageTypes.WarningMsg, string.Format(AppResources.PlayerFavMaximumMsg, 20), false);
                    break;
                default:
                    await OpenErrorPopup(MessageTypes.SuccessMsg, AppResources.PlayerFavouriteMsg, false);
                    break;
            }
        }

        /// <summary>
        /// Does nothing while Constants.IsMessagePopopOpen is true, so only one message popup is
        /// pushed at a time.
        /// </summary>
        protected async Task OpenErrorPopup(MessageTypes messageType, string message, bool hasBottomTab = false)
        {
            if (!Constants.IsMessagePopopOpen)
            {
                await PopupNavigation.Instance.PushAsync(new SnackBar(messageType, message, hasBottomTab));
            }
        }
    }
}
