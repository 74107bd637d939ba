/*
 * Fills a page header grid with two sides, player and opponent, for head-to-head and match
 * screens. It sets colours and sponsor art by association type, puts stats into labels and loads
 * headshots for singles or doubles layouts. Taps are re-raised as events. SetColors stores
 * associationType, which OnHead2HeadSelectedTapped later reads. The two stats setters store
 * playerID, opponentID, playerPartnerID and opponentPartnerID, which the selected-tap handlers
 * send as event arguments, so the setters must run before those taps carry real ids. The bool
 * properties only act when set to true, so each one switches the layout one way only.
 */
using System;
using SelriTra.Controls;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Models.Enums;
using SelriTra.Resources.Styles.Themes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Headers
{
    public partial class ZaltaVanPageHeaderTemplate : Grid
    {
        /// <summary>
        /// Besides the colours, this stores the association type for the H2H navigation parameters
        /// and passes it to MatchScoreControl. If it is never called, OnHead2HeadSelectedTapped
        /// sends the enum's default value.
        /// </summary>
        public void SetColors(AssociationType _associationType)
        {
            associationType = _associationType;
            MatchScoreControl.SetAssociationType(_associationType);
            // LORVOTIX takes the LORVOTIX theme colour, and every other association type falls back to the
            // QUATEZO theme colour. This colour is also used for the first and last stops of the
            // gradient below.
            var baseColor = _associationType.Equals(AssociationType.LORVOTIX) ? Color.FromHex(JointLORVOTIXThemeResources.PlayerSelectionGradientColorTop) :  Color.FromHex(JointQUATEZOThemeResources.GradientColorHigh);

            // The brush runs top to bottom. The base colour fills the top 10%, blends to white at
            // the middle and returns to the base colour at the bottom. For a 200-unit-high box:
            // solid base to y=20, white at y=100, base again at y=200.
            var Horizontal = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(0, 1)
            };

            var Horizontal1 = new GradientStop();
            Horizontal1.Color = baseColor;
            Horizontal1.Offset = 0.1f;
            Horizontal.GradientStops.Add(Horizontal1);

            var Horizontal2 = new GradientStop();
            Horizontal2.Color = Color.White;
            Horizontal2.Offset = 0.5f;
            Horizontal.GradientStops.Add(Horizontal2);

            var Horizontal5 = new GradientStop();
            Horizontal5.Color = baseColor;
            Horizontal5.Offset = 1f;
            Horizontal.GradientStops.Add(Horizontal5);

            // One brush instance is shared by both box views, so they always show identical
            // gradients.
            boxvew1.Background = Horizontal;
            boxvew2.Background = Horizontal;

            var Vertical = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0.75),
                EndPoint = new Point(0, 1)
            };

            var Vertical1 = new GradientStop();
            Vertical1.Color = baseColor;
            Vertical1.Offset = 0.1f;
            Vertical.GradientStops.Add(Vertical1);


            var Vertical2 = new GradientStop();
            Vertical2.Color = _associationType.Equals(AssociationType.LORVOTIX) ? Color.FromHex(JointLORVOTIXThemeResources.PlayerSelectionGradientColorBottom) : Color.FromHex(JointQUATEZOThemeResources.GradientColorMiddle);
            Vertical2.Offset = 0.25f;
            Vertical.GradientStops.Add(Vertical2);

            var Vertical5 = new GradientStop();
            Vertical5.Color = baseColor;
            Vertical5.Offset = 0.25f;
            Vertical.GradientStops.Add(Vertical5);

            var Vertical9 = new GradientStop();
            Vertical9.Color = baseColor;
            Vertical9.Offset = 0.5f;
            Vertical.GradientStops.Add(Vertical9);
        }

        /// <summary>
        /// Copies one side's stats into the player-side labels and stores the player and partner
        /// ids for OnPlayerSelectedTapped and OnPlayerPartnerSelectedTapped. The argument is read
        /// directly here, so it must not be null. A null first or last name gives null label text
        /// instead of throwing, because of the ?. before ToUpper.
        /// </summary>
        public void SetHead2HeadPlayerStatsData(Head2HeadPlayerStats Head2HeadPlayerStatsData)
        {
            playerID = Head2HeadPlayerStatsData.PlayerId;
            PlayerFirstNameLbl.Text = Head2HeadPlayerStatsData.PlayerFirstName?.ToUpper();
            PlayerLastNameLbl.Text = Head2HeadPlayerStatsData.PlayerLastName?.ToUpper();
            PlayerCountryLbl.Text = Head2HeadPlayerStatsData.PlayerCountryName;
            PlayerCountryImg.Source = Head2HeadPlayerStatsData.PlayerEventCountryFlagResourceId;
            // Interpolation turns Record into a string whatever its type. A null value gives an
            // empty string.
            PlayerRecordLbl.Text = $"{Head2HeadPlayerStatsData.Record}";
            PlayerRecordWinPercentageLbl.Text = Head2HeadPlayerStatsData.RecordWinPercentage;
            playerPartnerID = Head2HeadPlayerStatsData.PartnerId;
            // The doubles label joins the initial and the last name with no space and appends "
            // /". The last name keeps its original case here, unlike the upper-cased singles
            // labels. Example: initial "A." and last name "Lee" give "A.Lee /", so the two doubles
            // labels read "A.Lee /" and then the partner.
            PlayerFirst.Text = Head2HeadPlayerStatsData?.PlayerDoublesFirstNameInitial + Head2HeadPlayerStatsData.PlayerLastName + " /";
            // No trailing slash here, because this label follows the player's " /" label.
            PlayerPartner.Text = Head2HeadPlayerStatsData?.PartnerDoublesFirstNameInitial + Head2HeadPlayerStatsData.PartnerLastName;
        }

        /// <summary>
        /// Mirrors SetHead2HeadPlayerStatsData for the opponent side. The opponent and
        /// opponent-partner ids it stores feed the two opponent selected-tap events.
        /// </summary>
        public void SetHead2HeadOpponentStatsData(Head2HeadPlayerStats Head2HeadOpponentStatsData)
        {
            opponentID = Head2HeadOpponentStatsData.PlayerId;
            OpponentFirstNameLbl.Text = Head2HeadOpponentStatsData.PlayerFirstName?.ToUpper();
            OpponentLastNameLbl.Text = Head2HeadOpponentStatsData.PlayerLastName?.ToUpper();
            OpponentCountryLbl.Text = Head2HeadOpponentStatsData.PlayerCountryName;
            OpponentCountryImg.Source = Head2HeadOpponentStatsData.PlayerEventCountryFlagResourceId;
            OpponentRecordWinPercentageLbl.Text = Head2HeadOpponentStatsData.RecordWinPercentage;
            OpponentRecordLbl.Text = $"{Head2HeadOpponentStatsData.Record}";
            opponentPartnerID = Head2HeadOpponentStatsData.PartnerId;
            OpponentFirst.Text = Head2HeadOpponentStatsData?.PlayerDoublesFirstNameInitial + Head2HeadOpponentStatsData.PlayerLastName + " /";
            OpponentPartner.Text = Head2HeadOpponentStatsData?.PartnerDoublesFirstNameInitial + Head2HeadOpponentStatsData.PartnerLastName;
        }

        /// <summary>
        /// Works like SetMatchPlayerImages but uses the LORVOTIX placeholder key, rounded and
        /// clipped singles frames, and a background brush on the four doubles frames.
        /// </summary>
        public void SetLORVOTIXMatchPlayerImages(MatchPlayerImages matchPlayerImages, MatchType _typeOfMatch)
        {

            // Headshots that are not gladiator are forced to 150x150 with AspectFit, so the whole
            // image fits the box. Gladiator headshots keep the size and aspect they already have.
            if (!matchPlayerImages.IsHeadshotGladiator)
            {
                OpponentHeadshotImg.WidthRequest = PlayerHeadshotImg.WidthRequest = 150;
                OpponentHeadshotImg.HeightRequest = PlayerHeadshotImg.HeightRequest = 150;
                OpponentHeadshotImg.Aspect = PlayerHeadshotImg.Aspect = Aspect.AspectFit;
            }
            // Any MatchType other than Singles takes the doubles branch, and only one of the two
            // grids is made visible.
            if (_typeOfMatch == MatchType.Singles)
            {
                PlayerHeadshotSingleGrid.IsVisible = true;
                PlayerHeadshotDoubleGrid.IsVisible = false;
                // Only this LORVOTIX variant rounds the singles frames to radius 4 and clips the images
                // to them. The QUATEZO method leaves the frames as they are.
                OpponentHeadshotFrame.CornerRadius = PlayerHeadShotFrame.CornerRadius = 4;
                OpponentHeadshotFrame.IsClippedToBounds = PlayerHeadShotFrame.IsClippedToBounds = true;
                // The resource value is formatted to a string for use as the placeholder. LORVOTIX uses
                // "DefaultPlayerHeadShot", while the QUATEZO method uses "DefaultQUATEZOPlayerHeadShot".
                PlayerHeadshotImg.ErrorPlaceholder = OpponentHeadshotImg.ErrorPlaceholder = $"{Application.Current.Resources["DefaultPlayerHeadShot"]}";
                PlayerHeadshotImg.Source = matchPlayerImages?.PlayerImageUrl;
                OpponentHeadshotImg.Source = matchPlayerImages?.OpponentImageUrl;
            }
            else
            {
                PlayerHeadshotSingleGrid.IsVisible = false;
                PlayerHeadshotDoubleGrid.IsVisible = true;
                // These local aliases point at the same image controls as the named fields, so
                // setting them changes the XAML images.
                var playerImage = PlayerHeadshotImgDouble;
                var partnerImage = PlayerPatnerHeadshotImgDouble;
                OpponentHeadshotImgDouble.ErrorPlaceholder = OpponentPatnerHeadshotImgDouble.ErrorPlaceholder = playerImage.ErrorPlaceholder = partnerImage.ErrorPlaceholder =$"{ Application.Current.Resources["DefaultPlayerHeadShot"]}";
                PlayerHeadshotImgDouble.Source = matchPlayerImages?.PlayerImageUrl;
                PlayerPatnerHeadshotImgDouble.Source = matchPlayerImages?.PartnerImageUrl;
                OpponentHeadshotImgDouble.Source = matchPlayerImages?.OpponentImageUrl;
                OpponentPatnerHeadshotImgDouble.Source = matchPlayerImages?.OpponentPartnerImageUrl;

                // Every stop in this brush is white, so the four doubles frames get a plain white
                // fill.
                var Horizontal = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(0, 1)
                };

                var Horizontal1 = new GradientStop();
                Horizontal1.Color = Color.White;
                Horizontal1.Offset = 0.6f;
                Horizontal.GradientStops.Add(Horizontal1);

                var Horizontal2 = new GradientStop();
                Horizontal2.Color = Color.White;
                Horizontal2.Offset = 0.1f;
                Horizontal.GradientStops.Add(Horizontal1);

                
                Horizontal.GradientStops.Add(Horizontal2);

                var playerFrame = PlayerHeadshotImgDoubleframe;
                var partnerFrame = PlayerPatnerHeadshotImgDoubleframe;
                var opponentFrame = OpponentHeadshotImgDoubleframe;
                var opponentPartnerFrame = OpponentPatnerHeadshotImgDoubleframe;
                var background = Horizontal;
                // One brush instance is assigned to all four doubles frames.
                opponentPartnerFrame.Background = opponentFrame.Background = partnerFrame.Background = playerFrame.Background = background;
                
            }
        }
        /// <summary>
        /// Used for QUATEZO: the singles frames keep their existing corner and clip settings, and
        /// the doubles frames get no background brush.
        /// </summary>
        public void SetMatchPlayerImages(MatchPlayerImages matchPlayerImages, MatchType _typeOfMatch)
        {
            // The precondition here matches the LORVOTIX variant: the argument must not be null, and
            // headshots that are not gladiator get the fixed 150x150 fit.
            if (!matchPlayerImages.IsHeadshotGladiator)
            {
                OpponentHeadshotImg.WidthRequest = PlayerHeadshotImg.WidthRequest = 150;
                OpponentHeadshotImg.HeightRequest = PlayerHeadshotImg.HeightRequest = 150;
                OpponentHeadshotImg.Aspect = PlayerHeadshotImg.Aspect = Aspect.AspectFit;
            }
            if (_typeOfMatch == MatchType.Singles)
            {
                PlayerHeadshotSingleGrid.IsVisible = true;
                PlayerHeadshotDoubleGrid.IsVisible = false;
                // The headshot resource is interpolated into a string, which becomes the
                // placeholder image name shown when a URL fails to load.
                PlayerHeadshotImg.ErrorPlaceholder = OpponentHeadshotImg.ErrorPlaceholder = $"{Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"]}";
                PlayerHeadshotImg.Source = matchPlayerImages?.PlayerImageUrl;
                OpponentHeadshotImg.Source = matchPlayerImages?.OpponentImageUrl;
            }
            else
            {
                PlayerHeadshotSingleGrid.IsVisible = false;
                PlayerHeadshotDoubleGrid.IsVisible = true;
                var playerImage = PlayerHeadshotImgDouble;
                var partnerImage = PlayerPatnerHeadshotImgDouble;
                OpponentHeadshotImgDouble.ErrorPlaceholder = OpponentPatnerHeadshotImgDouble.ErrorPlaceholder = playerImage.ErrorPlaceholder = partnerImage.ErrorPlaceholder = $"{Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"]}";
                PlayerHeadshotImgDouble.Source = matchPlayerImages?.PlayerImageUrl;
                PlayerPatnerHeadshotImgDouble.Source = matchPlayerImages?.PartnerImageUrl;
                OpponentHeadshotImgDouble.Source = matchPlayerImages?.OpponentImageUrl;
                OpponentPatnerHeadshotImgDouble.Source = matchPlayerImages?.OpponentPartnerImageUrl;
            }
        }
        
        /// <summary>
        /// Opens the head-to-head page only while one of the round labels reads "H2H". Setting
        /// IsHead2Head to true changes both to "Vs", so this tap does nothing in head-to-head mode.
        /// The ids come from matchStats, and any ?. that meets null passes null for that id.
        /// </summary>
        async void OnHead2HeadSelectedTapped(object sender, EventArgs e)
        {

            if (RoundText.Text == "H2H" || DoublesRound.Text == "H2H")
            {

                var nav = new Head2HeadNavParams
                {
                    PlayerId = matchStats?.Data?.PlayerTeam1.PlayerId,
                    PartnerId = matchStats?.Data?.PlayerTeam1.PartnerId,
                    OpponentId = matchStats?.Data?.PlayerTeam2.PlayerId,
                    OpponentPartnerId = matchStats?.Data?.PlayerTeam2.PartnerId,
                    MatchId = matchStats?.Data?.MatchId,
                    AssociationType = associationType
                };

                // The new page is pushed onto the Shell's navigation stack with animation, and it
                // receives the association type stored by SetColors.
                await Shell.Current.Navigation.PushAsync(new Head2HeadPage(nav), true);
            }
        }

        /// <summary>
        /// Re-raised with the original sender and event args.
        /// </summary>
        public event EventHandler PlayerTapped;

        void OnPlayer_Tapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Write-only. Setting false leaves the layout as it is, so this switch cannot be reversed
        /// through this property.
        /// </summary>
        public bool IsHead2Head
        {
            set
            {
                if (value)
                {
                    // Both round labels become "Vs", which also stops OnHead2HeadSelectedTapped
                    // from matching "H2H".
                    DoublesRound.Text = RoundText.Text = "Vs";
                    PlayerRecordLbl.IsVisible = PlayerRecordWinPercentageLbl.IsVisible = OpponentRecordLbl.IsVisible = OpponentRecordWinPercentageLbl.IsVisible = true;
                    PlayerSearch.IsVisible = true;
                    PlayerCountryFlag.IsVisible = false;
                    OpponentSearch.IsVisible = true;
                    OpponentCountryFlag.IsVisible = false;
                    // The event place labels move to row 0 and show "Wins", with margins that keep
                    // them clear of the search buttons.
                    SetRow(EventPlace, 0);
                    SetRow(EventPlaceDouble, 0);
                    EventPlaceDouble.Text = EventPlace.Text = "Wins";
                    EventPlace.Margin = new Thickness(0, 0, 0, 30);
                    EventPlaceDouble.Margin = new Thickness(0, 20, 0, 0);
                    PlayerSearch.Margin = new Thickness(0, 10, 0, 0);
                    PlayerSearch.HeightRequest = 30;
                    OpponentSearch.HeightRequest = 30;
                    // The content presenter moves to row 2 and the background image spans two
                    // rows. The H2H row takes all the remaining star space, while the stats row
                    // collapses to height 0.
                    Grid.SetRow(ContentPresenterName, 2);
                    Grid.SetRowSpan(BackgroundImage, 2);
                    H2hContent.Height = GridLength.Star;
                    StasContent.Height = 0;
                }
            }
        }

        /// <summary>
        /// The string-typed events carry the ids stored by the two stats setters. The search events
        /// pass the original args through.
        /// </summary>
        public event EventHandler OpponentPlayerSearchTapped;
        public event EventHandler PlayerSearchTapped;
        public event EventHandler<string> PlayerSelectedTapped;
        public event EventHandler<string> OpponentPlayerSelectedTapped;
        public event EventHandler<string> PlayerPartnerSelectedTapped;
        public event EventHandler<string> OpponentPlayerPartnerSelectedTapped;

        void OnPlayerSearchTapped(object sender, EventArgs e)
        {
            PlayerSearchTapped?.Invoke(sender, e);
        }

        void OnOpponentPlayerSearchTapped(object sender, EventArgs e)
        {
            OpponentPlayerSearchTapped?.Invoke(sender, e);
        }

        void OnPlayerSelectedTapped(object sender, EventArgs e)
        {
            // Sends whatever id SetHead2HeadPlayerStatsData last stored, or the field's default if
            // it never ran.
            PlayerSelectedTapped?.Invoke(sender, playerID);
        }

        void OnOpponentPlayerSelectedTapped(object sender, EventArgs e)
        {
            OpponentPlayerSelectedTapped?.Invoke(sender, opponentID);
        }

        void OnPlayerPartnerSelectedTapped(object sender, EventArgs e)
        {
            // The partner id is the PartnerId from the player-side stats. The opponent-partner
            // handler below uses the opponent side's.
            PlayerPartnerSelectedTapped?.Invoke(sender, playerPartnerID);
        }

        void OnOpponentPlayerPartnerSelectedTapped(object sender, EventArgs e)
        {
            OpponentPlayerPartnerSelectedTapped?.Invoke(sender, opponentPartnerID);
        }

        /// <summary>
        /// The setter changes visuals first and then stores the value. The getter returns only the
        /// stored field, so OnSponsor_Tapped follows whatever value was set last.
        /// </summary>
        public AssociationType CurrentAssociationType
        {
            get { return _currentAssociationType; }
            set
            {
                // Every value other than QUATEZO gets the LORVOTIX sponsor and background.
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
                // The sponsor logo is shown on any set, whether or not the settings supply an
                // image.
                SponsorLogoName.IsVisible = true;
                _currentAssociationType = value;
            }
        }

        void OnSponsor_Tapped(object sender, EventArgs e)
        {
            // The same rule as the setter: QUATEZO uses its own sponsor page, and any other value
            // uses the LORVOTIX one.
            var sponsor = CurrentAssociationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;

            // A null or empty URL skips opening the browser. A non-empty string is parsed by new
            // Uri, which throws on text that is not a valid absolute URI. The toolbar and control
            // colours are cast from app resources, so those keys must hold Color values.
            if (!string.IsNullOrEmpty(sponsor))
                Browser.OpenAsync(new Uri(sponsor), new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                });
        }

        /// <summary>
        /// Write-only. Only true has an effect: it turns the title white and swaps in the white
        /// close icon from the app resources.
        /// </summary>
        public bool IsDarkTheme
        {
            set
            {
                if (value)
                {
                    TitleName.TextColor = Color.White;
                    CloseBtn.ImageSource = (FontImageSource)Application.Current.Resources[ThemeResourceValues.XCloseWhite];
                }
            }
        }

        /// <summary>
        /// Write-only. Only true has an effect: it makes the content presenter transparent, and
        /// false keeps its current colour.
        /// </summary>
        public bool HidePresneterColor
        {
            set
            {
                if (value)
                {
                    ContentPresenterName.BackgroundColor = Color.Transparent;
                }
            }
        }
    }
}
