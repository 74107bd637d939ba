/*
 * The header has a bindable background colour that defaults to transparent, and a write-only
 * switch that hides its separator.
 */
using Xamarin.Forms;

namespace SelriTra.Features.Tournament.Templates
{
    /// <summary>
    /// Group header of a tournament calendar list: the group key over a separator.
    /// </summary>
    public partial class TournamentsCalenderGroupHeaderTemplate : ContentView
    {
        /// <summary>
        /// Registered as bindable, so it can take a binding or style value; when unset it is
        /// transparent.
        /// </summary>
        public static readonly BindableProperty HeaderBackgroundColorProperty =
            BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(TournamentsCalenderGroupHeaderTemplate), Color.Transparent);

        public Color HeaderBackgroundColor
        {
            get => (Color)GetValue(HeaderBackgroundColorProperty);
            set => SetValue(HeaderBackgroundColorProperty, value);
        }

        public bool HideSeprator
        {
            // True hides the separator, and false shows it again.
            set => Separator.IsVisible = !value;
        }

        public TournamentsCalenderGroupHeaderTemplate()
        {
            InitializeComponent();
        }
    }
}
