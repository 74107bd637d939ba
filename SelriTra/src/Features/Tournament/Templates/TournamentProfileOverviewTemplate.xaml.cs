/*
 * Fills a tournament profile overview view from tournament data and overview content, and passes
 * its taps on to events that the caller subscribes to. SetTournament sets labels, colours, the
 * badge and row heights, and records whether ticket and website URLs exist. The ticket and website
 * tap handlers read those two flags, so those taps are dropped until SetTournament has received a
 * tournament that has the URLs. SetOverviewContent separately shows or collapses the info HTML,
 * the matching ChallengerTV video, the related video and the social links. The results and draws
 * buttons start hidden until SetShowButtons(true) is called, and Dispose clears the social links
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelriTra.Controls;
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Tournament.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentProfileOverviewTemplate : ContentView
    {
        #region Fields

        /// <summary>
        /// Set only by SetTournament. It stays false if that method is never called or gets null,
        /// so the tickets tap event never fires.
        /// </summary>
        private bool hasTicketData;
        private bool hasWebsiteData;

        #endregion

        #region Properties

        public string Org
        {
            get => (string)GetValue(OrgProperty);
            set => SetValue(OrgProperty, value);
        }

        /// <summary>
        /// Lets the host page reach the refreshView element, for example to end its refreshing
        /// state.
        /// </summary>
        public RefreshView RefreshViewName => refreshView;

        #endregion

        public TournamentProfileOverviewTemplate()
        {
            InitializeComponent();
            // Hides and disables the results and draws buttons by default. A false argument leaves
            // ButtonsHeight at its XAML value.
            SetShowButtons(false);
        }

        #region Public Methods

        /// <summary>
        /// A null tournament is ignored and leaves every element and both flags as they were.
        /// </summary>
        public void SetTournament(TournamentData tournament)
        {
            if (tournament != null)
            {
                SocialLinksName.BindingContext = tournament;
                if (!App.HasDarkTheme)
                {
                    if (tournament.TournamentType == TournamentType.Tour)
                    {
                        // The chained assignment gives all four button colours one resource
                        // colour. This happens only in the light theme; the dark theme keeps the
                        // XAML colours.
                        ResultsBtn.TextColor = ResultsBtn.BorderColor = DrawsBtn.BorderColor = DrawsBtn.TextColor = (Color)Application.Current.Resources["NavyBlue"];
                        LinkIcon.Source = (FontImageSource)Application.Current.Resources["ExternalIconDark"];
                    }
                    else
                    {
                        // Covers every tournament type other than Tour.
                        ResultsBtn.TextColor = ResultsBtn.BorderColor = DrawsBtn.BorderColor = DrawsBtn.TextColor = (Color)Application.Current.Resources["LORVOTIXPurple"];
                        LinkIcon.Source = (FontImageSource)Application.Current.Resources["LORVOTIXExternalIconDark"];
                    }
                }

                // Collapses a row to zero height when it has no URL, so the hidden label, icon and
                // divider leave no gap. Otherwise the row is 40 tall and its divider 1.
                TicketHeight.Height = string.IsNullOrEmpty(tournament.TicketUrl) ? 0 : 40;
                TicketDividerHeight.Height = string.IsNullOrEmpty(tournament.TicketUrl) ? 0 : 1;
                WebsiteHeight.Height = string.IsNullOrEmpty(tournament.Website) ? 0 : 40;
                WebsiteDividerHeight.Height = string.IsNullOrEmpty(tournament.Website) ? 0 : 1;
                TicketLabel.IsVisible = !string.IsNullOrEmpty(tournament.TicketUrl);
                TicketDisplayIcon.IsVisible = !string.IsNullOrEmpty(tournament.TicketUrl);
                TicketDivider.IsVisible = !string.IsNullOrEmpty(tournament.TicketUrl);
                WebsiteLabel.IsVisible = !string.IsNullOrEmpty(tournament.Website);
                WebsiteDisplayIcon.IsVisible = !string.IsNullOrEmpty(tournament.Website);

                // In the dark theme, "white" is appended to the image name: a name "abc" becomes
                // "abcwhite".
                if (tournament.EventTypeImage.Contains("VS"))
                {
                    EventBadgeImage.Source = App.HasDarkTheme ? tournament.EventLevelImage + "white" : tournament.EventLevelImage;
                }
                else
                {
                    EventBadgeImage.Source = App.HasDarkTheme ? tournament.EventTypeImage + "white" : tournament.EventTypeImage;
                }

                // LORVOTIX badges get a fixed 30-unit height.
                if (tournament.TournamentType == TournamentType.LORVOTIX)
                {
                    EventBadgeImage.HeightRequest = 30;
                }

                // The EventLevel null check keeps Equals from being called on null. Any other
                // level, including null, uses the financial commitment label.
                TournamentFinclLabel.Text = (tournament.EventLevel != null && tournament.EventLevel.Equals("CH"))
                    ? AppResources.TournamentFinclLabel
                    : AppResources.TotalFinancialCommitment;

                LocationDisplay.Text = !string.IsNullOrEmpty(tournament.LocationDisplay) ? tournament.LocationDisplay : "NA";
                TournamentDisplayDate.Text = !string.IsNullOrEmpty(tournament.TournamentDisplayDate) ? tournament.TournamentDisplayDate : "NA";
                // SglDrawSize is nullable, and ?. turns a null into null text, which shows "NA".
                SglDrawSize.Text = !string.IsNullOrEmpty(tournament.SglDrawSize?.ToString()) ? tournament.SglDrawSize?.ToString() : "NA";
                Surface.Text = !string.IsNullOrEmpty(tournament.Surface) ? tournament.Surface : "NA";
            
                if (tournament.Prize != null)
                {
                    // C0 formats as currency with no decimals in the current culture. For example,
                    // 1500000 shows as $1,500,000 under en-US.
                    Prize.Text = string.Format("{0:C0}", tournament.Prize);
                }
                else
                {
                    Prize.Text = "NA";
                }
                
                // For level "CH", an EventTypeDetail of 80 gives "Challenger 80", and 0 or less
                // gives empty text. Other levels show TotFinclCommit as currency with no decimals.
                TotFinclCommit.Text = (tournament.EventLevel != null && tournament.EventLevel.Equals("CH"))
                    ? (tournament.EventTypeDetail > 0) ? "Challenger".Substring(0, 1).ToUpper() + "Challenger".Substring(1) + " " + tournament.EventTypeDetail
                    : string.Empty
                    : string.Format("{0:C0}", tournament.TotFinclCommit);

                // LORVOTIX events hide the prize row entirely, overriding the text set above.
                if (tournament.TournamentType == TournamentType.LORVOTIX)
                {
                    Prize.IsVisible = false;
                    PrizeMoneyLbl.IsVisible = false;
                    PrizeHeight.Height = 0;
                    PrizeHeightDivider.Height = 0;
                }
                // These flags gate OnTicketsSelectedTapped and OnWebsiteSelectedTapped.
                this.hasTicketData = !string.IsNullOrEmpty(tournament?.TicketUrl);
                this.hasWebsiteData = !string.IsNullOrEmpty(tournament?.Website);
            }
        }

        /// <summary>
        /// Each section is handled on its own: it is filled when data exists and otherwise hidden,
        /// with its row height collapsed.
        /// </summary>
        public void SetOverviewContent(TournamentProfileOverviewContent overviewContent, List<ChallengerTvMatch> challengerTVData, int eventId)
        {
            // An HTML body that holds only "<body></body>" counts as empty, and the view is
            // hidden.
            if (!string.IsNullOrEmpty(overviewContent?.TournamentDetails?.TournamentInfoHtml.Html) && !overviewContent.TournamentDetails.TournamentInfoHtml.Html.Contains("<body></body>"))
            {
                tournamentInfoHtmlName.Source = overviewContent?.TournamentDetails?.TournamentInfoHtml;
            }
            else
            {
                tournamentInfoHtmlName.IsVisible = false;
            }

            // Event ids are compared as strings of at least four digits: 580 becomes "0580", and
            // 12345 stays "12345".
            var eventIdStr = eventId.ToString().PadLeft(4, '0');
            // A null list stays null, and the ?. in the count check then sends it to the hide
            // branch.
            challengerTVData = challengerTVData?.Where(w => w.EventId == eventIdStr).ToList();
            if(challengerTVData?.Count > 0)
            {
                // Only the first matching ChallengerTV match is bound.
                CHTVVideoFrame.BindingContext = challengerTVData?.FirstOrDefault();
            }
            else
            {
                CHTVVideoFrame.IsVisible = ChHeaderLabel.IsVisible = false;
                CHTVVideoFrameHeight.Height = 0;
            }

            if(overviewContent?.RelatedVideos?.Count > 0)
            {           
                VideoFrame.BindingContext = overviewContent.RelatedVideos.FirstOrDefault();
            }
            else
            {
                VideoFrame.IsVisible = HeaderLabel.IsVisible = false;
                VideoFrameHeight.Height = 0;
            }

            // If overviewContent is null, the whole ?. chain yields null, the comparison is false,
            // and the social rows collapse.
            if (overviewContent?.SocialLinksFiltered.Count > 0)
            {
                BindableLayout.SetItemsSource(SocialLinksName, overviewContent?.SocialLinksFiltered);
            }
            else
            {
                SocialRow.Height = SocialRowDivider.Height = 0;
            }
        }

        /// <summary>
        /// This property is write-only. It toggles the overview section's visibility.
        /// </summary>
        public bool HasTournamentOverview
        {
            set
            {
                TournamentOverviewName.IsVisible = value;
            }
        }

        public void SetShowButtons(bool value)
        {
            // One value sets both the visibility and the enabled state of both buttons.
            ResultsBtn.IsVisible = DrawsBtn.IsVisible = ResultsBtn.IsEnabled = DrawsBtn.IsEnabled = value;

            if (value)
            {
                // The row is given height only when the buttons are shown.
                ButtonsHeight.Height = 80;
            }
        }
        
        #endregion

        #region Events

        public event EventHandler VideoArticleSelectedTapped;
        public event EventHandler ChallengerVideoTapped;
        public event EventHandler SocialLinkSelectedTapped;
        public event EventHandler TicketsSelectedTapped;
        public event EventHandler WebsiteSelectedTapped;
        public event EventHandler FullProfileSelectedTapped;
        public event EventHandler DrawsSelectedTapped;
        public event EventHandler ResultsSelectedTapped;
        public event EventHandler NotificationImageNameTapped;
        public event EventHandler FavoriteImageNameTapped;
        public event EventHandler Refreshing;

        #endregion

        #region Event Handlers

        /// <summary>
        /// The item tap handler and TapGestureRecognizer_Tapped both raise
        /// VideoArticleSelectedTapped with the original sender.
        /// </summary>
        private void OnVideosItemtap(object sender, EventArgs e) => VideoArticleSelectedTapped?.Invoke(sender, e);

        private void OnSocialLinkTapped(object sender,EventArgs e) => SocialLinkSelectedTapped?.Invoke(sender, e);

        /// <summary>
        /// When there is no ticket URL, the tap is dropped even though the row could still receive
        /// it.
        /// </summary>
        private void OnTicketsSelectedTapped(object sender, EventArgs e)
        {
            if (this.hasTicketData)
            {
                TicketsSelectedTapped?.Invoke(sender, e);
            }
        }

        private void OnWebsiteSelectedTapped(object sender, EventArgs e)
        {
            if (this.hasWebsiteData)
            {
                WebsiteSelectedTapped?.Invoke(sender, e);
            }
        }

        private void OnFullProfileSelectedTapped(object sender, EventArgs e) => FullProfileSelectedTapped?.Invoke(sender, e);

        private void OnResultsSelectedTapped(object sender, EventArgs e) => ResultsSelectedTapped?.Invoke(sender, e);

        private void OnDrawsSelectedTapped(object sender, EventArgs e) => DrawsSelectedTapped?.Invoke(sender, e);

        private void NotificationImageName_Tapped(object sender, EventArgs e) => NotificationImageNameTapped?.Invoke(sender, e);

        private void FavoriteImageName_Tapped(object sender, EventArgs e) => FavoriteImageNameTapped?.Invoke(sender, e);

        private void RefreshView_Refreshing(object sender, EventArgs e) => Refreshing?.Invoke(sender, e);
        
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e) => VideoArticleSelectedTapped?.Invoke(sender, e);

        private void ChallengerTvTapGestureRecognizer_Tapped(object sender, EventArgs e) => ChallengerVideoTapped?.Invoke(sender, e);

        #endregion

        #region Dispose

        /// <summary>
        /// Detaches the social links list from the layout. This is an internal method and not
        /// IDisposable, so the owner must call it explicitly.
        /// </summary>
        internal void Dispose()
        {
            BindableLayout.SetItemsSource(SocialLinksName, null);
        }

        #endregion
    }
}
