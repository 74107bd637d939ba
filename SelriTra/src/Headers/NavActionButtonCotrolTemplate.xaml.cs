/*
 * A Grid-based page header that shows a back button, optional left and right icons, a subtitle, a
 * sponsor logo and a background image. Most properties are set-only and write straight into named
 * child elements, and the icon setters also make their icon visible. CurrentAssociationType picks
 * the sponsor logo and background from the shared app settings and stores the type, which
 * OnSponsor_Tapped later reads to choose which sponsor page to open. Setter order matters:
 * HideSponsor only hides the logo, and setting CurrentAssociationType after it shows the logo
 * again.
 */
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelriTra.Models.Enums;

namespace SelriTra.Headers {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavActionButtonCotrolTemplate : Grid {
        public NavActionButtonCotrolTemplate() {
            InitializeComponent();

            // Default back icon from app resources; BackBtnIconSource replaces it when set.
            CloseBtn.ImageSource = (FontImageSource)Application.Current.Resources["BackArrowIconDark"];
        }

        private AssociationType _currentAssociationType;

        public AssociationType CurrentAssociationType {
            get { return _currentAssociationType; }
            set {
                // Any value other than QUATEZO falls through to the LORVOTIX sponsor and background.
                if (value == AssociationType.QUATEZO) {
                    SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImg.Source = "QUATEZOBackground";
                } else {
                    SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                    BackgroundImg.Source = "LORVOTIXBackground";
                }
                SponsorLogoName.IsVisible = true;
                _currentAssociationType = value;
            }
        }

        /// <summary>
        /// Only true has an effect, so false never brings the logo back.
        /// </summary>
        public bool HideSponsor {
            set {
                if (value) {
                    SponsorLogoName.IsVisible = false;
                }
            }
        }

        public FontImageSource BackBtnIconSource {
            set {
                CloseBtn.ImageSource = value;
            }
        }

        public FontImageSource L1BtnIconSource {
            set {
                L1BtnIcon.Source = value;
                L1BtnIcon.IsVisible = true;
            }
        }
        /// <summary>
        /// Setting R1BtnIconSource or R1BtnIconSourceStr afterwards makes the icon visible again
        /// whatever this was set to.
        /// </summary>
        public bool ShowR1IconSource {
            set {
                R1BtnIcon.IsVisible = value;
            }
        }
        public FontImageSource R1BtnIconSource {
            set {
                R1BtnIcon.Source = value;
                R1BtnIcon.IsVisible = true;
            }
        }

        /// <summary>
        /// Relies on the implicit string-to-ImageSource conversion of Xamarin.Forms.
        /// </summary>
        public string R1BtnIconSourceStr {
            set {
                R1BtnIcon.Source = value;
                R1BtnIcon.IsVisible = true;
            }
        }

        public bool HideNavigation {
            set {
                if (value) {
                    // Collapses all three rows, so the header loses the 60 units (10 + 40 + 10)
                    // that the other branch gives them.
                    TopSpaceRow.Height = TitleRow.Height = BototmSpaceRow.Height = 0D;
                    CloseBtn.IsVisible = false;
                } else {
                    TopSpaceRow.Height = BototmSpaceRow.Height = 10D;
                    TitleRow.Height = 40D;
                    CloseBtn.IsVisible = true;
                }
            }
        }

        public string SubTitle {
            set {
                // Null or empty input is ignored, leaving any earlier subtitle shown.
                if (!string.IsNullOrEmpty(value)) {
                    SubTitleLbl.Text = value;
                    SubTitleLbl.IsVisible = true;
                }
            }
        }

        void OnSponsor_Tapped(object sender, EventArgs e) {
            // Same fallback as the setter: any type other than QUATEZO opens the LORVOTIX sponsor
            // page.
            var sponsorTapped = CurrentAssociationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            if (!string.IsNullOrEmpty(sponsorTapped)) {
                var browserLaunchOptions = new BrowserLaunchOptions {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show, 
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                };

                // The returned task is discarded, so the tap handler does not wait for the browser
                // or observe its errors.
                _ = Browser.OpenAsync(sponsorTapped, browserLaunchOptions);
            }
        }

    }
}
