/*
 * A reusable list-row view that exposes bindable properties for a left image, a title, a micro
 * label's visibility, a right image and an enabled state, so pages can bind data into the row.
 * Changing the enabled state swaps the style of the named ListButtonControlName element between
 * two application-level styles.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListButtonControl : ContentView
    {
        public static readonly BindableProperty LeftButtonImageSourceProperty =
            BindableProperty.Create(
                nameof(LeftButtonImageSource), typeof(object),
                typeof(ListButtonControl), propertyChanged: null);

        public object LeftButtonImageSource
        {
            get => GetValue(LeftButtonImageSourceProperty);
            set => SetValue(LeftButtonImageSourceProperty, value);
        }
        public static readonly BindableProperty MicroLabelVisibleProperty =
            BindableProperty.Create(
                nameof(MicroLabelVisible), typeof(bool),
                typeof(ListButtonControl), false);

        public bool MicroLabelVisible
        {
            get => (bool)GetValue(MicroLabelVisibleProperty);
            set => SetValue(MicroLabelVisibleProperty, value);
        }
        public static readonly BindableProperty ButtonTitleProperty =
            BindableProperty.Create(
                nameof(ButtonTitle), typeof(string),
                typeof(ListButtonControl), propertyChanged: null);

        public string ButtonTitle
        {
            get => (string)GetValue(ButtonTitleProperty);
            set => SetValue(ButtonTitleProperty, value);
        }
        /// <summary>
        /// The default is read from Application.Current.Resources when the static field
        /// initializes, so Application.Current and the "ArrowRightIconDark" key must exist by then;
        /// every instance shares that one default object.
        /// </summary>
        public static readonly BindableProperty RightButtonImageSourceProperty =
            BindableProperty.Create(
                nameof(RightButtonImageSource), typeof(object),
                typeof(ListButtonControl), Application.Current.Resources["ArrowRightIconDark"]);

        public object RightButtonImageSource
        {
            get => GetValue(RightButtonImageSourceProperty);
            set => SetValue(RightButtonImageSourceProperty, value);
        }
        /// <summary>
        /// Because the default is true and the change callback only fires on an actual change, a
        /// control left enabled keeps whatever style its element starts with.
        /// </summary>
        public static readonly BindableProperty IsListButtonEnabledProperty =
            BindableProperty.Create(
                nameof(IsListButtonEnabled), typeof(bool),
                typeof(ListButtonControl), defaultValue: true,
                propertyChanged: OnIsListButtonEnabledChanged);

        public bool IsListButtonEnabled
        {
            get => (bool)GetValue(IsListButtonEnabledProperty);
            set => SetValue(IsListButtonEnabledProperty, value);
        }

        private static void OnIsListButtonEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ListButtonControl listButtonControl)
            {
                // Setting false, for example, picks "DisabledListViewStyle"; both style keys must
                // exist in the application resources.
                var style = (bool)newValue ? (Style)Application.Current.Resources["EnabledListViewStyle"] : (Style)Application.Current.Resources["DisabledListViewStyle"];

                listButtonControl.ListButtonControlName.Style = style;
            }          
        }

        public ListButtonControl()
        {
            // Builds the named child elements; ListButtonControlName is not available before this
            // call.
            InitializeComponent();
        }
    }
}
