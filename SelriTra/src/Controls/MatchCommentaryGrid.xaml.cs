/*
 * Switches the style of the inner MatchCommentaryGridName element between two application-wide
 * styles, driven by the bindable HasKeyMoment flag. Any value change, from code or a binding, runs
 * the static callback, which looks the style up by key.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class MatchCommentaryGrid : Grid
    {
        public MatchCommentaryGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to true, but the callback runs only when the value changes, so the default
        /// alone applies no style.
        /// </summary>
        public static readonly BindableProperty HasKeyMomentProperty = BindableProperty.Create(
            "HasKeyMoment",
            typeof(bool),
            typeof(MatchCommentaryGrid),
            true,
            propertyChanged: OnHasKeyMoment);

        public bool HasKeyMoment
        {
            get { return (bool)GetValue(HasKeyMomentProperty); }
            set { SetValue(HasKeyMomentProperty, value); }
        }

        private static void OnHasKeyMoment(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is MatchCommentaryGrid grid)
            {
                // True picks the key-moment style and false the regular one; both keys must exist
                // in the application resources, or the lookup throws.
                var setStyle = ((bool)newValue) ? (Style)Application.Current.Resources["KeyMomentGridStyle"] : (Style)Application.Current.Resources["RegularMomentGridStyle"];

                grid.MatchCommentaryGridName.Style = setStyle;
            }
        }
    }
}
