/*
 * Code-behind for a Grid header that shows a sponsor logo, a background image, an optional
 * subtitle and a download button. Setting CurrentAssociationType picks the logo and background
 * from the shared app settings and makes the logo visible. Tapping the sponsor opens that
 * association's sponsor page in the browser. Only CurrentAssociationType can be read back, and
 * setter order matters: it shows the logo, so setting it after HideSponsorImage shows the logo
 * again.
 */
using System;
using SelriTra.Models.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Headers
{
    public partial class TournamentDrawsHeaderControlTemplate : Grid
    {
        
        AssociationType _currentAssociationType;
        public AssociationType CurrentAssociationType
        {
            get
            {
                return _currentAssociationType;
            }
            set
            {
                // Only QUATEZO picks its own logo and background; every other value uses the
                // LORVOTIX assets.
                switch (value)
                {
                    case AssociationType.QUATEZO:
                        SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                        BackgroundImg.Source = "QUATEZOBackground";                        
                        break;
                    default:
                        SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                        BackgroundImg.Source = "LORVOTIXBackground";                        
                        break;
                }
                
                // Runs on every set, so it undoes an earlier HideSponsorImage.
                SponsorLogoName.IsVisible = true;                

                // Stored only after the assets are applied; the tap handler reads this value to
                // choose the sponsor URL.
                _currentAssociationType = value;
            }
        }

        public bool ShowDownloadButton
        {
            set
            {
                DownloadButton.IsVisible = value;
            }
        }
        public string SubTitle
        {
            set
            {                
                // Null or empty input leaves the label's text and visibility as they were; this
                // setter never hides the subtitle.
                if (!string.IsNullOrEmpty(value))
                {
                    SubTitleLbl.Text = value;

                    SubTitleLbl.IsVisible = true;                                        
                }                                
            }
        }
        private void OnSponsor_Tapped(object sender, EventArgs e)
        {
            // This uses the same fallback as the setter, so any value other than QUATEZO opens the
            // LORVOTIX sponsor page.
            var url = CurrentAssociationType == AssociationType.QUATEZO ?
                            App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl :
                            App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            // A null or empty sponsor URL makes the tap do nothing.
            if (!string.IsNullOrEmpty(url))
            {
                // The task is discarded, so the handler returns at once and does not observe the
                // task's exceptions.
                _ = Xamarin.Essentials.Browser.OpenAsync(url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }

        public bool HideSponsorImage
        {
            set
            {
                // False is ignored; it does not bring back a hidden logo.
                if (value)
                {
                    SponsorLogoName.IsVisible = false;
                }
            }
        }
        public TournamentDrawsHeaderControlTemplate()
        {
            // Creates the named XAML elements that every setter writes to.
            InitializeComponent();
        }
    }
}
