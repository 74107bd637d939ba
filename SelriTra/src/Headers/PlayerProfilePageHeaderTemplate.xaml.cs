/*
 * Fills a player profile header view from player data and relays its taps outward. The constructor
 * fixes row heights by font preference. The owner then calls SetData, which records the
 * association type and applies that association's color, weight layout, sponsor logo and
 * background. SetHeroImage picks which image element shows the portrait. Tap handlers re-raise
 * their events with the original sender. The sponsor tap reads the association stored by SetData,
 * and Dispose clears image and label references, so it belongs after the other calls.
 */
using SelriTra.Features.Config;
using SelriTra.Features.Player.Models;
using SelriTra.Models;
using SelriTra.Templates;
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;

namespace SelriTra.Headers
{
    public partial class PlayerProfilePageHeaderTemplate : ContentView
    {
        #region Fields

        /// <summary>
        /// Set only by SetData and read by OnSponsor_Tapped. Before SetData runs, it holds the
        /// enum's default value.
        /// </summary>
        Models.Enums.AssociationType CurrentAssociationType;

        #endregion

        #region Constructors

        public PlayerProfilePageHeaderTemplate()
        {
            InitializeComponent();

            // RaiseChild moves a child to the top of HeaderGrid's drawing order, so the highlights
            // grid and then the top court icon draw above the elements declared before them.
            HeaderGrid.RaiseChild(playerHighlightsGrid);
            HeaderGrid.RaiseChild(topCourtImg);

            // Clears cached entries for the image's initial source in every cache type, so the
            // header does not show an older copy of that image.
            CachedImage.InvalidateCache(playerImage.Source, FFImageLoading.Cache.CacheType.All, true);
            // Any non-default font preference gets taller rows than the default font, so the
            // larger text fits.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                TitleColumn.Height = 50;
                Column6.Height = 120;
                Column0.Height = 23;
                Column1.Height = 31;
                Column2.Height = 23;
                Column3.Height = 13;
            }
            else
            {
                TitleColumn.Height = 40;
                Column6.Height = 100;
                Column0.Height = 18;
                Column1.Height = 26;
                Column2.Height = 18;
                Column3.Height = 8;
            }

        }

        #endregion

