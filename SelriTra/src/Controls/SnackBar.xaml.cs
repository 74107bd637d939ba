/*
 * Shows a message popup with an icon picked by message type, used either as a self-closing toast
 * with a shrinking progress bar or as a dimmed overlay that stays until closed. The constructor
 * sets the icon and style and raises the shared Constants.IsMessagePopopOpen flag, which
 * OnDisappearing clears. Close, called from the button or the toast timer, sets IsClose to stop
 * the timer and then removes the popup-stack page whose Title equals "SnackBarName". The
 * write-only properties at the end let callers restyle the popup after construction.
 */
using System;
using SelriTra.Models.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using Xamarin.Forms.Xaml;
using System.Linq;
using Rg.Plugins.Popup.Extensions;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SnackBar : PopupPage
    {
        /// <summary>
        /// Chosen once in the constructor and read in OnAppearing to decide the bottom spacing.
        /// </summary>
        readonly bool HasBottomTab;
        /// <summary>
        /// Timer interval in milliseconds for the toast countdown.
        /// </summary>
        private const Int32 SnackBarCloseTime = 10;
        /// <summary>
        /// Set by Close so the toast timer callback stops on its next tick.
        /// </summary>
        bool IsClose;

        /// <summary>
        /// Bindable so the XAML can bind to the text; it defaults to null.
        /// </summary>
        public static readonly BindableProperty MessageProperty = BindableProperty.Create(propertyName: nameof(Message),
            returnType: typeof(string),
            declaringType: typeof(SnackBar),
            defaultValue: null,
            propertyChanged: null);

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public SnackBar(MessageTypes messageType, string message, bool hasBottomTab = false)
        {
            InitializeComponent();
            IsClose = false;

            HasBottomTab = hasBottomTab;
            Message = message;
            SetCheckImageIcon(messageType);
            HandleMessageType(messageType);

            Constants.IsMessagePopopOpen = true;
        }

        /// <summary>
        /// ToastMsg and any other unlisted type fall to default, so the icon keeps whatever source
        /// the XAML gives it.
        /// </summary>
        private void SetCheckImageIcon(MessageTypes messageTypes)
        {
            switch (messageTypes)
            {
                case MessageTypes.ErrorMsg:
                    checkIcon.Source = (FontImageSource)Application.Current.Resources["BlockedIconRed"];
                    break;
                case MessageTypes.SuccessMsg:
                    checkIcon.Source = (FontImageSource)Application.Current.Resources["CircleCheckIconGreen"];
                    break;
                case MessageTypes.InformationMsg:
                    checkIcon.Source = (FontImageSource)Application.Current.Resources["InfoIconWhite"];
                    break;
                case MessageTypes.WarningMsg:
                    checkIcon.Source = (FontImageSource)Application.Current.Resources["WarningIconYellow"];
                    break;
                default:
                    break;
            }
        }

        protected override void OnDisappearing()
        {
            Constants.IsMessagePopopOpen = false;
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The inset is only used on iOS, where it keeps the bar clear of the home indicator.
            var bottomInset = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets().Bottom;
            #region HasBottomTab
            if (!HasBottomTab)
            {
                // With no tab bar below, the spacer row collapses.
                BottomSpaceHeight.Height = 0;
            }
            else
            {
                // With a tab bar, the bar is lifted above it; for example, an iOS inset of 34
                // gives a bottom padding of 50.
                Padding = new Thickness(0, 0, 0, Device.RuntimePlatform == Device.iOS ? (bottomInset + 16) : 52);
            }


            #endregion

        }

        void CloseButton_Clicked(object sender, EventArgs e)
        {
            Close();

        }

        public void Close()
        {
            IsClose = true;
            // The work is posted to the main thread because the toast timer can call Close and the
            // page is changed here.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    Message = string.Empty;
                    progressBar.Progress = 1;
                    // The page is found by title instead of using this instance, so it is
                    // whichever matching popup comes first in the stack.
                    PopupPage snackBar = PopupNavigation.Instance.PopupStack?.Where(it => it.Title != null && it.Title.Equals(nameof(SnackBarName)))?.FirstOrDefault();
                    if (snackBar != null)
                    {
                        await PopupNavigation.Instance.RemovePageAsync(snackBar);
                    }
                }
                catch (Exception)
                {

                }
            });
        }

        private void HandleMessageType(MessageTypes messageType)
        {
            switch (messageType)
            {
                // Only toasts get the countdown; other types stay open with a 40% black backdrop
                // until closed.
                case MessageTypes.ToastMsg:
                    this.BackgroundColor = Color.Transparent;
                    progressBar.IsVisible = true;
                    StartTimer();
                    maingrid.BackgroundColor = (Color)Application.Current.Resources["QUATEZOMediumGrey"];
                    break;
                default:
                    this.BackgroundColor = new Color(0, 0, 0, 0.4);
                    progressBar.IsVisible = false;
                    maingrid.BackgroundColor = (Color)Application.Current.Resources["QUATEZOMediumGrey"];
                    break;
            }
        }

        private void StartTimer()
        {
            progressBar.Progress = 1;
            // From 1, each 10 ms tick posts a 0.003 decrease, so about 334 ticks (roughly 3.3
            // seconds) pass before the progress reaches 0 and Close runs. Returning false stops
            // the timer.
            Device.StartTimer(TimeSpan.FromMilliseconds(SnackBarCloseTime), () =>
            {
                if (IsClose)
                    return false;

                if (progressBar.Progress <= 0)
                {
                    Close();
                    return false;
                }
                else
                {
                    // The decrease is queued to the main thread, so the next check can still see
                    // the older value.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        progressBar.Progress -= 0.003;
                    });
                    return true;
                }
            });

        }

        /// <summary>
        /// These setters have no getters and change the XAML elements directly.
        /// </summary>
        public Color SnackBarBackGround { set => maingrid.BackgroundColor = value; }
        public Color MessageTextColor { set => labelMessage.TextColor = value; }
        public Color SnackBarProgressColor { set => progressBar.ProgressColor = value; }
        public FontImageSource CheckIconImageSource { set => checkIcon.Source = value; }
    }
}
