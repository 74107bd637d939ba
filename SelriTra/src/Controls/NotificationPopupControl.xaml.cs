/*
 * Shows a popup page with a header title and a list of QUATEZOSwitch items, whose list height can
 * be set from outside. The close image, the hardware back button and the button all dismiss the
 * popup through ClosePopup, which pops the topmost page off the Rg.Plugins.Popup navigation stack.
 * Each of these also raises a public event so the host page can react. Switch toggles from the
 * list rows are re-raised as SwitchToggled.
 */
using SelriTra.Models;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class NotificationPopupControl : PopupPage
    {
        #region BindableProperty
        public static readonly BindableProperty NotificationHeaderTitleProperty = BindableProperty.Create("NotificationHeaderTitle", typeof(string), typeof(NotificationPopupControl), string.Empty, BindingMode.OneWay, null, null, null, null, null);
        public static readonly BindableProperty NotificationListHeightProperty = BindableProperty.Create(nameof(NotificationListHeight), typeof(int)
           , typeof(NotificationPopupControl)
            , defaultValue: null);

        public static readonly BindableProperty NotificationItemsListProperty = BindableProperty.Create(
            "NotificationItemsList",
            typeof(ObservableRangeCollection<QUATEZOSwitch>),
            typeof(NotificationPopupControl), null, BindingMode.OneWay, null, null, null, null, null);
        #endregion

        #region  Event

        public event EventHandler NotificationPopupCloseTapped;
        public event EventHandler SaveNotificationPopupCloseTapped;

        #endregion

        #region properties
        public string NotificationHeaderTitle
        {
            get => (string)GetValue(NotificationHeaderTitleProperty);
            set => SetValue(NotificationHeaderTitleProperty, value);
        }

        public int NotificationListHeight
        {
            get => (int)GetValue(NotificationListHeightProperty);
            set
            {
                SetValue(NotificationListHeightProperty, value);
                // Copies the height onto the flyout element as well, so setting 300 makes it
                // request a height of 300.
                flyout.HeightRequest = value;
            }
        }

        public ObservableRangeCollection<QUATEZOSwitch> NotificationItemsList
        {
            get => (ObservableRangeCollection<QUATEZOSwitch>)GetValue(NotificationItemsListProperty);
            set => SetValue(NotificationItemsListProperty, value);
        }
        #endregion

        public NotificationPopupControl()
        {
            InitializeComponent();
        }

        void OnNotificationCloseImageGestureRecognizerTapped(object sender, EventArgs e)
        {
            NotificationPopupCloseTapped?.Invoke(sender, e);
            ClosePopup();
        }

        protected override bool OnBackButtonPressed()
        {
            // No gesture is behind this close, so subscribers receive a null sender and null event
            // args.
            NotificationPopupCloseTapped?.Invoke(null, null);
            ClosePopup();
            // Returning true marks the back press as handled, so the default back navigation does
            // not run and ClosePopup does the dismissal.
            return true;
        }

        /// <summary>
        /// Pops whatever popup is on top, with animation, and only if the stack is not empty.
        /// Callers do not await it.
        /// </summary>
        async void ClosePopup()
        {
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }

        void Button_Clicked(object sender, System.EventArgs e)
        {
            // ClosePopup runs only until its first await, so the save event fires before the pop
            // animation has finished.
            ClosePopup();
            SaveNotificationPopupCloseTapped?.Invoke(sender, e);
        }

        #region EventHandler

        public event EventHandler<EventArgs> SwitchToggled;

        void QUATEZOSwitchGrid_SwitchToggled(object sender, System.EventArgs e)
        {
            // The sender is the toggled row's QUATEZOSwitchGrid, passed through unchanged.
            SwitchToggled?.Invoke(sender, e);
        }

        #endregion
    }
}
