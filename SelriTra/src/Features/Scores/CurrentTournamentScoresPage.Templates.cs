/*
 * Opens match details when a live or scheduled match is tapped, and builds the data templates for
 * the tournament header and for the placeholder layouts. The tap handler maps either match type
 * into one MatchDetailNavParams, filling in event details from CurrentTournamentHeaderInfo. Each
 * factory returns a DataTemplate whose lambda builds a new control tree every time Xamarin.Forms
 * inflates it.
 */
using System;
using Xamarin.Forms;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.StateLayout.Template;
using SelriTra.Features.Scores.Models;
using SelriTra.Pages;
using SelriTra.Models.Enums;
using SelriTra.Headers;

namespace SelriTra.Features.Scores
{
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        /// <summary>
        /// The sender's runtime type picks the branch. A scheduled match without stats, or any
        /// other sender, leads to no navigation.
        /// </summary>
        private async void OnMatchTapped(object sender, EventArgs e)
        {
            if (sender is JointLiveMatch liveMatch)
            {
                // Team 1 becomes the player side and team 2 the opponent side. Partner ids use
                // null-conditional access, so a singles match passes null partners. The match
                // counts as completed once either team is flagged as winner. For example, both
                // flags false means it is still in progress.
                var navParams = new MatchDetailNavParams
                {
                    EventId = CurrentTournamentHeaderInfo?.EventId.ToString(),
                    EventYear = App.CurrentSettings.CurrentEventYear.ToString(),
                    MatchId = liveMatch.MatchId,
                    PlayerId = liveMatch.PlayerTeam1.Player.PlayerId,
                    PartnerId = liveMatch.PlayerTeam1.Partner?.PlayerId,
                    OpponentId = liveMatch.PlayerTeam2.Player.PlayerId,
                    OpponentPartnerId = liveMatch.PlayerTeam2.Partner?.PlayerId,
                    HasMatchCompleted = liveMatch.Team1IsWinner || liveMatch.Team2IsWinner,
                    AssociationType = liveMatch.Org.Equals("LORVOTIX") ? AssociationType.LORVOTIX : AssociationType.QUATEZO,
                    EventCity = CurrentTournamentHeaderInfo?.EventCity,
                    EventType = CurrentTournamentHeaderInfo?.EventType
                };

                // Each tap pushes a newly constructed details page built only from these
                // parameters.
                await NavigateToAsync(new MatchDetailsPage(navParams));
            }
            else if (sender is ScheduleMatch scheduleMatch && scheduleMatch.HasStats)
            {
                // The association comes from the header's Org rather than from the match. Equals
                // is an ordinal, case-sensitive comparison, so only the exact string "LORVOTIX"
                // selects LORVOTIX, and every other value selects QUATEZO.
                var navParams = new MatchDetailNavParams
                {
                    EventId = CurrentTournamentHeaderInfo?.EventId.ToString(),
                    EventYear = App.CurrentSettings.CurrentEventYear.ToString(),
                    MatchId = scheduleMatch.MatchId,
                    PlayerId = scheduleMatch.Player.PlayerId,
                    PartnerId = scheduleMatch.Partner?.PlayerId,
                    OpponentId = scheduleMatch.Opponent.PlayerId,
                    OpponentPartnerId = scheduleMatch.OpponentPartner?.PlayerId,
                    HasMatchCompleted = scheduleMatch.Team1IsWinner || scheduleMatch.Team2IsWinner,
                    AssociationType = CurrentTournamentHeaderInfo.Org.Equals("LORVOTIX") ? AssociationType.LORVOTIX : AssociationType.QUATEZO,
                    EventCity = CurrentTournamentHeaderInfo?.EventCity,
                    EventType = CurrentTournamentHeaderInfo?.EventType
                };

                await NavigateToAsync(new MatchDetailsPage(navParams));
            }
        }

        private DataTemplate CreateTournamentHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                // Every inflated header gets its own subscriptions to the five page handlers, so
                // taps on any header instance reach this page.
                var header = new TournamentHeaderControl();
                header.TournamentNameTapped += HeaderControl_TournamentNameTapped;
                header.NextTapped += TournamentHeaderControl_NextTapped;
                header.PreviousTapped += TournamentHeaderControl_PreviousTapped;
                header.BackBtnTapped += BackBtn_Clicked;
                header.DownloadBtnTapped += OnDownloadBtnTapped;
                return header;
            });
        }

        private DataTemplate CreateEmptyMatchesTemplate()
        {
            return new DataTemplate(() =>
            {
                // The placeholder shows one singles card followed by one doubles card, which marks
                // where match results will appear.
                var layout = new StackLayout();
                layout.Children.Add(new EmptyMatchCardTemplate());
                layout.Children.Add(new EmptyMatchCardTemplate { IsDoubles = true });
                return layout;
            });
        }

        private DataTemplate CreateEmptyTieResultsTemplate()
        {
            return new DataTemplate(() =>
            {
                // The tie-result placeholder goes above the same singles and doubles pair used for
                // empty matches.
                var layout = new StackLayout();
                layout.Children.Add(new EmptyTieResultTemplate());
                layout.Children.Add(new EmptyMatchCardTemplate());
                layout.Children.Add(new EmptyMatchCardTemplate { IsDoubles = true });
                return layout;
            });
        }

        private DataTemplate CreateEmptyGroupStandingsTemplate()
        {
            return new DataTemplate(() =>
            {
                // Two identical standing placeholders stand in for group tables.
                var layout = new StackLayout();
                layout.Children.Add(new EmptyGroupStandingTemplate());
                layout.Children.Add(new EmptyGroupStandingTemplate());
                return layout;
            });
        }

        private DataTemplate CreateEmptyDrawsTemplate()
        {
            return new DataTemplate(() => new EmptyDrawsTemplate());
        }

        private DataTemplate CreateEmptyTeamDrawsTemplate()
        {
            // This reuses the draws placeholder, and IsTeamDraw switches it to its team-draw
            // variant.
            return new DataTemplate(() => new EmptyDrawsTemplate { IsTeamDraw = true });
        }
    }
}
