/*
 * Shows a player headshot inside a Frame whose colors and placeholder image follow the Org
 * bindable property. Setting Org runs OnAssociationChanged, which picks resource colors and a
 * default headshot image for the QUATEZO match or for any other value, using white in dark theme.
 * In reader view no styling is applied.
 */
using SelriTra.Features.Config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class PlayerHeadshotControl : Frame
    {
        /// <summary>
        /// Has no change callback, so setting it never restyles the frame.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(string), typeof(PlayerHeadshotControl), null, BindingMode.OneWay);

        public static readonly BindableProperty OrgProperty =
           BindableProperty.Create(nameof(Org), typeof(string), typeof(PlayerHeadshotControl), null, BindingMode.OneWay, propertyChanged: OnAssociationChanged);

        public PlayerHeadshotControl()
        {
            InitializeComponent();

            // Runs right after InitializeComponent so the XAML-created image exists; its current
            // source is dropped from every cache type.
            FFImageLoading.Forms.CachedImage.InvalidateCache(this.PlayerHeadshotImg.Source, FFImageLoading.Cache.CacheType.All, true);
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string Org
        {
            get { return (string)GetValue(OrgProperty); }
            set { SetValue(OrgProperty, value); }
        }

        private static void OnAssociationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Returns before the cast, leaving the XAML-defined colors and placeholders untouched.
            if (AppConfig.IsReaderView)
            {
                return;
            }

            PlayerHeadshotControl thisControl = (PlayerHeadshotControl)bindable;
            // The comparison ignores case, so "quatezo" matches; a null Org does not match and
            // falls to the else branch.
            if (string.Compare(thisControl.Org, "QUATEZO", true) == 0)
            {
                var defaultColor = App.HasDarkTheme ? Color.White : (Color)Application.Current.Resources["QUATEZOPrimaryColor"];

                thisControl.PlayerHeadshotFrame.BackgroundColor =
                    thisControl.PlayerHeadshotFrame.BorderColor = defaultColor;

                // The resource must be a string, or the cast throws; the same image serves both
                // loading and error states.
                thisControl.PlayerHeadshotImg.LoadingPlaceholder =
                    thisControl.PlayerHeadshotImg.ErrorPlaceholder = (Xamarin.Forms.ImageSource)(string)Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"];
            }
            else
            {
                // Unlike the QUATEZO branch, this background ignores the dark theme.
                thisControl.PlayerHeadshotFrame.BackgroundColor = (Color)Application.Current.Resources["QUATEZOWhite"];

                var defaultColor = App.HasDarkTheme ? Color.White : (Color)Application.Current.Resources["LORVOTIXPrimaryColor"];

                thisControl.PlayerHeadshotFrame.BorderColor = defaultColor;

                thisControl.PlayerHeadshotImg.LoadingPlaceholder =
                    thisControl.PlayerHeadshotImg.ErrorPlaceholder = (Xamarin.Forms.ImageSource)(string)Application.Current.Resources["DefaultPlayerHeadShot"];
            }
        }
    }
}
