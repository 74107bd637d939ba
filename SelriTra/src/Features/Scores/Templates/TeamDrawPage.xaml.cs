/*
 * Shows a team knockout draw. It fetches the event's tie results from the scores service, turns
 * them into bracket entries grouped by round, and lets the user move between rounds through the
 * header control. Template children are looked up and wired in OnApplyTemplate. Loading runs
 * through GetTeamDraws, both on first appearance and on pull-to-refresh. GetTeamDraws fills
 * _drawRounds and drawCollections in step and then shows round 0, and DrawPageHeader_OnRoundTapped
 * later indexes the same _drawRounds by the tapped position. Events of type UC keep only the SF
 * and F rounds and hide the sponsor image.
 */
using SelriTra.Controls;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamDrawPage : ContentBasePage
    {
        /// <summary>
        /// Resolved once in the parameterless constructor and used by GetTeamDraws to fetch the
        /// draw.
        /// </summary>
        private readonly IScoresService _scoringService;

        /// <summary>
        /// Navigation input for the draw; OnAppearing does nothing while it is null, so a page
        /// built with only the parameterless constructor never loads.
        /// </summary>
        private TournamentDrawNP TournamentDrawNavParams;

        /// <summary>
        /// Last response from the service, replaced on each load or refresh.
        /// </summary>
        private TeamCupKnockOut TeamDraws;

        /// <summary>
        /// Rounds shown by the header and the list, in reversed found order; indexes into it come
        /// straight from the header's tap events.
        /// </summary>
        private List<DrawRound> _drawRounds;

        /// <summary>
        /// Knockout PDF link from the last response; the download button is shown only when this is
        /// non-empty.
        /// </summary>
        private string DrawEventPDFUrl;

        /// <summary>
        /// Built alongside _drawRounds with matching members in the same order, and trimmed with
        /// it; its Count decides whether a round is styled as first, middle or last.
        /// </summary>
        private ObservableCollection<TeamDrawCollection> drawCollections;

        /// <summary>
        /// Reset to 0 after every successful load; the styling block there reads it the same way
        /// the tap handler reads its index.
        /// </summary>
        private int currentIndex;

        private Label HeaderTitle;

        /// <summary>
        /// Header template found in LoadNavigationMenu; it carries the title, the close and
        /// download buttons and the round picker.
        /// </summary>
        private TournamentDrawsHeaderControlTemplate controlTemplate;

        private DrawPageHeaderControl DrawPageHeader;

        public TeamDrawPage()
        {
            InitializeComponent();
            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
        }
        public TeamDrawPage(TournamentDrawNP drawEventParams) : this()
        {
            TournamentDrawNavParams = drawEventParams;

            // Case-insensitive match on the event type. UC events hide the sponsor image and tag
            // the ad view by event type; all others pass the association type to both the ad view
            // and the header.
            if (string.Compare(TournamentDrawNavParams.EventType, "UC", StringComparison.OrdinalIgnoreCase) == 0)
            {
                controlTemplate.HideSponsorImage = true;
                AdMobView.EventType = "UC";
            }
            else
            {
                AdMobView.AssociationType = controlTemplate.CurrentAssociationType = drawEventParams.AssociationType;
            }
        }
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template children exist only after the template is applied, so lookups and event
            // wiring happen here.
            LoadNavigationMenu();
        }
        private void LoadNavigationMenu()
        {
            // Each named child must exist in the control template; a missing one leaves null and
            // the next lookup or event hookup throws.
            controlTemplate = GetTemplateChild("TournamentDrawsHeaderControlTemplateName") as TournamentDrawsHeaderControlTemplate;

            var BackButton = controlTemplate.FindByName<Button>("CloseBtn");
            BackButton.Clicked += BackBtn_Clicked;

            HeaderTitle = controlTemplate.FindByName<Label>("TitleName");

            DrawPageHeader = controlTemplate.FindByName<DrawPageHeaderControl>("DrawPageHeaderName");
            DrawPageHeader.OnRoundTapped += DrawPageHeader_OnRoundTapped;

            var buttonDownload = controlTemplate.FindByName<ImageButton>("DownloadButton");
            buttonDownload.Clicked += OnPdfDownloadTapped;
        }

        private async void BackBtn_Clicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }

        private async void OnPdfDownloadTapped(object sender, EventArgs e)
        {
            await LaunchExternalSite(DrawEventPDFUrl);

            // The exit is tracked after the launch call returns, tagged with the association type
            // and the URL; the null-conditional keeps the tag buildable without nav params.
            telemetryService.TrackEvent("appExit", "web",
                $"{TournamentDrawNavParams?.AssociationType}/{DrawEventPDFUrl}");
        }

        /// <summary>
        /// e is the tapped round's position in _drawRounds. With three rounds, 0 gets the secondary
        /// colour and a -8 left margin, 1 gets the primary colour on both slices, and 2 makes the
        /// second slice transparent. With a single round, 0 is also the last index, and the
        /// last-round branch runs because it is checked before the first-round branch.
        /// </summary>
        private void DrawPageHeader_OnRoundTapped(object sender, int e)
        {
            DrawCollectionView.ItemsSource = _drawRounds[e].TeamMatches;

            DrawPageHeader.SetSelectedItem(e);

            if (e != 0 && e != drawCollections.Count - 1)
            {
                CurrentRoundName.Margin = new Thickness(0, 24, 0, 0);
                ColorSlice1.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                ColorSlice2.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                ColorSlice2.Margin = new Thickness(0, 0, 0, 0);
            }
            else if (e == drawCollections.Count - 1)
            {
                ColorSlice1.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                ColorSlice2.BackgroundColor = Color.Transparent;
            }
            else if (e == 0)
            {
                CurrentRoundName.Margin = new Thickness(-8, 24, 0, 0);
                ColorSlice1.BackgroundColor = (Color)Application.Current.Resources["SecondaryListColor"];
                ColorSlice2.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                ColorSlice2.Margin = new Thickness(0, 0, 0, 0);
            }

            CurrentRoundName.Text = _drawRounds[e].LongName;

            // A round counts as last when its long name equals the final entry's long name, which
            // clears the next-round label.
            if (CurrentRoundName.Text == _drawRounds.LastOrDefault().LongName)
            {
                NextRoundName.Text = string.Empty;
            }
            else
            {
                // Otherwise the next round's name keeps its first letter and lowercases the rest,
                // so "Semi-Finals" becomes "Semi-finals".
                NextRoundName.Text = $"{_drawRounds[e + 1].LongName[0]}{_drawRounds[e + 1].LongName?[1..].ToLower()}";
            }
        }

        protected override async void OnAppearing()
        {
            if (TournamentDrawNavParams == null)
                return;

            // ItemsSource stays null only until the first successful load, so returning to the
            // page does not refetch; later reloads go through OnRefreshing.
            if (DrawCollectionView.ItemsSource == null)
            {
                stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Loading;

                await GetTeamDraws();
            }
        }

        private async void OnRefreshing(object sender, EventArgs e)
        {
            // Skips the refresh while the activity indicator reports busy.
            if (ActivityIndicator.IsBusy)
                return;

            CloseErrorPopup();

            var refreshView = sender as RefreshView;
            // The spinner stays on for the whole fetch and is released afterwards even on failure,
            // because GetTeamDraws catches its own errors.
            refreshView.IsRefreshing = true;

            await GetTeamDraws();

            refreshView.IsRefreshing = false;
        }
        private async Task GetTeamDraws()
        {
            try
            {
                ActivityIndicator.ShowMessage = false;

                // Fetches by event id and the app's current event year; a null result leads to the
                // empty-state message below.
                TeamDraws = await _scoringService.GetJaltaNixScoreDrawAsync(TournamentDrawNavParams.EventId, App.CurrentSettings.CurrentEventYear);

                if (TeamDraws != null)
                {
                    DrawEventPDFUrl = TeamDraws?.Data?.KODrawPdfUrl;
                    controlTemplate.ShowDownloadButton = !string.IsNullOrEmpty(DrawEventPDFUrl);
                    controlTemplate.SubTitle = TournamentDrawNavParams.DrawEventTypeText;
                    HeaderTitle.Text = $"{AppResources.Draws}";

                    var colorIndex = 0;
                    drawCollections = new ObservableCollection<TeamDrawCollection>();
                    _drawRounds = new List<DrawRound>();
                    // Each tie result is a candidate round keyed by TieNumber: 1 is the final, 2
                    // the semi-finals and 4 the quarter-finals, as GetRoundFullName names them.
                    // For UC events only the SF and F round names pass. The collection entry and
                    // the round each call GetTeamMatchesName with the whole tie list, so each gets
                    // its own list of entries.
                    foreach (var drawItem in TeamDraws?.Data?.KnockOutDrawTeamTieResults)
                    {
                        if (string.Compare(TournamentDrawNavParams.EventType, "UC", StringComparison.OrdinalIgnoreCase) != 0 ||
                            drawItem.KnockoutRoundName == "SF" || drawItem.KnockoutRoundName == "F")
                        {
                            var drawCollection = new TeamDrawCollection()
                            {
                                ShortName = drawItem.KnockoutRoundName,
                                Matches = GetTeamMatchesName(drawItem.TieNumber, TeamDraws?.Data?.KnockOutDrawTeamTieResults)
                            };

                            var round = new DrawRound
                            {
                                ShortName = drawItem.KnockoutRoundName,
                                LongName = GetRoundFullName(drawItem.TieNumber),
                                TeamMatches = GetTeamMatchesName(drawItem.TieNumber, TeamDraws?.Data?.KnockOutDrawTeamTieResults)
                            };

                            // Only the first tie seen for each round name is kept, and only if it
                            // produced entries. A tie number outside 1, 2 and 4 yields an empty
                            // list and is dropped, which keeps both lists the same length.
                            if (_drawRounds.ToList().Find(x => x.ShortName == drawItem.KnockoutRoundName) == null)
                            {
                                if (drawCollection.Matches != null && drawCollection.Matches.Any())
                                {
                                    drawCollections.Add(drawCollection);
                                    _drawRounds.Add(round);
                                }
                            }

                            colorIndex++;
                        }
                    }

                    if (string.Compare(TournamentDrawNavParams.EventType, "UC", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // UC draws are capped at the first two rounds found, and both lists are
                        // trimmed alike so their positions stay aligned.
                        if (_drawRounds.Count > 2)
                        {
                            _drawRounds = _drawRounds.Take(2).ToList();
                            drawCollections = new ObservableCollection<TeamDrawCollection>(drawCollections.Take(2).ToList());
                        }
                    }

                    // Reverses the found order. If the service lists the final first, as the
                    // indexing in GetTeamMatchesName reads it, index 0 becomes the earliest round
                    // and the last index the final.
                    _drawRounds.Reverse();

                    // Shows round 0. With no rounds, this indexing throws and the catch shows the
                    // error popup instead.
                    DrawPageHeader.SetTeamData(_drawRounds[0].ShortName, 0, _drawRounds);
                    DrawCollectionView.ItemsSource = _drawRounds[0].TeamMatches;
                    currentIndex = 0;

                    // Applies the tap handler's styling rules to index 0. The middle branch cannot
                    // match here, and a single-round draw takes the last-round branch.
                    if (currentIndex != 0 && currentIndex != drawCollections.Count - 1)
                    {
                        CurrentRoundName.Margin = new Thickness(0, 24, 0, 0);
                        ColorSlice1.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                        ColorSlice2.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                        ColorSlice2.Margin = new Thickness(0, 0, 0, 0);
                    }
                    else if (currentIndex == drawCollections.Count - 1)
                    {
                        ColorSlice1.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                        ColorSlice2.BackgroundColor = Color.Transparent;
                    }
                    else if (currentIndex == 0)
                    {
                        CurrentRoundName.Margin = new Thickness(-8, 24, 0, 0);
                        ColorSlice1.BackgroundColor = (Color)Application.Current.Resources["SecondaryListColor"];
                        ColorSlice2.BackgroundColor = (Color)Application.Current.Resources["PrimaryListColor"];
                        ColorSlice2.Margin = new Thickness(0, 0, 0, 0);
                    }

                    CurrentRoundName.Text = _drawRounds[currentIndex].LongName;

                    if (CurrentRoundName.Text == _drawRounds.LastOrDefault().LongName)
                    {
                        NextRoundName.Text = string.Empty;
                    }
                    else
                    {
                        NextRoundName.Text = $"{_drawRounds[currentIndex + 1].LongName[0]}{_drawRounds[currentIndex + 1].LongName?[1..].ToLower()}";
                    }

                    drawFrame.IsVisible = true;
                }
                else
                {
                    // Show Empty State layout here
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the service, shows the error popup and is
                // reported to telemetry.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, hasBottomTab: false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Runs on the success, empty and error paths alike, clearing the busy flag and the
                // loading state set in OnAppearing.
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            }
        }

        /// <summary>
        /// Builds the bracket entries for one round from the full tie list, read by fixed
        /// positions: 0 is the final, 1 and 2 the semi-finals, and 3 to 6 the quarter-finals.
        /// Positions past the end of the list are filled with one shared placeholder whose country
        /// codes are TBD. A round number other than 1, 2 or 4, or a list too short for the round,
        /// gives an empty list.
        /// </summary>
        private List<DrawMatchTeamResult> GetTeamMatchesName(int currentRound, List<TeamCup> teamCup)
        {
            var teamMatches = new List<DrawMatchTeamResult>();

            // Second entry, used only by round 4 for the lower pair of quarter-finals.
            var tieTeamMatch = new DrawMatchTeamResult();
            var emptyTeamTieResults = new TeamTieResults { TeamCountryCode = "TBD", OpponentTeamCountryCode = "TBD" };
            bool isCupKnockOutDraw = true;

            switch (currentRound)
            {
                // Final: one entry with no bottom match, with the two semi-finals as the ties that
                // fed it. With a one-item list, both feeders are the placeholder.
                case 1:
                    if (teamCup != null && teamCup.Any())
                    {
                        var drawMatchTeamResultCollection = new DrawMatchTeamResult();
                        drawMatchTeamResultCollection.TopMatch = teamCup[0].TeamTieResults;
                        drawMatchTeamResultCollection.ShowBottomMatch = false;
                        drawMatchTeamResultCollection.IsNotLastRound = false;
                        drawMatchTeamResultCollection.PrevTopMatchTeam1 = teamCup.Count >= 2
                            ? teamCup[1].TeamTieResults
                            : emptyTeamTieResults;
                        drawMatchTeamResultCollection.PrevTopMatchTeam2 = teamCup.Count >= 3
                            ? teamCup[2].TeamTieResults
                            : emptyTeamTieResults;
                        teamMatches.Add(drawMatchTeamResultCollection);
                    }
                    break;

                // Semi-finals: one entry pairing ties 1 and 2, where the bottom tie is the
                // placeholder when only two ties exist.
                case 2:
                    if ((teamCup != null) && (teamCup.Count > 1))
                    {
                        var drawMatchTeamResultCollection = new DrawMatchTeamResult();
                        drawMatchTeamResultCollection.TopMatch = teamCup[1].TeamTieResults;
                        drawMatchTeamResultCollection.BottomMatch = teamCup.Count >= 3 ? teamCup[2].TeamTieResults : emptyTeamTieResults;
                        drawMatchTeamResultCollection.IsNotLastRound = true;
                        // With exactly three ties there are no quarter-finals, so this round is
                        // marked first. With more ties, UC draws also mark it first because their
                        // quarter-finals are filtered out, while other draws show the bottom match
                        // and take ties 3 to 6 as feeders.
                        if (teamCup.Count == 3)
                        {
                            drawMatchTeamResultCollection.IsFirstRound = true;
                        }
                        else if (teamCup.Count > 3)
                        {
                            if (string.Compare(TournamentDrawNavParams.EventType, "UC", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                drawMatchTeamResultCollection.IsFirstRound = true;
                            }
                            else
                            {
                                drawMatchTeamResultCollection.ShowBottomMatch = isCupKnockOutDraw;
                                drawMatchTeamResultCollection.PrevTopMatchTeam1 = teamCup.Count >= 4
                                    ? teamCup[3].TeamTieResults
                                    : emptyTeamTieResults;
                                drawMatchTeamResultCollection.PrevTopMatchTeam2 = teamCup.Count >= 5
                                    ? teamCup[4].TeamTieResults
                                    : emptyTeamTieResults;
                                drawMatchTeamResultCollection.PrevBottomMatchTeam1 = teamCup.Count >= 6
                                    ? teamCup[5].TeamTieResults
                                    : emptyTeamTieResults;
                                drawMatchTeamResultCollection.PrevBottomMatchTeam2 = teamCup.Count >= 7
                                    ? teamCup[6].TeamTieResults
                                    : emptyTeamTieResults;
                            }
                        }

                        drawMatchTeamResultCollection.WinnersMatch = new TeamTieResults();
                        // The winners pair is built once either tie has a winner; otherwise it is
                        // the placeholder, so both sides read TBD until results arrive.
                        if (drawMatchTeamResultCollection.TopMatch.TeamHasWinner ||
                            drawMatchTeamResultCollection.BottomMatch.TeamHasWinner)
                        {
                            drawMatchTeamResultCollection.WinnersMatch = GetWinnerTeam(drawMatchTeamResultCollection);
                        }
                        else
                        {
                            drawMatchTeamResultCollection.WinnersMatch = emptyTeamTieResults;
                        }

                        teamMatches.Add(drawMatchTeamResultCollection);
                    }
                    break;

                // Quarter-finals: two entries, with ties 3 and 4 in the first and ties 5 and 6 in
                // the second. Each is flagged as first round and not last, and each gets its own
                // winners pair.
                case 4:
                    if ((teamCup != null) && (teamCup.Count > 3))
                    {
                        var drawMatchTeamResultCollection = new DrawMatchTeamResult();
                        if (teamCup.Count > 3)
                        {
                            drawMatchTeamResultCollection.IsFirstRound = true;
                            drawMatchTeamResultCollection.IsNotLastRound = true;
                            tieTeamMatch.IsFirstRound = true;
                            tieTeamMatch.IsNotLastRound = true;
                        }

                        drawMatchTeamResultCollection.TopMatch = teamCup[3].TeamTieResults;
                        drawMatchTeamResultCollection.BottomMatch = teamCup.Count >= 5 ? teamCup[4].TeamTieResults : emptyTeamTieResults;

                        drawMatchTeamResultCollection.WinnersMatch = new TeamTieResults();
                        if (drawMatchTeamResultCollection.TopMatch.TeamHasWinner ||
                            drawMatchTeamResultCollection.BottomMatch.TeamHasWinner)
                        {
                            drawMatchTeamResultCollection.WinnersMatch = GetWinnerTeam(drawMatchTeamResultCollection);
                        }
                        else
                        {
                            drawMatchTeamResultCollection.WinnersMatch = emptyTeamTieResults;
                        }

                        tieTeamMatch.TopMatch = teamCup.Count >= 6 ? teamCup[5].TeamTieResults : emptyTeamTieResults;
                        tieTeamMatch.BottomMatch = teamCup.Count >= 7 ? teamCup[6].TeamTieResults : emptyTeamTieResults;

                        tieTeamMatch.WinnersMatch = new TeamTieResults();
                        if (tieTeamMatch.TopMatch.TeamHasWinner ||
                            tieTeamMatch.BottomMatch.TeamHasWinner)
                        {
                            tieTeamMatch.WinnersMatch = GetWinnerTeam(tieTeamMatch);
                        }
                        else
                        {
                            tieTeamMatch.WinnersMatch = emptyTeamTieResults;
                        }

                        teamMatches.Add(drawMatchTeamResultCollection);
                        teamMatches.Add(tieTeamMatch);
                    }
                    break;
                default:
                    break;
            }


            return teamMatches;
        }
        /// <summary>
        /// Builds the pair that advances from an entry. The Team side takes the winner of the top
        /// tie and the Opponent side the winner of the bottom tie, each with its country code and
        /// image. An undecided tie sets only that side's country name to TBD, leaving its code
        /// unset here. For example, if the top tie's opponent won and the bottom tie is undecided,
        /// Team is the top opponent and OpponentTeamCountryName is TBD.
        /// </summary>
        private TeamTieResults GetWinnerTeam(DrawMatchTeamResult drawMatchTeamResult)
        {
            var winnerTeamTieResults = new TeamTieResults();
            if (drawMatchTeamResult.TopMatch.IsTieTeamWins)
            {
                winnerTeamTieResults.TeamCountryCode = drawMatchTeamResult.TopMatch.TeamCountryCode;
                winnerTeamTieResults.TeamCountryHemisphereImageCmsUrl = drawMatchTeamResult.TopMatch.TeamCountryHemisphereImageCmsUrl;
            }
            else if (drawMatchTeamResult.TopMatch.IsTieOpponentTeamWins)
            {
                winnerTeamTieResults.TeamCountryCode = drawMatchTeamResult.TopMatch.OpponentTeamCountryCode;
                winnerTeamTieResults.TeamCountryHemisphereImageCmsUrl = drawMatchTeamResult.TopMatch.OpponentTeamCountryHemisphereImageCmsUrl;
            }
            else
            {
                winnerTeamTieResults.TeamCountryName = "TBD";
            }

            if (drawMatchTeamResult.BottomMatch.IsTieTeamWins)
            {
                winnerTeamTieResults.OpponentTeamCountryCode = drawMatchTeamResult.BottomMatch.TeamCountryCode;
                winnerTeamTieResults.OpponentTeamCountryHemisphereImageCmsUrl = drawMatchTeamResult.BottomMatch.TeamCountryHemisphereImageCmsUrl;
            }
            else if (drawMatchTeamResult.BottomMatch.IsTieOpponentTeamWins)
            {
                winnerTeamTieResults.OpponentTeamCountryCode = drawMatchTeamResult.BottomMatch.OpponentTeamCountryCode;
                winnerTeamTieResults.OpponentTeamCountryHemisphereImageCmsUrl = drawMatchTeamResult.BottomMatch.OpponentTeamCountryHemisphereImageCmsUrl;
            }
            else
            {
                winnerTeamTieResults.OpponentTeamCountryName = "TBD";
            }

            return winnerTeamTieResults;
        }

        /// <summary>
        /// Maps a tie number to the label used as a round's long name; any other number gives an
        /// empty string.
        /// </summary>
        private string GetRoundFullName(int currentRound)
        {
            string roundFullName = string.Empty;
            switch (currentRound)
            {
                case 1:
                    roundFullName = "Final";
                    break;
                case 2:
                    roundFullName = "Semi-Finals";
                    break;
                case 4:
                    roundFullName = "Quarter-Finals";
                    break;
                default:
                    break;
            }

            return roundFullName;
        }
    }
}