        #region Methods
        /// <summary>
        ///  This method sets Data to header items
        /// </summary>
        /// <param name="overviewData"></param>
        /// <param name="OverviewContent"></param>
        /// <param name="RankingsType"></param>
        internal void SetData(PlayerData overviewData, PlayerContent OverviewContent, string RankingsType, Models.Enums.AssociationType associationType)
        {
            CurrentAssociationType = associationType;
            labelFirstName.Text = overviewData.FirstName?.ToUpper();
            labelLastName.Text = overviewData.LastName?.ToUpper();

            // Only long names change the row height. The short branch changes only the style and
            // leaves LastNameRow.Height as it was.
            if (overviewData.HasLongName)
            {
                labelLastName.Style = Resources["PlayerLastNameLongLabelStyle"] as Style;
                LastNameRow.Height = new GridLength(70);
            }
            else
            {
                labelLastName.Style = Resources["PlayerLastNameShortLabelStyle"] as Style;
            }
            countryFlag.Source = overviewData.PlayerCountryFlagResourceId;
            // Hide nationality for Russia and Belarus
            if (overviewData?.Nationality?.ToLower() == "russia" ||
                overviewData?.Nationality?.ToLower() == "belarus")
            {
                labelNationality.Text = "";
            }
            else
            {
                labelNationality.Text = overviewData?.Nationality;
            }
            // A null age leaves the label empty instead of showing text.
            labelAge.Text = (overviewData.Age != null) ? overviewData.Age.ToString() : null;
            // The date sits inside parentheses. If BirthDate is null, string.Format renders the
            // argument as empty, so the label shows "()".
            labelBirthDate.Text = string.Format("({0:MMM d, yyyy})", overviewData.BirthDate);
            // An empty or null rank shows a dash placeholder.
            rankLbl.Text = string.IsNullOrEmpty(overviewData.DisplayHeroRank) ? " - " : overviewData.DisplayHeroRank;
            rankTypeLbl.Text = "(" + RankingsType + ")";
            // Assigned in both branches below and used afterwards as the opaque color of all the
            // gradient brushes.
            Color color;
            if (associationType == Models.Enums.AssociationType.QUATEZO)
            {
                labelWeightLb.Text = string.Format("{0} lbs", overviewData.WeightLb);
                labelWeightKg.Text = string.Format("({0} kg)", overviewData.WeightKg);
                color = (Color)Application.Current.Resources["QUATEZOPrimaryColor"];
                // A quarter star share gives the weight block a proportional width next to the
                // other star columns.
                weightCol.Width = new GridLength(.25, GridUnitType.Star);
                playerImage.WidthRequest = 220;
                SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                BackgroundImg.Source = "QUATEZOBackground";
            }
            else
            {
                WeightDefaultLbl.IsVisible = labelWeightLb.IsVisible = labelWeightKg.IsVisible = false;
                color = (Color)Application.Current.Resources["LORVOTIXPrimaryColor"];
                // A zero-width column, together with the hidden labels, removes the weight block
                // for LORVOTIX. QUATEZO gives it a quarter star.
                weightCol.Width = new GridLength(0);
                playerImage.WidthRequest = 200;
                SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                BackgroundImg.Source = "LORVOTIXBackground";
            }
            // Both an empty height and the string "0" show "-". For example, "6'1\"" passes
            // through as is.
            labelHeightFt.Text = string.IsNullOrEmpty(overviewData.HeightFt) ? "-" : (overviewData.HeightFt.Equals("0") ? "-" : overviewData.HeightFt);
            // A null HeightCm gives a null string and so an empty label. A value of 185 gives
            // "(185 cm)".
            labelHeightCm.Text = !string.IsNullOrEmpty(overviewData.HeightCm?.ToString()) ? string.Format("({0} cm)", overviewData.HeightCm) : string.Empty;

            playerHighlightsGrid.RaiseChild(HeaderGrid);

            // StartPoint (0,0) to EndPoint (0,1) makes the gradient run from top to bottom. It
            // stays transparent down to 10% of the height, then blends into the association color,
            // which is solid from 70% downward.
            var Bgbrush = new LinearGradientBrush()
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(0, 1),
            };
            // This one transparent stop instance is added to both Bgbrush and brush.
            GradientStop gradientStop = new GradientStop
            {
                Color = Color.Transparent,
                Offset = 0.1f,
            };
            Bgbrush.GradientStops.Add(gradientStop);

            GradientStop Graident1 = new GradientStop
            {
                Color = color,
                Offset = 0.7f,
            };

