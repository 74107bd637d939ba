/*
 * A page header built on a Grid whose write-only properties collapse rows, swap icons and colours,
 * and pick sponsor artwork for one of two associations. The constructor loads the XAML, sets the
 * dark back-arrow icon and widens the title margins on larger devices. The page's setters then
 * adjust that state, and the last setter to run wins. CurrentAssociationType stores the chosen
 * association, which the sponsor tap handler later reads to pick the URL to open. Toggle taps swap
 * the sponsor logo directly and re-raise the tap to subscribers.
 */
using SelriTra.Models.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Templates;
using System;

namespace SelriTra.Headers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicNavigationControlTemplate : Grid
    {
        /// <summary>
        /// Backing field read by OnSponsor_Tapped; it holds the enum's zero value until the setter
        /// first runs.
        /// </summary>
        private AssociationType _currentAssociationType;

        /// <summary>
        /// Raised after the sponsor logo has been updated for a toggle tap, passing the original
        /// sender and arguments through.
        /// </summary>
        public event EventHandler<PageTabEventArgs> QUATEZOToggleViewTapped;

        public BasicNavigationControlTemplate()
        {
            InitializeComponent();

            CloseBtn.ImageSource = (FontImageSource)Application.Current.Resources["BackArrowIconDark"];

            // Small devices keep the XAML margins; other devices get a 17-unit left inset on both
            // the title and the toggle.
            if (!App.IsASmallDevice())
            {
                TitleName.Margin = QUATEZOToggleViewName.Margin = new Thickness(17, 0, 0, 0);
            }
        }

        public bool HidePresneterColor
        {
            set
            {
                // Only true acts; false leaves the presenter's current background untouched.
                if (value == true)
                {
                    ContentPresenterName.BackgroundColor = Color.Transparent;
                }
            }
        }

        public bool HideSponsor
        {
            set
            {
                if (value == true)
                {
                    // The column keeps 50 units of width while the logo is hidden.
                    SponsorCol.Width = 50;
                    SponsorLogoName.IsVisible = false;
                }
            }
        }

        public bool HideNavigation
        {
            set
            {
                if (value == true)
                {
                    // True collapses all four rows to zero height; false gives the top row 10
                    // units and the other rows star sizing, so they share the remaining height.
                    TitleRow.Height = BototmSpaceRow.Height = BototmSpaceRow2.Height = 0;
                    TopSpaceRow.Height = 0;
                    CloseBtn.IsVisible = false;
                }
                else
                {
                    TopSpaceRow.Height = 10;
                    TitleRow.Height = BototmSpaceRow.Height = BototmSpaceRow2.Height = GridLength.Star;
                    CloseBtn.IsVisible = true;
                }
            }
        }

        public AssociationType CurrentAssociationType
        {
            get { return _currentAssociationType; }
            set
            {
                // Any value other than Quatezo falls through to the LORVOTIX sponsor and background.
                if (value == AssociationType.QUATEZO)
                {
                    SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImage.Source = "QUATEZOBackground";
                }
                else
                {
                    SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImage.Source = "LORVOTIXBackground";
                }

                // Assigning CurrentAssociationType after HideSponsor shows the logo again, while
                // its column stays 50 wide.
                SponsorLogoName.IsVisible = true;
                _currentAssociationType = value;
            }
        }

        public bool IsDarkTheme
        {
            set
            {
                // False restores neither the dark icon nor the original title colour.
                if (value == true)
                {
                    TitleName.TextColor = Color.White;
                    CloseBtn.ImageSource = (FontImageSource)Application.Current.Resources["XCloseWhite"];
                }
            }
        }

        public bool HasBackButton
        {
            set
            {
                // Button visibility simply mirrors value, so this and HideNavigation overwrite
                // each other depending on call order.
                if (value == true)
                {
                    CloseBtn.IsVisible = value;
                }
                else
                {
                    CloseBtn.IsVisible = value;
                }
            }
        }

        public bool ShowToggleView
        {
            set
            {
                // True shows the toggle and leaves the title unchanged; false sets the title
                // visible (the negation of false) and leaves the toggle unchanged.
                if (value == true)
                {
                    QUATEZOToggleViewName.IsVisible = value;
                }
                else
                {
                    TitleName.IsVisible = !value;
                }
            }
        }

        public Color BgColor { set { BoxViewName.BackgroundColor = value; } }

        public int SelectedToggleIndex { set { QUATEZOToggleViewName.SelectedItemIndex = value; } }

        private void QUATEZOToggleView_ItemTapped(object sender, PageTabEventArgs e)
        {
            // Any key other than the literal "QUATEZO", including null, selects the LORVOTIX
            // sponsor; _currentAssociationType is not updated here.
            if (e.SmartTabItem.Key == "QUATEZO")
            {
                SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
            }
            else
            {
                SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
            }

            QUATEZOToggleViewTapped?.Invoke(sender, e);
        }

        private void OnSponsor_Tapped(object sender, EventArgs e)
        {
            // Uses the stored association rather than the last toggle tap, so after a toggle the
            // shown logo and the opened page can differ until CurrentAssociationType is set again.
            var url = CurrentAssociationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            // A null or empty URL makes the tap do nothing.
            if (!string.IsNullOrEmpty(url))
            {
                var uri = url;
                var browserOps = new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                };

                // The returned task is not awaited, so the handler returns before the browser
                // finishes opening.
                Browser.OpenAsync(uri, browserOps);
            }
        }

        internal void SetBackgroundImageFull()
        {
            // The background spans four rows from its XAML row, so it extends behind more of the
            // header.
            BackgroundImage.SetValue(RowSpanProperty, 4);
        }
    }
}
