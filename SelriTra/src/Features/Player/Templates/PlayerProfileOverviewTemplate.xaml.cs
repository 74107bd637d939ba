/*
 * Fills a player profile overview view from a player data record, a content record with video
 * channel data, and an association type. It also passes taps and refreshes from its child controls
 * on to subscribers through public events. SetOverViewData binds three things: the first match of
 * the first result to the match frame, the first video to the video frame, and the filtered social
 * links to a bindable layout. It then goes through the bio, singles and doubles fields. For each
 * field, a value label, its Default label and a box view share one visibility flag, and the
 * field's grid row collapses to zero height when the text is not shown.
 */
using SelriTra.Extensions;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Player.Templates
{
    public partial class PlayerProfileOverviewTemplate : ContentView
    {
        /// <summary>
        /// Every step runs inside one try block with an empty catch, so an exception at any step
        /// ends the method there and leaves every later control as it was before the call. The
        /// association type chooses between fields. QUATEZO uses BirthCity, the tournament
        /// EventType and one launch icon resource. Any other value uses BirthPlace, EventLevel and
        /// a different icon resource.
        /// </summary>
        internal void SetOverViewData(PlayerData overviewData, PlayerContent playerContent, AssociationType associationType)
        {
            try
            {
                // Double specialists get a taller match frame, 180 instead of 150, set before the
                // frame's visibility is decided below.
                matchFrame.HeightRequest = overviewData.DblSpecialist ? 180 : 150;
                mainGrid.IsVisible = true;
                // The whole doubles grid follows IsDblRankExist, independently of the individual
                // doubles labels set further down.
                GridDbl.IsVisible = overviewData.IsDblRankExist;


                // Only the first result and its first match are shown; an empty Results list, or a
                // first result with no matches, takes the else branch.
                if (overviewData?.Results.Count > 0 && overviewData.Results[0].Matches?.Count > 0)
                {
                    MatchesHeaderLabel.IsVisible = matchFrame.IsVisible = true;

                    var tournament = overviewData.Results.FirstOrDefault();
                    var match = tournament.Matches.FirstOrDefault();
                    // Tournament fields are copied onto the match so the frame's bindings need
                    // only the match as their context.
                    match.TournamentId = tournament.EventId;
                    match.EventDisplayName = tournament.EventDisplayName;
                    match.EventType = tournament.EventType;
                    // Org holds the enum name as text, so QUATEZO becomes the string "QUATEZO".
                    match.Org = associationType.ToString();

                    // This overwrites the EventType set above, so the assignment order matters.
                    // For QUATEZO it stays the tournament's EventType; for any other association
                    // the tournament's EventLevel is used.
                    match.EventType = associationType.Equals(AssociationType.QUATEZO) ? tournament.EventType : tournament.EventLevel;

                    // The binding context is set only after every field above has been copied onto
                    // the match.
                    matchFrame.BindingContext = match;

                }
                else
                {
                    MatchesHeaderLabel.IsVisible = matchFrame.IsVisible = false;
                    // Both rows collapse to zero height so the hidden header and frame leave no
                    // empty space.
                    ScoreCardRow.Height = MatchScoreRow.Height = new GridLength(0);
                }

                // checking null for video result
                if (playerContent?.VideoChannel?.Videos?.Count > 0)
                {
                    // Only the first video is bound; the channel name shown beside it comes from
                    // the channel, not from the video.
                    var player = playerContent.VideoChannel.Videos.FirstOrDefault();
                    videoFrame.BindingContext = player;
                    labelChannelName.Text = playerContent.VideoChannel.ChannelName;
                    videoFrame.IsVisible = labelChannelName.IsVisible = true;
                }
                else
                {
                    videoFrame.IsVisible = labelChannelName.IsVisible = false;
                    // The rows collapse as in the match section, and the match frame gets a
                    // 30-unit bottom margin in place of the video section below it.
                    PlayerVideoRow.Height = PlayerVideoFrameRow.Height = new GridLength(0);
                    matchFrame.Margin = new Thickness(0, 0, 0, 30);
                }
                // checking null for social links
                if (overviewData.SocialLinksFiltered?.Count > 0)
                {
                    // The layout builds one child per link in the filtered list; Dispose later
                    // sets this source back to null.
                    BindableLayout.SetItemsSource(SocialLinks, overviewData.SocialLinksFiltered);
                    SocialLinks.IsVisible = SocialLinkFlex.IsVisible = SocialLinkBoxView.IsVisible = true;
                }
                else
                {
                    SocialLinks.IsVisible = SocialLinkFlex.IsVisible = SocialLinkBoxView.IsVisible = false;
                    // Only the social media row collapses; the three controls above share the one
                    // visibility flag.
                    SocialMediaRow.Height = new GridLength(0);
                }

                // bio section
                labelBirthCity.Text = associationType.Equals(AssociationType.QUATEZO) ? overviewData.BirthCity : overviewData.BirthPlace;
                // The IsVisible string extension, applied to the label text, sets visibility for
                // the label, its Default label and its box view together; every field below
                // repeats this pattern.
                labelBirthCity.IsVisible = labelBirthCityDefault.IsVisible = boxviewBirthCity.IsVisible = labelBirthCity.Text.IsVisible();
                // Free-text rows such as birth place and the prize money rows use Auto, while most
                // other rows use the fixed height 40.
                BithPlaceRow.Height = labelBirthCity.Text.IsVisible() ? GridLength.Auto : new GridLength(0);

                // Interpolation turns a null value into an empty string, so a missing ProYear
                // gives empty text for the visibility check instead of throwing.
                labelProYear.Text = $"{overviewData.ProYear}";
                labelProYear.IsVisible = labelProYearDefault.IsVisible = boxViewProYear.IsVisible = labelProYear.Text.IsVisible();
                // The integer converts implicitly to an absolute GridLength, so 40 gives a 40-unit
                // row and 0 collapses it.
                TurnedProRow.Height = labelProYear.Text.IsVisible() ? 40 : 0;

                // A null PlayHand yields null text through the null-conditional operator. No row
                // height is set for this field; only its controls are hidden.
                labelPlays.Text = overviewData.PlayHand?.Description;
                labelPlays.IsVisible = labelPlaysDefault.IsVisible = boxViewPlays.IsVisible = labelPlays.Text.IsVisible();

                backHandLbl.Text = overviewData.BackHand?.Description;
                backHandLbl.IsVisible = backHandLblDefault.IsVisible = backHandBox.IsVisible = backHandLbl.Text.IsVisible();
                BackHandRow.Height = backHandLbl.Text.IsVisible() ? 40 : 0;

                labelCoach.Text = overviewData.Coach;
                labelCoach.IsVisible = labelCoachDefault.IsVisible = boxViewCoach.IsVisible = labelCoach.Text.IsVisible();
                // Three-way choice: hidden text gives 0, text longer than 50 characters gives a
                // star row that takes the remaining space, and shorter text gives Auto. For
                // example, a 60-character coach name gets 1*, while a 20-character one gets Auto.
                CoachRow.Height = labelCoach.Text.IsVisible() ? labelCoach.Text.Length > 50 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto : new GridLength(0);

                // singles ranking section
                SingleYearLbl.Text = $"{AppResources.Singles.ToUpper()} ({App.CurrentSettings.CurrentEventYear})";
                // The singles fields follow the same pattern, each with its own row set to 40,
                // Auto or 0.
                labelSglRankMoveStr.Text = overviewData.SglRankMoveStr;
                labelSglRankMoveStr.IsVisible = labelSglRankMoveStrDefault.IsVisible = boxViewSglRankMoveStr.IsVisible = labelSglRankMoveStr.Text.IsVisible();
                SingleRankMoveRow.Height = labelSglRankMoveStr.Text.IsVisible() ? 40 : 0;

                labelSglYtdWinLoss.Text = overviewData.SglYtdWinLoss;
                labelSglYtdWinLoss.IsVisible = labelSglYtdWinLossDefault.IsVisible = boxViewSglYtdWinLoss.IsVisible = labelSglYtdWinLoss.Text.IsVisible();
                SingleYTDWinLossRow.Height = labelSglYtdWinLoss.Text.IsVisible() ? 40 : 0;

                labelSglYtdTitles.Text = $"{overviewData.SglYtdTitles}";
                labelSglYtdTitles.IsVisible = labelSglYtdTitlesDefault.IsVisible = boxViewSglYtdTitles.IsVisible = labelSglYtdTitles.Text.IsVisible();
                SingleTitlesRow.Height = labelSglYtdTitles.Text.IsVisible() ? 40 : 0;

                labelSglYtdPrizeFormatted.Text = overviewData.SglYtdPrizeFormatted;
                labelSglYtdPrizeFormatted.IsVisible = labelSglYtdPrizeFormattedDefault.IsVisible = boxViewSglYtdPrizeFormatted.IsVisible = labelSglYtdPrizeFormatted.Text.IsVisible();
                SinglePrizemoneyRow.Height = labelSglYtdPrizeFormatted.Text.IsVisible() ? GridLength.Auto : new GridLength(0);

                labelSglHiRank.Text = $"{overviewData.SglHiRank}";
                labelSglHiRank.IsVisible = labelSglHiRankDefault.IsVisible = boxViewSglHiRank.IsVisible = labelSglHiRank.Text.IsVisible();
                CareerHighRow.Height = labelSglHiRank.Text.IsVisible() ? 40 : 0;

                labelSglCareerWinLoss.Text = overviewData.SglCareerWinLoss;
                labelSglCareerWinLoss.IsVisible = labelSglCareerWinLossDefault.IsVisible = boxViewSglCareerWinLoss.IsVisible = labelSglCareerWinLoss.Text.IsVisible();
                CareerWinLossRow.Height = labelSglCareerWinLoss.Text.IsVisible() ? 40 : 0;

                labelSglCareerTitles.Text = $"{overviewData.SglCareerTitles}";
                labelSglCareerTitles.IsVisible = labelSglCareerTitlesDefault.IsVisible = boxViewSglCareerTitles.IsVisible = labelSglCareerTitles.Text.IsVisible();
                CareerTitlesRow.Height = labelSglCareerTitles.Text.IsVisible() ? 40 : 0;

                labelCareerPrizeFormatted.Text = overviewData.CareerPrizeFormatted;
                labelCareerPrizeFormatted.IsVisible = labelCareerPrizeFormattedDefault.IsVisible = boxViewCareerPrizeFormatted.IsVisible = labelCareerPrizeFormatted.Text.IsVisible();
                CareerPrizemoneyRow.Height = labelCareerPrizeFormatted.Text.IsVisible() ? GridLength.Auto : new GridLength(0);

                // doubles ranking section
                doublesYearLbl.Text = $"{AppResources.Doubles.ToUpper()} ({App.CurrentSettings.CurrentEventYear})";

                // The first four doubles fields set only visibility and leave their row heights as
                // they are; the career fields below also collapse their rows.
                labelDblRankMoveStr.Text = overviewData.DblRankMoveStr;
                labelDblRankMoveStr.IsVisible = labelDblRankMoveStrDefault.IsVisible = boxViewDblRankMoveStr.IsVisible = labelDblRankMoveStr.Text.IsVisible();

                labelDblYtdWinLoss.Text = overviewData.DblYtdWinLoss;
                labelDblYtdWinLoss.IsVisible = labelDblYtdWinLossDefault.IsVisible = boxViewDblYtdWinLoss.IsVisible = labelDblYtdWinLoss.Text.IsVisible();

                labelDblYtdTitles.Text = $"{overviewData.DblYtdTitles}";
                labelDblYtdTitles.IsVisible = labelDblYtdTitlesDefault.IsVisible = boxViewDblYtdTitles.IsVisible = labelDblYtdTitles.Text.IsVisible();

                labelDblYtdPrizeFormatted.Text = overviewData.DblYtdPrizeFormatted;
                labelDblYtdPrizeFormatted.IsVisible = labelDblYtdPrizeFormattedDefault.IsVisible = boxViewDblYtdPrizeFormatted.IsVisible = labelDblYtdPrizeFormatted.Text.IsVisible();

                labelDblHiRank.Text = $"{overviewData.DblHiRank}";
                labelDblHiRank.IsVisible = labelDblHiRankDefault.IsVisible = boxViewDblHiRank.IsVisible = labelDblHiRank.Text.IsVisible();
                DoublesCareerHighRow.Height = labelDblHiRank.Text.IsVisible() ? 40 : 0;

                labelDblCareerWinLoss.Text = overviewData.DblCareerWinLoss;
                labelDblCareerWinLoss.IsVisible = labelDblCareerWinLossDefault.IsVisible = boxViewDblCareerWinLoss.IsVisible = labelDblCareerWinLoss.Text.IsVisible();
                DoublesCareerWinLossRow.Height = labelDblCareerWinLoss.Text.IsVisible() ? 40 : 0;

                labelDblCareerTitles.Text = $"{overviewData.DblCareerTitles}";
                labelDblCareerTitles.IsVisible = labelDblCareerTitlesDefault.IsVisible = boxViewDblCareerTitles.IsVisible = labelDblCareerTitles.Text.IsVisible();
                DoublesCareerTitlesRow.Height = labelDblCareerTitles.Text.IsVisible() ? 40 : 0;

                // Like the first four doubles fields, the doubles career prize field sets no row
                // height.
                labelDblCareerPrizeFormatted.Text = overviewData.DblCareerPrizeFormatted;
                labelDblCareerPrizeFormatted.IsVisible = labelDblCareerPrizeFormattedDefault.IsVisible = boxViewDblCareerPrizeFormatted.IsVisible = labelDblCareerPrizeFormatted.Text.IsVisible();

                // career labels
                singlesCareerLbl.Text = $"{AppResources.Singles} ({AppResources.PlayerCareer})".ToUpper();
                // Here ToUpper applies to the whole string, text in parentheses included, while
                // the year labels above upper-case only the Singles or Doubles word.
                doubleCarearLbl.Text = $"{AppResources.Doubles} ({AppResources.PlayerCareer})".ToUpper();
                //associationType
                PlayerProfileLaunchImage.Source = associationType == AssociationType.QUATEZO ? (FontImageSource)Application.Current.Resources["ExternalIconDark"] : (FontImageSource)Application.Current.Resources["LORVOTIXExternalIconDark"];

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Each handler below re-raises its control's event with the same sender and args. Because
        /// of the null-conditional call, nothing happens when there are no subscribers.
        /// </summary>
        public event EventHandler TournamentNameTapped;
        private void PlayerProfileMatchScoreFrame_TournamentNameTapped(object sender, EventArgs e)
        {
            TournamentNameTapped?.Invoke(sender, e);
        }

        public event EventHandler ViewFullPlayerProfileTapped;
        private void RightImageButton_Tapped(object sender, EventArgs e)
        {
            ViewFullPlayerProfileTapped?.Invoke(sender, e);
        }

        public event EventHandler Refreshing;
        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }
        public event EventHandler FavoriteTapped;
        private void OnFavoriteTapped(object sender, EventArgs e)
        {
            FavoriteTapped?.Invoke(sender, e);
        }
        public event EventHandler AlertTapped;
        private void OnAlertTapped(object sender, EventArgs e)
        {
            AlertTapped?.Invoke(sender, e);
        }
        public event EventHandler OnHead2HeadTapped;
        private void OnH2HTapped(object sender, EventArgs e)
        {
            OnHead2HeadTapped?.Invoke(sender, e);
        }
        /// <summary>
        /// Clearing the items source lets go of the link list and the children generated from it.
        /// </summary>
        internal void Dispose()
        {
            BindableLayout.SetItemsSource(this.SocialLinks, null);
        }

        public event EventHandler WatchTapped;
        private void OnWatchTapped(object sender, EventArgs e)
        {
            WatchTapped?.Invoke(sender, e);
        }

        public event EventHandler PlayerTapped;
        private void MatchFrame_PlayerTapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender,e);
        }

        /// <summary>
        /// Social links pass the tapped ImageButton, whose BindingContext is the link; the match
        /// frame passes its match and the video frame its video.
        /// </summary>
        public event EventHandler SocialLinkTapped;
        /// <summary>
        /// The sender is passed through unchanged, so subscribers receive whichever control raised
        /// the tap and read any data from it themselves.
        /// </summary>
        private void OnSocialLinkTapped(object sender, EventArgs e)
        {
            SocialLinkTapped?.Invoke(sender, e);
        }

        public event EventHandler MatchScoreTapped;
        private void OnMatchScoreTapped(object sender, EventArgs e)
        {
            MatchScoreTapped?.Invoke(sender, e);
        }

        public event EventHandler VideoItemTapped;
        private void OnVideoItemTapped(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one passes the video frame's BindingContext as the
            // sender, rather than the control that raised the tap.
            VideoItemTapped?.Invoke(videoFrame.BindingContext, e);
        }
    }
}
