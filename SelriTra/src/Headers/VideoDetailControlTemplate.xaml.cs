/*
 * Header grid for a video detail view that shows a tour sponsor logo and background, can collapse
 * its navigation rows, and opens the sponsor's page when the logo is tapped. Setting
 * CurrentAssociationType chooses the images, and the tap handler later reads it again to choose
 * the URL. HideNavigation and HasTitleView both write FilterRow's height, so whichever is set last
 * decides it.
 */
using SelriTra.Models.Enums;
using System;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace SelriTra.Headers
{
    public partial class VideoDetailControlTemplate : Grid
    {

        AssociationType _currentAssociationType;
        public VideoDetailControlTemplate()
        {
            // Must run first, because the next two statements use elements that the XAML load
            // creates.
            InitializeComponent();


            CloseBtn.ImageSource = (FontImageSource)Application.Current.Resources["XCloseWhite"];
            NavFilterControl.SetWhiteTheme = true;
        }

        public AssociationType CurrentAssociationType
        {
            get => _currentAssociationType;
            set
            {
                // Any value other than QUATEZO, including the default, gets the LORVOTIX logo and
                // background.
                if (value == AssociationType.QUATEZO)
                {
                    SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImg.Source = "QUATEZOBackground"; 
                }
                else
                {
                    SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImg.Source = "LORVOTIXBackground";
                }
                SponsorLogoName.IsVisible = true;
                _currentAssociationType = value;

            }
        }

        /// <summary>
        /// Write-only. True collapses the top, bottom and filter rows and hides the close button.
        /// False restores 10, 10 and 40.
        /// </summary>
        public bool HideNavigation
        {
            set
            {
                if (value)
                {
                    // The chained assignment gives all three rows the same absolute zero height,
                    // which converts implicitly from the double 0.
                    TopSpaceRow.Height = BototmSpaceRow.Height = FilterRow.Height = 0;
                    CloseBtn.IsVisible = false;
                }
                else
                {
                    TopSpaceRow.Height = BototmSpaceRow.Height = new GridLength(10);
                    FilterRow.Height = new GridLength(40);
                    CloseBtn.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Setting this to true after HideNavigation(true) makes the filter row visible again at
        /// Auto height. False forces 40 even when navigation is hidden.
        /// </summary>
        public bool HasTitleView
        {
            set
            {
                if(value)
                    FilterRow.Height = GridLength.Auto;
                else
                    FilterRow.Height = new GridLength(40);
            }
        }

        void OnSponsor_Tapped(object sender, EventArgs e)
        {
            // The URL is picked by the same test as the setter, so QUATEZO goes to its own sponsor
            // and every other value goes to LORVOTIX.
            var sponsorUrl = CurrentAssociationType == AssociationType.QUATEZO
                ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl
                : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            // A null or empty URL makes the tap do nothing.
            if (!string.IsNullOrEmpty(sponsorUrl))
            {
                var uri = sponsorUrl;
                // The returned task is not awaited, so the handler returns without waiting for the
                // browser to open.
                Browser.OpenAsync(uri, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }
    }
}