            GradientStop Graident2 = new GradientStop
            {
                Color = color,
                Offset = 0.7f,
            };
            // The second brush has the same stops as Bgbrush and is set on both
            // playerHighlightsGrid and Overlay, so those two share one brush instance.
            var brush = new LinearGradientBrush()
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(0, 1),
            };
            Bgbrush.GradientStops.Add(Graident1);
            TabMenu.Background = Bgbrush;
            brush.GradientStops.Add(gradientStop);
            brush.GradientStops.Add(Graident2);
            playerHighlightsGrid.Background = brush;
            Overlay.Background = brush;

            // The icon URL is the base image URL with the relative top court path appended. If
            // OverviewContent or its details are null, only the base URL remains.
            if (overviewData.ShowTopCourtIcon)
            {
                topCourtImg.Source = App.CurrentSettings.BaseImageUrl + OverviewContent?.PlayerProfileDetails?.TopCourtUri;
                topCourtImg.IsVisible = true;
            }
        }
        /// <summary>
        /// Chooses among three display cases. A default placeholder image and a regular headshot
        /// both show playerImage1 inside frame. A gladiator headshot shows playerImage on its own.
        /// A null PlayerProfileDetails changes nothing.
        /// </summary>
        public void SetHeroImage(PlayerDetails PlayerProfileDetails, Models.Enums.AssociationType associationType)
        {
            if (PlayerProfileDetails != null)
            {
                // Compared with Equals on PlayerImage, so PlayerImage must not be null here.
                if (PlayerProfileDetails.PlayerImage.Equals(Constants.DefaultImage))
                {
                    playerImage.IsVisible = false;
                    frame.IsVisible = true;
                    playerImage1.Source = PlayerProfileDetails.PlayerImage;
                }
                else if (PlayerProfileDetails.IsPlayerHeadshotGladiator)
                {
                    playerImage.IsVisible = true;
                    frame.IsVisible = false;
                    // QUATEZO image URLs are joined to the base image URL, while LORVOTIX URLs are used as
                    // they come.
                    playerImage.Source = associationType == Models.Enums.AssociationType.QUATEZO ? App.CurrentSettings.BaseImageUrl + PlayerProfileDetails.PlayerGladiatorUrl : PlayerProfileDetails.PlayerGladiatorUrl;
                }
                else
                {
                    playerImage.IsVisible = false;
                    frame.IsVisible = true;
                    // Same joining rule as the gladiator URL above, applied to the headshot URL.
                    playerImage1.Source = associationType == Models.Enums.AssociationType.QUATEZO ? App.CurrentSettings.BaseImageUrl + PlayerProfileDetails.PlayerHeadshotUrl : PlayerProfileDetails.PlayerHeadshotUrl;
                }
            }
        }
        /// <summary>
        /// Write-only pass-throughs: each setter forwards its value straight to a named child
        /// element, and nothing is stored on this view.
        /// </summary>
        public FontImageSource NotificationImage { set => NotificationImageName.Source = value; }
        public Boolean IsNotificationVisible { set => NotificationImageName.IsVisible = value; }
        public FontImageSource FavoriteImage { set => FavoriteImageName.Source = value; }
        public Boolean HasPlayerHighlightsInfo { set => playerHighlightsGrid.IsVisible = value; }
        public Boolean HasTournamentTypeMenu { set => TabMenu.IsVisible = value; }

        /// <summary>
        /// Re-raises the tap with the tapped element as sender, so subscribers see the child, not
        /// this header.
        /// </summary>
        private void OnFavoriteTapped(object sender, EventArgs e)
        {
            FavoriteTapped?.Invoke(sender, e);
        }
        private void OnAlertTapped(object sender, EventArgs e)
        {
            AlertTapped?.Invoke(sender, e);
        }
        public event EventHandler FavoriteTapped;
        public event EventHandler AlertTapped;
        /// <summary>
        /// Clears references to the image, frame and label elements. A later call to SetData or
        /// SetHeroImage would then dereference null, so this must be the last call on the instance.
        /// </summary>
        internal void Dispose()
        {
            playerImage = null;
            playerImage1 = null;
            frame = null;
            countryFlag = null;
            labelNationality = null;
            labelLastName = null;
        }

        #endregion

        #region Event Handlers

        #region Top Court

        private void OnTopCourtTapped(object sender, EventArgs e)
        {
            TopCourtTapped?.Invoke(sender, e);
        }

        public event EventHandler TopCourtTapped;
        #region #Toggle Tabs

        /// <summary>
        /// Public so the tab menu can wire it. It forwards the tab event arguments unchanged to
        /// TournamentMenuTapped subscribers.
        /// </summary>
        public void OnTabBarItemTapped(object sender, PageTabEventArgs e)
        {
            TournamentMenuTapped?.Invoke(sender, e);
        }

        // defines the public event
        public event EventHandler<PageTabEventArgs> TournamentMenuTapped;

        #endregion
        #endregion

        #endregion

        #region Toggle Tabs

        /// <summary>
        /// Reads and writes go straight to TabMenu, so the tab items and selection live only on
        /// that control.
        /// </summary>
        public System.Collections.Generic.List<SmartTabItem> TournamentTypeItems { get => TabMenu.ItemsSource; set => TabMenu.ItemsSource = value; }
        public int TournamentTypeSelectedIndex { get => TabMenu.SelectedItemIndex; set => TabMenu.SelectedItemIndex = value; }

        #endregion

        void OnSponsor_Tapped(object sender, EventArgs e)
        {
            // Chooses the sponsor page URL from the association stored by SetData, matching the
            // logo set there. An empty or null URL opens nothing.
            string url = CurrentAssociationType == Models.Enums.AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;
            if (!string.IsNullOrEmpty(url))
            {
                // The theme colors are cast from Xamarin.Forms Color to System.Drawing.Color,
                // which is the type BrowserLaunchOptions expects for its toolbar and control
                // colors.
                Xamarin.Essentials.Browser.OpenAsync(url, new Xamarin.Essentials.BrowserLaunchOptions
                {
                    LaunchMode = Xamarin.Essentials.BrowserLaunchMode.SystemPreferred,
                    TitleMode = Xamarin.Essentials.BrowserTitleMode.Show,
                    PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }
    }
}
