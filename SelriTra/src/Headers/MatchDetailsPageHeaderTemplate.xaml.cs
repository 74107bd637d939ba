/*
 * Builds and fills the header grid of a match details page. The constructor clears cached headshot
 * images, moves the main grid into a ScrollView on small devices and sizes the city row to the
 * chosen font. SetTeam1MatchStats then takes one TournamentMatchStats object and chooses the
 * singles or doubles layout from IsDoubles. It picks headshot URLs and fallback images from the
 * Org string, and fills names, countries and the city. Last, it binds the score control to the
 * match data, applies colours for the resolved association type and shows the scorecard.
 */
using System;
using System.Linq;
using SelriTra.Features.Config;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Models.Enums;
using SelriTra.ViewModels;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Extensions;
using SelriTra.Services;

namespace SelriTra.Headers
{
    public partial class ZaltaVanPageHeaderTemplate : Grid
    {
        /// <summary>
        /// Holds the stats object most recently passed to SetTeam1MatchStats, stored before the
        /// singles/doubles branch runs.
        /// </summary>
        private TournamentMatchStats matchStats;
        private string playerID;
        private string opponentID;
        private string playerPartnerID;
        private string opponentPartnerID;
        /// <summary>
        /// Set at the end of SetTeam1MatchStats from Org and passed straight to SetColors.
        /// </summary>
        private AssociationType associationType;
        private AssociationType _currentAssociationType;

        public bool IsGladiatorImageOrSinglesMatch { get; set; }
        public int SetIndex { get; private set; }

        public ZaltaVanPageHeaderTemplate()
        {
            InitializeComponent();
            // Casts the resource to FontImageSource, so a resource of any other type under this
            // key throws InvalidCastException here.
            CloseBtn.ImageSource = (FontImageSource)App.Current.Resources["BackArrowIconDark"];

            // Clears all cache types for whatever sources the six headshot images hold at
            // construction, before SetTeam1MatchStats has assigned any URLs, so later loads are
            // not served stale cached images.
            FFImageLoading.Forms.CachedImage.InvalidateCache(PlayerHeadshotImg.Source, FFImageLoading.Cache.CacheType.All, true);
            FFImageLoading.Forms.CachedImage.InvalidateCache(OpponentHeadshotImg.Source, FFImageLoading.Cache.CacheType.All, true);
            FFImageLoading.Forms.CachedImage.InvalidateCache(PlayerHeadshotImgDouble.Source, FFImageLoading.Cache.CacheType.All, true);
            FFImageLoading.Forms.CachedImage.InvalidateCache(OpponentHeadshotImgDouble.Source, FFImageLoading.Cache.CacheType.All, true);
            FFImageLoading.Forms.CachedImage.InvalidateCache(PlayerPatnerHeadshotImgDouble.Source, FFImageLoading.Cache.CacheType.All, true);
            FFImageLoading.Forms.CachedImage.InvalidateCache(OpponentPatnerHeadshotImgDouble.Source, FFImageLoading.Cache.CacheType.All, true);

            // On small devices the root's children are removed and mainGrid is re-hosted in a
            // ScrollView pulled up 20 units, so the whole header scrolls as one piece.
            if(App.IsASmallDevice())
            {
                MatchDetailsPageHeaderTemplateName.Children.Clear();
                ScrollView scrollView = new ScrollView();
                scrollView.Margin = new Thickness(0, -20 , 0, 0);
                scrollView.Content = this.mainGrid;
                MatchDetailsPageHeaderTemplateName.Children.Add(scrollView);
            }
            // A non-default font gets a taller city row, 35 instead of 25.
            if (AppConfig.PreferredFont != PreferredFont.Default)
                CityColumn.Height = 35;
            else
                CityColumn.Height = 25;
        }

