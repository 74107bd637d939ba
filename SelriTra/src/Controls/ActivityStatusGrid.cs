/*
 * Shows a page's loading state over its content: one grid holds a spinner and a message label,
 * both hidden at first. A change to IsBusy, ShowMessage or Message reruns OnStatusChanged, which
 * recomputes both children from all three values at once, so the order in which a page sets them
 * does not matter. Busy always wins over the message.
 */
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// Page status area: a busy indicator while IsBusy, otherwise the Message when ShowMessage.
    /// </summary>
    public class ActivityStatusGrid : Grid
    {
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(ActivityStatusGrid), false, propertyChanged: OnStatusChanged);
        public static readonly BindableProperty ShowMessageProperty = BindableProperty.Create(nameof(ShowMessage), typeof(bool), typeof(ActivityStatusGrid), false, propertyChanged: OnStatusChanged);
        public static readonly BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(ActivityStatusGrid), string.Empty, propertyChanged: OnStatusChanged);
        public static readonly BindableProperty MessageTypeProperty = BindableProperty.Create(nameof(MessageType), typeof(MessageTypes), typeof(ActivityStatusGrid), MessageTypes.ErrorMsg);
        /// <summary>
        /// Copies the new style straight onto the label; a null style clears it.
        /// </summary>
        public static readonly BindableProperty MessageTextStyleProperty = BindableProperty.Create(nameof(MessageTextStyle), typeof(Style), typeof(ActivityStatusGrid), null, propertyChanged: (b, o, n) => ((ActivityStatusGrid)b).messageLabel.Style = (Style)n);

        readonly ActivityIndicator busyIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, IsVisible = false };
        readonly Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Center, IsVisible = false };

        public ActivityStatusGrid()
        {
            // Lies over the content it reports on, so taps go through to that content.
            InputTransparent = true;
            // Both children sit stacked in the same single cell; they never show together because
            // the label's visibility requires IsBusy to be false.
            Children.Add(busyIndicator);
            Children.Add(messageLabel);
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public bool ShowMessage
        {
            get => (bool)GetValue(ShowMessageProperty);
            set => SetValue(ShowMessageProperty, value);
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public MessageTypes MessageType
        {
            get => (MessageTypes)GetValue(MessageTypeProperty);
            set => SetValue(MessageTypeProperty, value);
        }

        public Style MessageTextStyle
        {
            get => (Style)GetValue(MessageTextStyleProperty);
            set => SetValue(MessageTextStyleProperty, value);
        }

        static void OnStatusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var grid = (ActivityStatusGrid)bindable;
            // IsRunning follows IsVisible, so the spinner never animates while hidden.
            grid.busyIndicator.IsVisible = grid.busyIndicator.IsRunning = grid.IsBusy;
            // The text is refreshed even while the label is hidden, so it is current when the
            // label appears.
            grid.messageLabel.Text = grid.Message;
            // Example: IsBusy true and ShowMessage true shows only the spinner; IsBusy false and
            // ShowMessage true shows Message; both false hides everything.
            grid.messageLabel.IsVisible = !grid.IsBusy && grid.ShowMessage;
        }
    }
}
