/*
 * A header grid that shows a close button, a filter row and a tappable sponsor logo over a
 * background image, configured entirely through setter properties. Setting CurrentAssociationType
 * chooses the background and the sponsor logo and stores the type, and a later sponsor tap reads
 * that stored type to pick which sponsor page to open.
 */
using SelriTra.Controls;
using SelriTra.Models.Enums;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Headers
{
    public partial class NavigationMenuControlTemplate : Grid
    {
        private AssociationType _currentAssociationType;

        public NavigationMenuControlTemplate()
        {
            InitializeComponent();

            // This is only the starting icon: BackBtnIconSource and IsDarkTheme both overwrite
            // CloseBtn.ImageSource, so whichever of them is set last decides the icon.
            CloseBtn.ImageSource = Application.Current.Resources["XClose"] as FontImageSource;
        }

        public AssociationType CurrentAssociationType
        {
            get
            {
                return _currentAssociationType;
            }
            set
            {
                // Any value other than QUATEZO takes the LORVOTIX background and sponsor.
                if(value == AssociationType.QUATEZO)
                {
                    SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImg.Source = "QUATEZOBackground";
                }
                else
                {
                    SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImg.Source = "LORVOTIXBackground";
                }

                // Stored for OnSponsor_Tapped. Before any set, the field holds the enum's default
                // value, so a tap follows whichever branch that value selects.
                _currentAssociationType = value;
            }
        }

        public ImageSource BackBtnIconSource
        {
            set
            {
                CloseBtn.ImageSource = value;
            }
        }

        public bool HideNavigation
        {
            set
            {
                if(value)
                {
                    // Zeroing all three rows and hiding the button collapses the navigation strip;
                    // false restores rows of 10, 40 and 10.
                    TopSpaceRow.Height = BototmSpaceRow.Height = FilterRow.Height = 0;

                    CloseBtn.IsVisible = false;
                }
                else
                {
                    TopSpaceRow.Height = BototmSpaceRow.Height = 10;
                    FilterRow.Height = 40;

                    CloseBtn.IsVisible = true;
                }
            }
        }

        public bool IsDarkTheme
        {
            set
            {
                // Only true has an effect; setting false does not switch the icon or the filter
                // back.
                if(value)
                {
                    CloseBtn.ImageSource = Application.Current.Resources["XCloseWhite"] as FontImageSource;
                    NavFilterControl.SetWhiteTheme = true;
                }                
            }
        }

        private void OnSponsor_Tapped(object sender, EventArgs e)
        {
            var sponsorPageUrl = CurrentAssociationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            // A null or empty URL makes the tap do nothing.
            if (!string.IsNullOrEmpty(sponsorPageUrl))
            {
                var webLink = sponsorPageUrl;

                // The task is not awaited, so the handler returns before the browser has opened.
                Browser.OpenAsync(webLink, new BrowserLaunchOptions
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