        /// <summary>
        /// Needs a non-null argument with non-null Data, IsDoubles and Org, because lines after the
        /// country labels dereference them without null checks. Any null country name only falls
        /// back to a placeholder text.
        /// </summary>
        public void SetTeam1MatchStats(TournamentMatchStats tournamentMatchStats)
        {
            // Both labels may receive null here; the checks below replace null or empty with
            // placeholder text.
            PlayerCountryLbl.Text = tournamentMatchStats?.Data?.PlayerTeam1?.Player?.PlayerCountryName;
            OpponentCountryLbl.Text = tournamentMatchStats?.Data?.PlayerTeam2?.Player?.PlayerCountryName;
            // The fallback also guarantees that the ToLower calls below never run on a null
            // string.
            if (String.IsNullOrEmpty(PlayerCountryLbl.Text))
            {
                PlayerCountryLbl.Text = "PlayerCountry";
            }
            if (String.IsNullOrEmpty(OpponentCountryLbl.Text))
            {
                OpponentCountryLbl.Text = "OpponentCountry";
            }
            // The comparison ignores case because of ToLower, so "Belarus" or "RUSSIA" also leaves
            // the label empty. This runs after the fallback, so these names end up blank rather
            // than as placeholder text.
            if (PlayerCountryLbl.Text.ToLower().Equals("russia") || PlayerCountryLbl.Text.ToLower().Equals("belarus"))
            {
                PlayerCountryLbl.Text = "";
            }
            if (OpponentCountryLbl.Text.ToLower().Equals("russia") || OpponentCountryLbl.Text.ToLower().Equals("belarus"))
            {
                OpponentCountryLbl.Text = "";
            }

            // Both the singles and doubles round labels get the same text, whichever layout
            // becomes visible.
            DoublesRound.Text = RoundText.Text = "H2H";
            this.matchStats = tournamentMatchStats;
            // IsDoubles is cast from a nullable bool, so a null value throws
            // InvalidOperationException instead of defaulting to singles.
            if (!(bool)tournamentMatchStats.Data.IsDoubles)
            {
                // Singles layout: the scorecard is pulled up 25 units, both headshots become 150
                // by 150 with AspectFit, the frames are centred, and only the single grid stays
                // visible.
                ScoreCardView.Margin = new Thickness(0, -25, 0, 0);
                OpponentHeadshotImg.WidthRequest = PlayerHeadshotImg.WidthRequest = 150;
                OpponentHeadshotImg.HeightRequest = PlayerHeadshotImg.HeightRequest = 150;
                OpponentHeadshotImg.Aspect = PlayerHeadshotImg.Aspect = Aspect.AspectFit;
                PlayerHeadShotFrame.VerticalOptions = LayoutOptions.Center;
                OpponentHeadshotFrame.VerticalOptions = LayoutOptions.Center;
                PlayerHeadshotSingleGrid.IsVisible = true;
                PlayerHeadshotDoubleGrid.IsVisible = false;
                // Mixed singles pairs a LORVOTIX headshot source for team 1 with an QUATEZO source for team
                // 2, each with its own tour's fallback image, and hides the sponsor frame and
                // logo.
                if (tournamentMatchStats.Data.Org.Equals("Mixed"))
                {
                    // The image name is built by concatenation. With EventType 250 it becomes
                    // "Event250StackedWhite", and a null EventType gives "EventStackedWhite".
                    EventImage.Source = "Event" + tournamentMatchStats.Data?.EventType + "StackedWhite";
                    frame.IsVisible = SponsorLogoName.IsVisible = false;
                    PlayerHeadshotImg.ErrorPlaceholder = (string)Application.Current.Resources["DefaultPlayerHeadShot"];
                    OpponentHeadshotImg.ErrorPlaceholder = (string)Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"];
                    // Each PlayerId is formatted into the tour's URL template from the current
                    // settings. The ErrorPlaceholder set above is what shows if that URL fails to
                    // load.
                    PlayerHeadshotImg.Source = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PlayerId);
                    OpponentHeadshotImg.Source = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PlayerId);
                }
                else
                {
                    // Outside Mixed the suffix is lowercase "white", so EventType 250 gives
                    // "Event250white".
                    EventImage.Source = "Event" + tournamentMatchStats.Data?.EventType + "white";
                    // Outside Mixed the tour is decided only by an exact, case-sensitive "QUATEZO";
                    // any other Org value, including "quatezo", takes the LORVOTIX source and default
                    // placeholder.
                    PlayerHeadshotImg.ErrorPlaceholder = OpponentHeadshotImg.ErrorPlaceholder = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? (string)Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"] : (string)Application.Current.Resources["DefaultPlayerHeadShot"];
                    PlayerHeadshotImg.Source = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PlayerId);
                    OpponentHeadshotImg.Source = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PlayerId);
                }
                // Only null falls back to placeholder text. An empty city string is kept as is,
                // unlike the country labels.
                EventPlace.Text = tournamentMatchStats.Data.EventCity ?? "TournamentCity";
                // The null-conditional covers only a missing team. A team whose Player is null
                // still throws on the property access.
                PlayerFirstNameLbl.Text = tournamentMatchStats.Data.PlayerTeam1?.Player.PlayerFirstName;
                OpponentFirstNameLbl.Text = tournamentMatchStats.Data.PlayerTeam2?.Player.PlayerFirstName;
                PlayerLastNameLbl.Text = tournamentMatchStats.Data.PlayerTeam1?.Player.PlayerLastName;
                OpponentLastNameLbl.Text = tournamentMatchStats?.Data?.PlayerTeam2.Player.PlayerLastName;
                // The country code string is assigned directly as an image source, so the code
                // itself serves as the image name.
                PlayerCountryImg.Source = tournamentMatchStats.Data.PlayerTeam1?.PlayerCountryCode;
                OpponentCountryImg.Source = tournamentMatchStats?.Data.PlayerTeam2?.PlayerCountryCode;
            }
            else
            {
                // Doubles layout: only the double grid is shown. Sizes and margins of the singles
                // images are left as they were.
                PlayerHeadshotSingleGrid.IsVisible = false;
                PlayerHeadshotDoubleGrid.IsVisible = true;
                // Mixed doubles puts the LORVOTIX source and default placeholder on both main players
                // and the QUATEZO source and placeholder on both partners.
                if (tournamentMatchStats.Data.Org.Equals("Mixed"))
                {
                    // Uses the same naming as the singles image, so EventType 250 gives
                    // "Event250StackedWhite".
                    EventImageDouble.Source = "Event" + tournamentMatchStats.Data?.EventType + "StackedWhite";
                    frame.IsVisible = SponsorLogoName.IsVisible = false;
                    PlayerHeadshotImgDouble.ErrorPlaceholder = OpponentHeadshotImgDouble.ErrorPlaceholder = (string)Application.Current.Resources["DefaultPlayerHeadShot"];
                    // Partners get the QUATEZO fallback image, and the QUATEZO URL built from
                    // PartnerId below.
                    PlayerPatnerHeadshotImgDouble.ErrorPlaceholder = OpponentPatnerHeadshotImgDouble.ErrorPlaceholder = (string)Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"];
                    PlayerHeadshotImgDouble.Source = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PlayerId);
                    OpponentHeadshotImgDouble.Source = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PlayerId);
                    PlayerPatnerHeadshotImgDouble.Source = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PartnerId);
                    OpponentPatnerHeadshotImgDouble.Source = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PartnerId);
                }
                else
                {
                    EventImageDouble.Source = "Event" + tournamentMatchStats.Data?.EventType + "white";
                    PlayerHeadshotImgDouble.ErrorPlaceholder = PlayerPatnerHeadshotImgDouble.ErrorPlaceholder = OpponentHeadshotImgDouble.ErrorPlaceholder = OpponentPatnerHeadshotImgDouble.ErrorPlaceholder = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? (string)Application.Current.Resources["DefaultQUATEZOPlayerHeadShot"] : (string)Application.Current.Resources["DefaultPlayerHeadShot"];
                    PlayerHeadshotImgDouble.Source = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PlayerId);
                    OpponentHeadshotImgDouble.Source = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PlayerId);
                    PlayerPatnerHeadshotImgDouble.Source = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PartnerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam1.PartnerId);
                    OpponentPatnerHeadshotImgDouble.Source = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PartnerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, tournamentMatchStats.Data.PlayerTeam2.PartnerId);
                }
                // As in singles, only a null city falls back to placeholder text.
                EventPlaceDouble.Text = tournamentMatchStats.Data.EventCity ?? "TournamentCity";
                // Short names come straight from PlayerTeam1 and PlayerTeam2, which are
                // dereferenced here without any null check.
                PlayerFirst.Text = tournamentMatchStats.Data.PlayerTeam1.PlayerNameShort;
                PlayerPartner.Text = tournamentMatchStats.Data.PlayerTeam1.PartnerNameShort;
                OpponentFirst.Text = tournamentMatchStats.Data.PlayerTeam2.PlayerNameShort;
                OpponentPartner.Text = tournamentMatchStats.Data.PlayerTeam2.PartnerNameShort;
                // Unlike the exact Equals checks elsewhere, this comparison ignores case, so "lorvotix"
                // also gets the gradient.
                if (String.Compare(tournamentMatchStats.Data.Org, "LORVOTIX", true) == 0)
                {
                    // The brush runs top to bottom, from (0,0) to (0,1), and all its stops are
                    // white. Doubles matches from other orgs keep the frame backgrounds set
                    // elsewhere.
                    var grd = new LinearGradientBrush
                    {
                        StartPoint = new Point(0, 0),
                        EndPoint = new Point(0, 1)
                    };
                    var grdstop = new GradientStop();
                    grdstop.Color = Color.White;
                    grdstop.Offset = 0.6f;
                    grd.GradientStops.Add(grdstop);
                    var grdstop1 = new GradientStop();
                    grdstop1.Color = Color.White;
                    grdstop1.Offset = 0.1f;
                    grd.GradientStops.Add(grdstop);
                    grd.GradientStops.Add(grdstop1);
                    // One brush instance is shared by all four doubles headshot frames.
                    PlayerHeadshotImgDoubleframe.Background = PlayerPatnerHeadshotImgDoubleframe.Background = OpponentHeadshotImgDoubleframe.Background = OpponentPatnerHeadshotImgDoubleframe.Background = grd;
                }
            }
            // The score control binds to Data rather than the stats wrapper, so its bindings
            // resolve against the match data for singles and doubles alike.
            MatchScoreControl.BindingContext = tournamentMatchStats.Data;

            // Any Org other than exactly "QUATEZO", including "Mixed", is treated as LORVOTIX for colours.
            associationType = tournamentMatchStats.Data.Org.Equals("QUATEZO") ? AssociationType.QUATEZO : AssociationType.LORVOTIX;

            // Colours are applied only once the association type is settled from Org, and always
            // after the layout branch has run.
            SetColors(associationType);
            // The scorecard is made visible last, after labels, images, bindings and colours have
            // all been set.
            ScoreCardView.IsVisible = true;
        }        
    }
}
