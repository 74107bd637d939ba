/*
 * A header bar for tournament pages. Taps on the tournament name, previous, next, close and
 * download controls are passed on to the hosting page as events, while sponsor taps open a sponsor
 * page here in the system browser. Write-only properties change the visibility and text of named
 * XAML elements directly, so the order of assignment matters. Setting HeaderTitle hides the
 * previous and next buttons, and a later HasNextAndPrevIcon true shows them again. IsMixedEvent
 * false reads HeaderInfo, so HeaderInfo must be set before it.
 */
using SelriTra.Features.Scores.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Headers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentHeaderControl : Grid
    {
        /// <summary>
        /// HeaderInfo defaults to null and binds two-way; no bindable property here has a
        /// property-changed callback, so a new value reaches the view only through XAML bindings.
        /// </summary>
        public static readonly BindableProperty HeaderInfoProperty =
               BindableProperty.Create(nameof(HeaderInfo), typeof(TournamentHeaderInfo), typeof(TournamentHeaderControl), null, BindingMode.TwoWay);

        public static readonly BindableProperty IsNavIconProperty =
               BindableProperty.Create(nameof(IsNavIcon), typeof(bool), typeof(TournamentHeaderControl), false, BindingMode.TwoWay);

        /// <summary>
        /// IsTour defaults to true, while IsNavIcon defaults to false.
        /// </summary>
        public static readonly BindableProperty IsTourProperty =
               BindableProperty.Create(nameof(IsTour), typeof(bool), typeof(TournamentHeaderControl), true, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly BindableProperty SponsorLogoImageProperty =
              BindableProperty.Create(nameof(SponsorLogoImage), typeof(string), typeof(TournamentHeaderControl), string.Empty, BindingMode.TwoWay);

        public TournamentHeaderInfo HeaderInfo
        {
            get => (TournamentHeaderInfo)GetValue(HeaderInfoProperty);
            set => SetValue(HeaderInfoProperty, value);
        }

        public bool IsNavIcon
        {
            get => (bool)GetValue(IsNavIconProperty);
            set => SetValue(IsNavIconProperty, value);
        }

        public bool IsTour
        {
            get => (bool)GetValue(IsTourProperty);
            set => SetValue(IsTourProperty, value);
        }

        public string SponsorLogoImage
        {
            get { return (string)GetValue(SponsorLogoImageProperty); }
            set { SetValue(SponsorLogoImageProperty, value); }
        }

        /// <summary>
        /// Each event is raised with the gesture's original sender and arguments, unchanged; if no
        /// handler is attached the tap does nothing.
        /// </summary>
        public event EventHandler TournamentNameTapped;
        public event EventHandler PreviousTapped;
        public event EventHandler NextTapped;
        public event EventHandler BackBtnTapped;
        public event EventHandler DownloadBtnTapped;

        public TournamentHeaderControl()
        {
           
            InitializeComponent();
        }


        private void TournamentName_OnTapped(object sender, EventArgs args)
        {
            TournamentNameTapped?.Invoke(sender, args);
        }
                   
        void OnPreviousTapped(object sender, EventArgs e)
        {
            PreviousTapped?.Invoke(sender, e);
        }

        void OnNextTapped(object sender, EventArgs e)
        {
            NextTapped?.Invoke(sender, e);
        }

        private void CloseBtn_Clicked(object sender, EventArgs e)
        {
            BackBtnTapped?.Invoke(sender, e);
        }

        void OnSponsor_Tapped(object sender, EventArgs e)
        {
            // The parameter is the tapping recognizer's CommandParameter: a fixed "QUATEZO" or "LORVOTIX"
            // on the mixed-event logos, or HeaderInfo.Org on the main sponsor logo.
            string value = (e as Xamarin.Forms.TappedEventArgs).Parameter as string;
            // A missing or non-string parameter makes the tap do nothing.
            if (value != null)
            {
                // Any parameter other than a case-insensitive "QUATEZO" opens the LORVOTIX sponsor page, so
                // "quatezo" counts as QUATEZO and an unknown tour falls through to LORVOTIX.
                string url = (string.Compare(value, "QUATEZO", true) == 0) ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

                // If the chosen tour has no sponsor page URL in the joint settings, no browser is
                // opened.
                if (!string.IsNullOrEmpty(url))
                {
                    // The toolbar and control colours are cast from the application resource
                    // dictionary, so both keys must exist there and hold Color values.
                    var browserLaunchOptions = new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show,
                        PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                        PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                    };

                    // The returned task is not awaited, so the handler returns before the browser
                    // finishes opening.
                    Browser.OpenAsync(url, browserLaunchOptions);
                }
            }
        }

        void OnDownloadBtnTapped(object sender, EventArgs e)
        {
            DownloadBtnTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// This property has no getter, so the current state can only be read from DownloadBtn
        /// itself.
        /// </summary>
        public bool ShowDownloadIcon
        {
            set
            {
                DownloadBtn.IsVisible = value;
            }
        }

        public bool HasNextAndPrevIcon
        {
            set
            {
                // One flag drives both arrow buttons together; they cannot be shown separately
                // through this property.
                PrevBtn.IsVisible = NextBtn.IsVisible = value;
            }
        }

        public bool IsMixedEvent
        {
            set
            {
                // In mixed mode the single sponsor logo, event image and sponsor title give way to
                // both tour logos, which are loaded from the joint settings. The city label then
                // shows the sponsor title's current text.
                if (value)
                {
                    SponsorLogoName.IsVisible = false;
                    EventImgName.IsVisible = false;
                    QUATEZOSponsorImgName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                    LORVOTIXSponsorImgName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                    SponsorTitleName.IsVisible = false;
                    QUATEZOSponsorImgName.IsVisible = LORVOTIXSponsorImgName.IsVisible = true;
                    CityName.Text = SponsorTitleName.Text;
                }
                else
                {
                    QUATEZOSponsorImgName.IsVisible = LORVOTIXSponsorImgName.IsVisible = false;
                    SponsorTitleName.IsVisible = true;
                    SponsorLogoName.IsVisible = true;
                    EventImgName.IsVisible = true;
                    // Restoring the single-event view reads the city from HeaderInfo, so
                    // HeaderInfo must not be null at this point.
                    CityName.Text = HeaderInfo.EventCity;
                }
            }
        }

        public string HeaderTitle
        {
            set
            {
                // A null or empty title is ignored, and nothing restores the city label or the
                // arrows, so they stay hidden until other setters show them again.
                if (!string.IsNullOrEmpty(value))
                {
                    CityName.IsVisible = NextBtn.IsVisible = PrevBtn.IsVisible = false;
                    HeaderTitleLbl.Text = value;
                    HeaderTitleLbl.IsVisible = true;
                }
            }
        }

        public bool HideSponsorImage
        {
            set
            {
                // The assigned value is ignored: even false hides the logo, and only IsMixedEvent
                // false makes it visible again.
                SponsorLogoName.IsVisible = false;
            }
        }
    }
}
