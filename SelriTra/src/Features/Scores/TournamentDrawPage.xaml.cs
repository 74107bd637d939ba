/*
 * Loads one tournament draw from the scores service the first time the page appears, then shows it
 * one round at a time; the header and swipe gestures switch between rounds. GetTournamentDraws
 * fetches the draw and, for some QUATEZO draws, regroups the results by match number through
 * CorrectDrawMatches. ConvertDraw then walks the rounds in order: it repairs each round's match
 * list, pairs consecutive matches into top and bottom slots, and fills unresolved slots from the
 * winners of the previous round. These steps share state: _tournamentDraw holds the player
 * entries, _results the rounds, LastMatchDrawPosition the first-round position cursor, and TBDTeam
 * the shared marker for unresolved slots. LoadNavigationMenu must run through OnApplyTemplate
 * before any load, because the load writes to the header controls it wires up.
 */
using SelriTra.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Player;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Head2Head;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelriTra.Utils;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Pages;
using Xamarin.Forms;
using SelriTra.Models.Enums;
using SelriTra.Headers;
using SelriTra.Features.Config;
using static System.FormattableString;
using SelriTra.Features.Localization;
using Xamarin.CommunityToolkit.UI.Views;

namespace SelriTra.Features.Scores
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentDrawPage : ContentBasePage
    {
        /// <summary>
        /// Resolved from the service locator in the parameterless constructor; every draw fetch
        /// goes through it.
        /// </summary>
        private readonly IScoresService _scoringService = null;

        /// <summary>
        /// Navigation input for the draw to show. It is null until the second constructor runs, and
        /// OnBackPress resets it to null, after which OnAppearing skips loading.
        /// </summary>
        TournamentDrawNP TournamentDrawNavParams;

        /// <summary>
        /// Shared placeholder for any slot whose player cannot be resolved or whose winner is not
        /// yet known. Code detects it with == against this instance, so it has to stay unchanged:
        /// GetWinnerMatchTeam swaps in a NewTBDTeam instance before setting winner flags, and
        /// CopyScores returns early for it.
        /// </summary>
        private readonly DrawMatchTeam TBDTeam = new DrawMatchTeam
        {
            PlayerId = "0",
            PlayerDisplayName = "TBD",
            PlayerDisplayNameShort = "TBD",
            ShowPlayerFlag = false,
            IsWinner = false
        };

        /// <summary>
        /// Raw service response. ConvertTeamToDrawMatchTeam searches its Draw entries and
        /// ConvertDraw reads its DrawEvent, so it must be assigned before ConvertDraw runs.
        /// </summary>
        TournamentDraw _tournamentDraw;
        /// <summary>
        /// Rounds that are actually rendered: either the response's Results as they came or the
        /// regrouped list from CorrectDrawMatches.
        /// </summary>
        List<DrawResult> _results;
        /// <summary>
        /// PDF address from the latest load; OnPdfDownloadTapped opens it and OnBackPress clears
        /// it.
        /// </summary>
        string DrawEventPDFUrl;

        /// <summary>
        /// One entry per round, index-aligned with _results; the header, the swipe handler and
        /// SetRoundNames all index into it.
        /// </summary>
        ObservableCollection<DrawCollection> drawCollections = null;
        Label HeaderTitle;
        Button backBtn;
        TournamentDrawsHeaderControlTemplate controlTemplate;
        DrawPageHeaderControl DrawPageHeader;
        /// <summary>
        /// Draw-position cursor used only while the first round is converted. ConvertDraw resets it
        /// to 0, and each first-round team lookup moves it forward.
        /// </summary>
        int LastMatchDrawPosition = 0;

        public TournamentDrawPage()
        {
            // InitializeComponent applies the page template, which leads to OnApplyTemplate and
            // LoadNavigationMenu, so the header fields are set once this returns.
            InitializeComponent();
            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
        }

        public TournamentDrawPage(TournamentDrawNP drawEventParams) : this()
        {
            TournamentDrawNavParams = drawEventParams;
            // controlTemplate is assigned in LoadNavigationMenu, so this line depends on the
            // template having been applied during the chained constructor.
            AdMobView.AssociationType = controlTemplate.CurrentAssociationType = drawEventParams.AssociationType;
        }

        #region UI Methods

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Header wiring has to happen here, because the template's children can only be found
            // once the template is applied.
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            controlTemplate = GetTemplateChild("TournamentDrawsHeaderControlTemplateName") as TournamentDrawsHeaderControlTemplate;

            backBtn = (controlTemplate as TournamentDrawsHeaderControlTemplate).FindByName<Button>("CloseBtn");
            // The back button stays disabled until the first GetTournamentDraws call finishes; its
            // finally block enables it again.
            backBtn.IsEnabled = false;
            backBtn.Clicked += BackBtn_Clicked;
            HeaderTitle = (controlTemplate as TournamentDrawsHeaderControlTemplate).FindByName<Label>("TitleName");

            DrawPageHeader = (controlTemplate as TournamentDrawsHeaderControlTemplate).FindByName<DrawPageHeaderControl>("DrawPageHeaderName");
            DrawPageHeader.OnRoundTapped += DrawPageHeader_OnRoundTapped;

            var downloadBtn = (controlTemplate as TournamentDrawsHeaderControlTemplate).FindByName<ImageButton>("DownloadButton");
            downloadBtn.Clicked += OnPdfDownloadTapped;
        }

        async void BackBtn_Clicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }

        #endregion

        #region Life Cycle

        protected override async void OnAppearing()
        {
            if (TournamentDrawNavParams == null)
                return;

            // Loading happens only while the list has no source, so coming back from a pushed
            // player or match page does not fetch again. OnBackPress clears both the source and
            // the nav params.
            if (DrawCollectionView.ItemsSource == null)
            {
                stateLayoutManager.CurrentState = LayoutState.Loading;
                await GetTournamentDraws();
            }
        }

        #endregion

        #region Load Data

        private async Task GetTournamentDraws(RefreshView refreshView = null)
        {
            try
            {
                ActivityIndicator.ShowMessage = false;
                // Enum.Parse throws on a null or unrecognised DrawEventType string; the catch
                // below turns that into the error popup.
                var drawType = (DrawEventType)Enum.Parse(typeof(DrawEventType), TournamentDrawNavParams?.DrawEventType);
                // ts is true when EventType equals "GS" or "Grand Slam", ignoring case; it affects
                // both the association requested and the subtitle.
                var ts = string.Compare(TournamentDrawNavParams?.EventType, "GS", true) == 0 || string.Compare(TournamentDrawNavParams?.EventType, "Grand Slam", true) == 0;
                // The association sent to the service can differ from the navigation one. LORVOTIX
                // becomes QUATEZO when ts is true and stays LORVOTIX otherwise, and every other
                // association requests QUATEZO.
                var assType = TournamentDrawNavParams?.AssociationType == AssociationType.LORVOTIX ? (ts ? AssociationType.QUATEZO : AssociationType.LORVOTIX) : AssociationType.QUATEZO;

                var response = await _scoringService.GetTournamentDrawAsync(
                TournamentDrawNavParams.EventId,
                TournamentDrawNavParams.EventYear,
                drawType, assType);

                await _scoringService.GetLiveEventsAsync();

                if (response?.Data?.Draw != null)
                {
                    if (response?.Data?.Results?.Count != 0)
                    {
                        // When ts is true, the subtitle gets " - Men" for a QUATEZO navigation
                        // association and " - Women" for any other.
                        if (ts)
                        {
                            controlTemplate.SubTitle = TournamentDrawNavParams?.AssociationType == AssociationType.QUATEZO ?
                                response.Data.DrawEvent.EventDisplayName + " - Men" :
                                response.Data.DrawEvent.EventDisplayName + " - Women";
                        }
                        else
                        {
                            controlTemplate.SubTitle = response.Data.DrawEvent.EventDisplayName;
                        }
                        // QS and QD use fixed resource titles; every other draw type shows the
                        // caller's DrawEventTypeText.
                        HeaderTitle.Text = drawType == DrawEventType.QS ? AppResources.DrawsMS : drawType == DrawEventType.QD ? AppResources.DrawsQD : TournamentDrawNavParams?.DrawEventTypeText;
                        _tournamentDraw = response;

                        // Round correction applies only to QUATEZO draws that contain a round named
                        // "unknown".
                        if (TournamentDrawNavParams?.AssociationType == AssociationType.QUATEZO)
                        {
                            if (_tournamentDraw.Data.Results.Any(k => string.Compare(k.Round.ShortName, "unknown", true) == 0))
                            {
                                // QS, QD and RS draws are regrouped into qualifying rounds Q1 to
                                // Q3. Every other type is regrouped into the main rounds R128 to
                                // F.
                                bool hasQualifying = drawType == DrawEventType.QS || drawType == DrawEventType.QD || drawType == DrawEventType.RS;
                                _results = CorrectDrawMatches(_tournamentDraw.Data.Results, hasQualifying);
                            }
                            else
                            {
                                _results = _tournamentDraw.Data.Results;
                            }
                        }
                        else
                        {
                            _results = _tournamentDraw.Data.Results;
                        }

                        // currentIndex comes back as the index of the round that matches the
                        // event's current round, or 0 when none does.
                        drawCollections = ConvertDraw(out var currentIndex);

                        DrawEventPDFUrl = response.Data.DrawEvent.DrawPdfUrl;
                        // The download button shows only when the draw carries a non-empty PDF
                        // address.
                        controlTemplate.ShowDownloadButton = string.IsNullOrEmpty(DrawEventPDFUrl) ? false : true;

                        ActivityIndicator.ShowMessage = false;
                        // The list opens on the current round's pairs. The header and the
                        // round-name strip are set to the same index so that all three agree.
                        DrawCollectionView.ItemsSource = drawCollections[currentIndex].Matches;
                        DrawPageHeader.SetData(drawCollections, currentIndex);
                        SetRoundNames(currentIndex);
                        drawFrame.IsVisible = true;

                    }
                    else
                    {
                        // An empty Results list hides the draw and shows the information message
                        // in its place.
                        DrawCollectionView.IsVisible = false;
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    // A response without Draw entries gets the same empty message, since no player
                    // could be looked up.
                    DrawCollectionView.IsVisible = false;
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }


                // The screen-view path joins association, event name, id, year and draw type with
                // slashes. It is sent after both filled and empty loads, but not when an exception
                // skips to the catch.
                telemetryService.TrackEvent("screenView", "screenName",
                    Invariant($"{TournamentDrawNavParams?.AssociationType}/TournamentDraws/{response?.Data?.DrawEvent?.EventDisplayName}/{TournamentDrawNavParams?.EventId}/{TournamentDrawNavParams.EventYear}/{TournamentDrawNavParams?.DrawEventType}"));

                response = null;

            }
            catch (Exception e)
            {
                // Any failure above, including the enum parse or a null part of the response,
                // shows a generic error popup and is reported to telemetry. The list keeps
                // whatever source it had before.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(e);
            }
            finally
            {
                // These run on every outcome, so the page never stays in the loading state and the
                // back button becomes usable.
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CurrentState = LayoutState.None;
                backBtn.IsEnabled = true;
            }
        }


        /// <summary>
        /// Convert Draw to identifiable Grouping
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <returns></returns>
        private ObservableCollection<DrawCollection> ConvertDraw(out int currentIndex)
        {
            // The cursor restarts on every conversion, so a refresh reads the first round from
            // position 1 again.
            LastMatchDrawPosition = 0;
            var newDrawCollection = new ObservableCollection<DrawCollection>();
            currentIndex = 0;

            for (int i = 0; i < _results.Count; i++)
            {
                var result = _results[i];
                // Each round's list is repaired in place (duplicates dropped, gaps filled) before
                // pairing, because pairing by index expects one entry per expected match number.
                CheckMatchesAndCorrectIt(result.Round.ShortName, result.Matches);

                var newDraw = new DrawCollection();
                // IsNotLastRound is false only for the final entry of _results.
                var showNextRoundIndicator = i != _results.Count - 1 ? true : false;
                var isFirstRound = i == 0 ? true : false;
                newDraw.RoundId = result.Round.Id;
                newDraw.LongRoundName = result.Round.LongName;
                newDraw.ShortName = result.Round.ShortName;
                newDraw.Matches = new List<DrawMatchResult>();
                newDraw.City = _tournamentDraw.Data.DrawEvent.EventDisplayName?.ToUpper();

                // If several rounds share the current round's short name, the last one wins; if
                // none does, index 0 remains.
                if (string.Compare(newDraw.ShortName, _tournamentDraw.Data.DrawEvent.EventDrawCurrentRound?.ShortName, true) == 0)
                {
                    // set index
                    currentIndex = i;
                }

                // j advances twice per pass, once here and once at the bottom-match step. Each
                // DrawMatchResult therefore holds matches j and j+1 as top and bottom, and their
                // winners form its WinnersMatch. Example: a round of 8 matches yields 4 results.
                for (int j = 0; j < result.Matches.Count; j++)
                {
                    var match = result.Matches[j];
                    var drawMatch = new DrawMatchResult()
                    {
                        WinnersMatch = new DrawMatch(),
                        ShowBottomMatch = true,
                        ShowDrawPosition = isFirstRound,
                        ShowNextRoundIndicator = false,
                        ShowMatchesAndResults = true,
                        IsNotLastRound = showNextRoundIndicator,
                        IsFirstRound = isFirstRound,
                        Org = TournamentDrawNavParams?.AssociationType.ToString()
                    };

                    // Top Match
                    drawMatch.TopMatch = ConvertMatchToDrawMatch(match, isFirstRound);

                    // ShowDrawPosition equals isFirstRound, so this branch runs for every later
                    // round. Previous-round result j holds the two matches that feed this round's
                    // match j, because the previous round had twice as many matches packed two to
                    // a result. Example: top match 0 reads previous result 0, which holds previous
                    // matches 0 and 1.
                    if (!drawMatch.ShowDrawPosition)
                    {
                        DrawMatchResult previousDraw = newDrawCollection[i - 1].Matches[j];
                        DrawMatch previousTopMatch = previousDraw.TopMatch;
                        DrawMatch previousBottomMatch = previousDraw.BottomMatch;

                        // LastSetValue writes each feeder team's last played set into its Set6
                        // fields on the previous round's objects and returns those objects, so
                        // these properties share them.
                        drawMatch.PrevTopMatchTeam1 = LastSetValue(previousTopMatch);
                        drawMatch.PrevTopMatchTeam2 = LastSetValue(previousBottomMatch);

                        //Fix Missing Players
                        if (drawMatch.TopMatch.Team1 == TBDTeam)
                        {
                            // While the slot is still the shared placeholder, Team1 is filled from
                            // whichever side won the previous top match, and Team2 from the winner
                            // of the previous bottom match. A previous match with no winner leaves
                            // that side as it was. CopyTeam builds new instances, so nothing in
                            // the previous round changes.
                            if (previousTopMatch.Team1.IsWinner)
                                drawMatch.TopMatch.Team1 = CopyTeam(previousTopMatch.Team1);
                            else if (previousTopMatch.Team2.IsWinner)
                                drawMatch.TopMatch.Team1 = CopyTeam(previousTopMatch.Team2);

                            if (previousBottomMatch.Team1.IsWinner)
                                drawMatch.TopMatch.Team2 = CopyTeam(previousBottomMatch.Team1);
                            else if (previousBottomMatch.Team2.IsWinner)
                                drawMatch.TopMatch.Team2 = CopyTeam(previousBottomMatch.Team2);
                        }
                    }

                    // Winners Next Match
                    drawMatch.WinnersMatch.Team1 = GetWinnerMatchTeam(match, drawMatch.TopMatch);

                    // Bottom Match
                    j = j + 1;
                    // A round with an odd count, such as a final with a single match, leaves its
                    // last result without a bottom match.
                    if (j < result.Matches.Count)
                    {
                        var newMatch = result.Matches[j];
                        drawMatch.BottomMatch = ConvertMatchToDrawMatch(newMatch, isFirstRound);

                        if (!drawMatch.ShowDrawPosition)
                        {
                            // j has already been advanced, so this reads the previous result that
                            // feeds the bottom match. Example: bottom match 1 reads previous
                            // result 1, which holds previous matches 2 and 3.
                            DrawMatchResult previousDraw = newDrawCollection[i - 1].Matches[j];
                            DrawMatch previousTopMatch = previousDraw.TopMatch;
                            DrawMatch previousBottomMatch = previousDraw.BottomMatch;

                            drawMatch.PrevBottomMatchTeam1 = LastSetValue(previousTopMatch);
                            drawMatch.PrevBottomMatchTeam2 = LastSetValue(previousBottomMatch);

                            //Fix Missing Players
                            if (drawMatch.BottomMatch.Team1 == TBDTeam)
                            {
                                // Same repair as for the top slot, applied to the bottom match.
                                if (previousTopMatch.Team1.IsWinner)
                                    drawMatch.BottomMatch.Team1 = CopyTeam(previousTopMatch.Team1);
                                else if (previousTopMatch.Team2.IsWinner)
                                    drawMatch.BottomMatch.Team1 = CopyTeam(previousTopMatch.Team2);

                                if (previousBottomMatch.Team1.IsWinner)
                                    drawMatch.BottomMatch.Team2 = CopyTeam(previousBottomMatch.Team1);
                                else if (previousBottomMatch.Team2.IsWinner)
                                    drawMatch.BottomMatch.Team2 = CopyTeam(previousBottomMatch.Team2);
                            }
                        }

                        // Winners Next Match
                        drawMatch.WinnersMatch.Team2 = GetWinnerMatchTeam(newMatch, drawMatch.BottomMatch);
                    }
                    else
                    {
                        // Only one match
                        drawMatch.BottomMatch = new DrawMatch()
                        {
                            Team1 = new DrawMatchTeam(),
                            Team2 = new DrawMatchTeam()
                        };
                        // The empty teams keep bound properties non-null, while the flag hides the
                        // slot.
                        drawMatch.ShowBottomMatch = false;
                    }

                    newDraw.Matches.Add(drawMatch);
                }

                newDrawCollection.Add(newDraw);
            }

            return newDrawCollection;
        }


        private DrawMatch ConvertMatchToDrawMatch(DrawMatchData match, bool hasFirstRound)
        {
            // MatchType is Doubles when MatchId contains a "d" in any case and Singles otherwise;
            // the team conversion uses it to decide whether partner fields are filled.
            DrawMatch converted = new DrawMatch()
            {
                MatchId = match.MatchId,
                MatchNumber = match.MatchNumber,
                MatchType = match.MatchId.ToLowerInvariant().Contains("d") ? MatchType.Doubles : MatchType.Singles,
                ReasonCode = match.Reason,
                HasStats = match.HasStats
            };

            // In the first round, both calls look players up by draw position, not by the ids
            // passed. Team1's position is passed into the second call so that call can move the
            // cursor relative to it.
            var team1 = ConvertTeamToDrawMatchTeam(match.PlayerId, converted.MatchType, converted.ReasonCode, hasFirstRound);
            var team2 = ConvertTeamToDrawMatchTeam(match.OpponentId, converted.MatchType, converted.ReasonCode, hasFirstRound, team1.DrawPosition);

            // reorder by DrawPosition if they are both valid and player is greather el team2
            if (team1.DrawPosition != null && team2.DrawPosition != null && team1.DrawPosition > team2.DrawPosition)
            {
                //invert
                converted.Team1 = team2;
                // Example: found positions 6 and 5 are swapped so that Team1 holds 5. The cursor
                // then moves to the larger position, 6, so the next first-round match continues
                // after it.
                converted.Team2 = team1;

                // check for first round
                if (hasFirstRound && team1.DrawPosition != null)
                    LastMatchDrawPosition = team1.DrawPosition.Value;
            }
            else
            {
                converted.Team1 = team1;
                converted.Team2 = team2;

                // check for first round
                if (hasFirstRound && team2.DrawPosition != null)
                    LastMatchDrawPosition = team2.DrawPosition.Value;
            }


            //Check winner
            if (!string.IsNullOrEmpty(match.WinningPlayerId))
            {
                // Each side picks its score columns by comparing its PlayerId with match.PlayerId,
                // so a swap above still gets the right columns. Scores are copied only once a
                // winner id is present.
                CopyScores(converted.Team1, match, converted.Team1.PlayerId == match.PlayerId ? CopyScoresFrom.Player : CopyScoresFrom.Opponent);
                CopyScores(converted.Team2, match, converted.Team2.PlayerId == match.PlayerId ? CopyScoresFrom.Player : CopyScoresFrom.Opponent);
            }

            return converted;
        }

        private DrawMatchTeam ConvertTeamToDrawMatchTeam(string playerId, MatchType matchType, string reasonCode, bool hasFirstRound, int? team1DrawPosition = null)
        {
            // First-round cursor rule: the cursor normally advances by one. When a team1 position
            // is passed and lies beyond the cursor, the cursor is set to one less than that
            // position instead. Example: cursor 0 gives team1 position 1; the second call gets 1,
            // which is not beyond 1, so the cursor advances to 2.
            if (hasFirstRound)
            {
                if (team1DrawPosition != null && team1DrawPosition > LastMatchDrawPosition)
                    LastMatchDrawPosition = team1DrawPosition.Value - 1;
                else
                    LastMatchDrawPosition++;
            }


            // Later rounds look the player up by id, and the id "0" carried by placeholder matches
            // never matches. A missing entry returns the shared placeholder.
            DrawPlayer player = hasFirstRound ?
                   _tournamentDraw.Data.Draw.FirstOrDefault(k => k.DrawPosition == LastMatchDrawPosition) :
                   _tournamentDraw.Data.Draw.FirstOrDefault(k => k.PlayerId == playerId && string.Compare(playerId, "0", true) != 0);

            if (player == null)
                return TBDTeam;

            DrawMatchTeam matchTeam = null;
            // Ids beginning with "0" get a name-only team: the last name is used as both display
            // names, and there is no headshot, seed or flag.
            if (player.PlayerId.StartsWith("0"))
            {
                matchTeam = new DrawMatchTeam()
                {
                    DrawPosition = player.DrawPosition,
                    PlayerId = player.PlayerId,
                    PlayerDisplayName = player.PlayerLastName,
                    PlayerDisplayNameShort = player.PlayerLastName,
                    ShowPlayerFlag = false,
                    IsWinner = false
                };

                if (matchType == MatchType.Doubles)
                {
                    matchTeam.PartnerId = player.PartnerId;
                    matchTeam.ShowPartnerFlag = false;
                }
            }
            else
            {
                // Other players get a headshot URL built from the association's format string and
                // the id (empty in reader view), the reason code appended to the full name, and a
                // short name made from the first initial.
                matchTeam = new DrawMatchTeam()
                {
                    DrawPosition = player.DrawPosition,
                    PlayerId = player.PlayerId,
                    PlayerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, player.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, player.PlayerId),
                    PlayerDisplayName = $"{player.PlayerFirstName} {player.PlayerLastName}{reasonCode}",
                    PlayerDisplayNameShort = player.PlayerFirstName?.Substring(0, 1) + ". " + player.PlayerLastName,
                    PlayerCountryCode = player.PlayerNatlId?.ToLower(),
                    ShowPlayerFlag = true,
                    Seed = player.Seed != null ? (int)player.Seed : (int?)null,
                    EntryType = player.EntryType
                };

                // Doubles teams also get partner details, built the same way as the player's.
                if (matchType == MatchType.Doubles)
                {
                    matchTeam.PartnerId = player.PartnerId;
                    matchTeam.PartnerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, player.PartnerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, player.PartnerId);
                    matchTeam.PartnerDisplayName = $"{player.PartnerFirstName} {player.PartnerLastName}";
                    matchTeam.PartnerDisplayNameShort = player.PartnerFirstName?.Substring(0, 1) + ". " + player.PartnerLastName;
                    matchTeam.PartnerCountryCode = player.PartnerNatlId?.ToLower();
                    matchTeam.ShowPartnerFlag = true;
                }
            }

            return matchTeam;
        }

        private DrawMatchTeam NewTBDTeam()
        {
            // Returns a separate instance with the placeholder's text, so it can be flagged as the
            // winner without changing the shared TBDTeam. Because it is a new instance, later ==
            // TBDTeam checks do not match it.
            return new DrawMatchTeam
            {
                PlayerId = TBDTeam.PlayerId,
                PlayerDisplayName = TBDTeam.PlayerDisplayName,
                PlayerDisplayNameShort = TBDTeam.PlayerDisplayNameShort,
                ShowPlayerFlag = false,
                IsWinner = false
            };
        }

        private DrawMatchTeam GetWinnerMatchTeam(DrawMatchData match, DrawMatch newMatch)
        {
            // Without a winner id, the next-round slot is the shared placeholder.
            if (!string.IsNullOrEmpty(match.WinningPlayerId))
            {
                // The shared TBD placeholder is replaced by its own instance before it is changed.
                if (newMatch.Team1 == TBDTeam)
                    newMatch.Team1 = NewTBDTeam();
                if (newMatch.Team2 == TBDTeam)
                    newMatch.Team2 = NewTBDTeam();
                // A reason code that is present but contains none of "DEF", "RET", "Play" or
                // "Retirement" counts as a result without play: the winner is flagged, scores are
                // hidden, and the status label comes from SetMatchStatus. Example: "W/O" takes
                // this path and shows WalkOverLabel.
                if (newMatch.ReasonCode != null && !(newMatch.ReasonCode.Contains("DEF") || newMatch.ReasonCode.Contains("RET") || newMatch.ReasonCode.Contains("Play") || newMatch.ReasonCode.Contains("Retirement")))
                {
                    // Any winner id other than Team1's marks Team2 as the winner.
                    if (newMatch.Team1.PlayerId == match.WinningPlayerId)
                    {
                        newMatch.Team1.IsWinner = true;
                        newMatch.Team1.ShowScroes = false;
                        newMatch.Team1.ShowWalkOvers = true;
                        newMatch.Team1.MatchStatusLabel = SetMatchStatus(newMatch);

                        return newMatch.Team1;
                    }
                    else
                    {
                        newMatch.Team2.IsWinner = true;
                        newMatch.Team2.ShowScroes = false;
                        newMatch.Team2.ShowWalkOvers = true;
                        newMatch.Team2.MatchStatusLabel = SetMatchStatus(newMatch);

                        return newMatch.Team2;
                    }
                }
                else
                {
                    // Played matches, retirements and matches with no reason code: the winner is
                    // flagged and its headshot URLs are rebuilt, and both sides show scores.
                    DrawMatchTeam winnerTeam;

                    if (newMatch.Team1.PlayerId == match.WinningPlayerId)
                    {
                        newMatch.Team1.IsWinner = true;
                        newMatch.Team1.PlayerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, newMatch.Team1?.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, newMatch.Team1?.PlayerId); newMatch.Team1.PartnerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, newMatch.Team1?.PartnerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, newMatch.Team1?.PartnerId);
                        winnerTeam = newMatch.Team1;

                        // A reason code containing "RET" in any case appends " RET" to the loser's
                        // short name; CopyTeam removes "RET" from any short name it copies.
                        if (newMatch.ReasonCode != null && newMatch.ReasonCode.Contains("RET", StringComparison.CurrentCultureIgnoreCase))
                        {
                            newMatch.Team2.PlayerDisplayNameShort += " RET";
                        }
                    }
                    else
                    {
                        newMatch.Team2.IsWinner = true;
                        newMatch.Team2.PlayerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, newMatch.Team2?.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, newMatch.Team2?.PlayerId);
                        newMatch.Team2.PartnerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, newMatch.Team2?.PartnerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, newMatch.Team2?.PartnerId);
                        winnerTeam = newMatch.Team2;

                        if (newMatch.ReasonCode != null && newMatch.ReasonCode.Contains("RET", StringComparison.CurrentCultureIgnoreCase))
                        {
                            newMatch.Team1.PlayerDisplayNameShort += " RET";
                        }
                    }

                    newMatch.Team1.ShowScroes = true;
                    newMatch.Team1.ShowWalkOvers = false;
                    newMatch.Team2.ShowScroes = true;
                    newMatch.Team2.ShowWalkOvers = false;

                    return winnerTeam;
                }
            }
            else
            {
                return TBDTeam;
            }
        }

        private List<DrawResult> CorrectDrawMatches(List<DrawResult> results, bool hasQualifying)
        {
            // The service's round grouping is discarded here. All matches are pooled and regrouped
            // by MatchNumber alone, where a round of N matches uses the numbers N to 2N-1.
            List<DrawResult> correctedResults = new List<DrawResult>();

            List<DrawMatchData> matches = new List<DrawMatchData>();

            // add all matches
            foreach (var drawResult in results)
            {
                matches.AddRange(drawResult.Matches);
            }

            // order by Match Numbers
            matches = matches.OrderBy(k => k.MatchNumber).ToList();

            // The qualifying bands are checked from largest to smallest. MatchNumber keeps the
            // first band found, and the count tallies every band present. Example: matches
            // numbered 20 to 31 and 8 to 15 give two rounds starting at 16, so Q1 takes 16 to 31
            // and Q2 takes 8 to 15.
            if (hasQualifying)
            {
                // get how much q-rounds
                int TotalQualifyingRounds = 0;
                int MatchNumber = 0;

                if (matches.Any(k => k.MatchNumber >= 64 && k.MatchNumber <= 127))
                {
                    TotalQualifyingRounds = TotalQualifyingRounds + 1;
                    MatchNumber = 64;
                }
                if (matches.Any(k => k.MatchNumber >= 32 && k.MatchNumber <= 63))
                {
                    TotalQualifyingRounds = TotalQualifyingRounds + 1;
                    MatchNumber = MatchNumber > 0 ? MatchNumber : 32;
                }
                if (matches.Any(k => k.MatchNumber >= 16 && k.MatchNumber <= 31))
                {
                    TotalQualifyingRounds = TotalQualifyingRounds + 1;
                    MatchNumber = MatchNumber > 0 ? MatchNumber : 16;
                }
                if (matches.Any(k => k.MatchNumber >= 8 && k.MatchNumber <= 15))
                {
                    TotalQualifyingRounds = TotalQualifyingRounds + 1;
                    MatchNumber = MatchNumber > 0 ? MatchNumber : 8;
                }
                if (matches.Any(k => k.MatchNumber >= 4 && k.MatchNumber <= 7))
                {
                    TotalQualifyingRounds = TotalQualifyingRounds + 1;
                    MatchNumber = MatchNumber > 0 ? MatchNumber : 4;
                }

                // Each pass halves MatchNumber, so consecutive qualifying rounds take consecutive,
                // smaller bands.
                for (int i = 1; i <= TotalQualifyingRounds; i++)
                {
                    // GET ROUND DATA
                    var roundData = GetQRoundData(i);
                    GetCorrectDrawMatches(correctedResults, matches, MatchNumber, roundData);

                    // dimish MatchNumber
                    MatchNumber = MatchNumber / 2;
                }
            }
            else
            {
                // The seven main rounds map to the bands 64 to 127 down to 1. Rounds with no
                // matches in their band are left out.
                for (int i = 1; i <= 7; i++)
                {
                    // GET ROUND DATA
                    var roundData = GetRoundData(i);
                    GetCorrectDrawMatches(correctedResults, matches, GetMatchNumber(roundData.ShortName), roundData);
                }
            }

            return correctedResults;
        }

        private void GetCorrectDrawMatches(List<DrawResult> drawResults, List<DrawMatchData> matches, int drawPosition, Round round)
        {
            // The range bounds come from the first and last values the set yields. For
            // drawPosition 0 the set is empty and both bounds are 0.
            HashSet<int> availableMatches = GetMatchIdList(drawPosition);

            var result = matches
                .Where(k => k.MatchNumber >= availableMatches.FirstOrDefault() && k.MatchNumber <= availableMatches.LastOrDefault())
                .ToList();

            // Only non-empty rounds are added, so the result can hold fewer rounds than there were
            // passes.
            if (result != null && result.Any())
            {
                DrawResult drawResult = new DrawResult();
                drawResult.Round = round;
                drawResult.Matches = result;

                drawResults.Add(drawResult);
            }
        }

        /// <summary>
        /// Get Round Q Data
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Round GetQRoundData(int index)
        {
            // Only indexes 1 to 3 are named; any other index returns a Round with no names or id
            // set.
            Round roundData = new Round();
            switch (index)
            {
                case 1:
                    roundData.LongName = "1st Round Qualifying";
                    roundData.ShortName = "Q1";
                    roundData.Id = "-30";
                    break;
                case 2:
                    roundData.LongName = "2nd Round Qualifying";
                    roundData.ShortName = "Q2";
                    roundData.Id = "-29";
                    break;
                case 3:
                    roundData.LongName = "3rd Round Qualifying";
                    roundData.ShortName = "Q3";
                    roundData.Id = "-28";
                    break;
            }

            return roundData;
        }

        /// <summary>
        /// Get Round Data
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Round GetRoundData(int index)
        {
            // Index 7 and any index outside 1 to 6 yield the final.
            Round roundData = new Round();
            switch (index)
            {
                case 1:
                    roundData.LongName = "Round of 128";
                    roundData.ShortName = "R128";
                    roundData.Id = "1";
                    break;
                case 2:
                    roundData.LongName = "Round of 64";
                    roundData.ShortName = "R64";
                    roundData.Id = "2";
                    break;
                case 3:
                    roundData.LongName = "Round of 32";
                    roundData.ShortName = "R32";
                    roundData.Id = "3";
                    break;
                case 4:
                    roundData.LongName = "Round of 16";
                    roundData.ShortName = "R16";
                    roundData.Id = "4";
                    break;
                case 5:
                    roundData.LongName = "Quarterfinals";
                    roundData.ShortName = "QF";
                    roundData.Id = "5";
                    break;
                case 6:
                    roundData.LongName = "Semifinals";
                    roundData.ShortName = "SF";
                    roundData.Id = "6";
                    break;
                default:
                    roundData.LongName = "Finals";
                    roundData.ShortName = "F";
                    roundData.Id = "7";
                    break;
            }

            return roundData;
        }

        /// <summary>
        /// GET MATCH NUMBER
        /// </summary>
        /// <param name="roundIdStr"></param>
        /// <returns></returns>
        private int GetMatchNumber(string roundIdStr)
        {
            // Returns a round's match count, which is also the lowest match number in that round's
            // band. Unknown names return 0, which callers treat as "do not check".
            int matchNumber = 0;

            switch (roundIdStr)
            {
                case "R128":
                    matchNumber = 64;
                    break;
                case "R64":
                    matchNumber = 32;
                    break;
                case "R32":
                    matchNumber = 16;
                    break;
                case "R16":
                    matchNumber = 8;
                    break;
                case "QF":
                    matchNumber = 4;
                    break;
                case "SF":
                    matchNumber = 2;
                    break;
                case "F":
                    matchNumber = 1;
                    break;
                default:
                    matchNumber = 0;
                    break;
            }

            return matchNumber;
        }

        /// <summary>
        /// Check Matches and corrrects its
        /// </summary>
        /// <param name="roundIdStr"></param>
        /// <param name="matches"></param>
        private void CheckMatchesAndCorrectIt(string roundIdStr, List<DrawMatchData> matches)
        {
            try
            {
                // Only rounds with a main-round short name are checked; all others, such as
                // "unknown" or qualifying names, stay as they are.
                int matchNumber = GetMatchNumber(roundIdStr);
                if (matchNumber == 0)
                    return;

                // Every match after the first with the same MatchNumber is removed; the rest keep
                // their order.
                var indexesToRemove = matches.GroupBy(x => x.MatchNumber).SelectMany(g => g.Skip(1));
                if (indexesToRemove.Any())
                {
                    foreach (var item in indexesToRemove)
                    {
                        matches.Remove(item);
                    }
                }

                // A round with exactly the expected count is accepted without checking its
                // numbers.
                if (matches.Count == matchNumber)
                    return;

                // Check for draw position
                var idsList = GetMatchIdList(matchNumber);

                // Check for missing matches
                var missingMatchNumbers = idsList.Except(matches.Select(k => k.MatchNumber)).ToList();
                // Each missing number gets a placeholder match with both ids "0", inserted at that
                // number's position in the expected range, so later rounds show TBD there.
                // Example: R16 expects 8 to 15; a missing 11 is inserted at index 3 with a MatchId
                // made of the draw type followed by "011".
                if (missingMatchNumbers.Count() > 0)
                {
                    var recreatedIdList = idsList.ToList();
                    foreach (var missingMatchNumber in missingMatchNumbers)
                    {
                        int index = recreatedIdList.FindIndex(k => k == missingMatchNumber);
                        if (index >= 0)
                        {
                            var matchData = new DrawMatchData();
                            matchData.MatchId = TournamentDrawNavParams.DrawEventType + missingMatchNumber.ToString().PadLeft(3, '0');
                            matchData.PlayerId = "0";
                            matchData.OpponentId = "0";
                            matches.Insert(index, matchData);
                        }
                    }
                }
                else
                {
                    // When nothing is missing but the count still differs, matches outside the
                    // range are dropped. i steps back so the element that shifts into the removed
                    // slot is not skipped.
                    for (int i = 0; i < matches.Count; i++)
                    {
                        var match = matches[i];
                        if (!idsList.Contains(match.MatchNumber))
                        {
                            matches.Remove(match);
                            i--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the repair where it is and is only reported, so the round is
                // still drawn with its list as it stood.
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Get the match ids by total matches
        /// </summary>
        /// <param name="matchNumber"></param>
        /// <returns></returns>
        private HashSet<int> GetMatchIdList(int matchNumber)
        {
            //idsList
            var intSet = new HashSet<int>();

            // Example: 8 gives the set 8 to 15, the numbers of a round of 8 matches.
            var matchLength = matchNumber * 2;
            for (int i = matchNumber; i < matchLength; ++i)
            {
                intSet.Add(i);
            }

            return intSet;
        }

        private void SetRoundNames(int currentIndex)
        {
            bool endOfColors = false;

            // There are three layouts: a middle round, the last round (no next name, transparent
            // second slice) and the first round (shifted left, secondary colour). A single-round
            // draw takes the last-round branch, because that branch is tested before the
            // first-round one.
            if (currentIndex != 0 && currentIndex != drawCollections.Count - 1)
            {
                CurrentRoundName.Margin = new Thickness(0, 24, 0, 0);
                ColorSlice1.BackgroundColor = (Color)(Application.Current.Resources["PrimaryListColor"]);
                ColorSlice2.BackgroundColor = (Color)(Application.Current.Resources["PrimaryListColor"]);
                ColorSlice2.Margin = new Thickness(0, 0, 0, 0);
            }
            else if (currentIndex == drawCollections.Count - 1)
            {
                ColorSlice1.BackgroundColor = (Color)(Application.Current.Resources["PrimaryListColor"]);
                ColorSlice2.BackgroundColor = Color.Transparent;
                endOfColors = true;
                NextRoundName.Text = string.Empty;
            }
            else if (currentIndex == 0)
            {
                CurrentRoundName.Margin = new Thickness(-8, 24, 0, 0);
                ColorSlice1.BackgroundColor = (Color)(Application.Current.Resources["SecondaryListColor"]);
                ColorSlice2.BackgroundColor = (Color)(Application.Current.Resources["PrimaryListColor"]);
                ColorSlice2.Margin = new Thickness(0, 0, 0, 0);
            }

            CurrentRoundName.Text = drawCollections[currentIndex].LongRoundName;
            if (!endOfColors)
            {
                // Reads the following round's name, which exists whenever the last-round branch
                // was not taken.
                NextRoundName.Text = drawCollections[currentIndex + 1].LongRoundName;
            }
        }


        /// <summary>
        /// Set the match status
        /// </summary>
        /// <param name="drawMatch"></param>
        /// <returns></returns>
        private string SetMatchStatus(DrawMatch drawMatch)
        {
            string matchStatus = string.Empty;

            // Exact matches against nine codes; anything else, including null, gives an empty
            // label.
            switch (drawMatch.ReasonCode)
            {
                case "W/O":
                    matchStatus = AppResources.WalkOverLabel;
                    break;
                case "INC":
                    matchStatus = AppResources.InclimateWeatherLabel;
                    break;
                case "ABD":
                    matchStatus = AppResources.AbandonedLabel;
                    break;
                case "ABN":
                    matchStatus = AppResources.ABNLabel;
                    break;
                case "SUS":
                    matchStatus = AppResources.SuspendedMatchLabel;
                    break;
                case "INV":
                    matchStatus = AppResources.INVLabel;
                    break;
                case "NA":
                    matchStatus = AppResources.NotApplicableLabel;
                    break;
                case "UNP":
                    matchStatus = AppResources.UnplayedLabel;
                    break;
                case "WEA":
                    matchStatus = AppResources.WeatherLabel;
                    break;
                default:
                    break;
            }

            return matchStatus;
        }

        enum CopyScoresFrom
        {
            Player,
            Opponent
        }

        /// <summary>
        /// Copy DrawMatch Scores to DrawMatchTeam
        /// </summary>
        /// <param name="team"></param>
        /// <param name="result"></param>
        private void CopyScores(DrawMatchTeam team, DrawMatchData result, CopyScoresFrom fromField)
        {
            // The shared placeholder is never written to.
            if (team == TBDTeam)
                return;

            switch (fromField)
            {
                case CopyScoresFrom.Player:

                    // A tiebreak value is stored only on the side whose set score is not 7.
                    // Example: a 7-6 set with tiebreak 5 leaves the 7 side without a tie and gives
                    // the 6 side Set1Tie 5.
                    team.Set1Score = (int?)result.Set1Player;

                    if (result.Set1Tie != null && (int?)result.Set1Player != 7)
                        team.Set1Tie = (int?)result.Set1Tie;

                    team.Set2Score = (int?)result.Set2Player;

                    if (result.Set2Tie != null && (int?)result.Set2Player != 7)
                        team.Set2Tie = (int?)result.Set2Tie;

                    team.Set3Score = (int?)result.Set3Player;

                    if (result.Set3Tie != null && (int?)result.Set3Player != 7)
                        team.Set3Tie = (int?)result.Set3Tie;

                    team.Set4Score = (int?)result.Set4Player;

                    if (result.Set4Tie != null && (int?)result.Set4Player != 7)
                        team.Set4Tie = (int?)result.Set4Tie;

                    team.Set5Score = (int?)result.Set5Player;

                    if (result.Set5Tie != null && (int?)result.Set5Player != 7)
                        team.Set5Tie = (int?)result.Set5Tie;

                    break;

                case CopyScoresFrom.Opponent:

                    // Same rule as for the player side, reading the opponent columns.
                    team.Set1Score = (int?)result.Set1Opponent;

                    if (result.Set1Tie != null && (int?)result.Set1Opponent != 7)
                        team.Set1Tie = (int?)result.Set1Tie;

                    team.Set2Score = (int?)result.Set2Opponent;

                    if (result.Set2Tie != null && (int?)result.Set2Opponent != 7)
                        team.Set2Tie = (int?)result.Set2Tie;

                    team.Set3Score = (int?)result.Set3Opponent;

                    if (result.Set3Tie != null && (int?)result.Set3Opponent != 7)
                        team.Set3Tie = (int?)result.Set3Tie;

                    team.Set4Score = (int?)result.Set4Opponent;

                    if (result.Set4Tie != null && (int?)result.Set4Opponent != 7)
                        team.Set4Tie = (int?)result.Set4Tie;

                    team.Set5Score = (int?)result.Set5Opponent;

                    if (result.Set5Tie != null && (int?)result.Set5Opponent != 7)
                        team.Set5Tie = (int?)result.Set5Tie;

                    break;
            }

        }

        /// <summary>
        /// Copy Draw Match Team
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        private DrawMatchTeam CopyTeam(DrawMatchTeam team)
        {
            // Builds a fresh team for the next round without scores, winner or walkover flags, so
            // the copied player starts that round clean. Headshot URLs are rebuilt from the ids,
            // and "RET" is removed from the short name.
            return new DrawMatchTeam()
            {
                DrawPosition = team.DrawPosition,
                Seed = team.Seed,
                EntryType = team.EntryType,
                PlayerId = team.PlayerId,
                PlayerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, team.PlayerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, team.PlayerId),
                PartnerHeadshotUrl = AppConfig.IsReaderView ? "" : TournamentDrawNavParams.AssociationType.Equals(AssociationType.QUATEZO) ? string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, team?.PartnerId) : string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, team?.PartnerId),
                PlayerDisplayName = team.PlayerDisplayName,
                PlayerDisplayNameShort = team.PlayerDisplayNameShort.Replace("RET", ""),
                PlayerCountryCode = team.PlayerCountryCode,
                ShowPlayerFlag = team.ShowPlayerFlag,
                PartnerId = team.PartnerId,
                PartnerDisplayName = team.PartnerDisplayName,
                PartnerDisplayNameShort = team.PartnerDisplayNameShort,
                PartnerCountryCode = team.PartnerCountryCode,
                ShowPartnerFlag = team.ShowPartnerFlag
            };
        }

        /// <summary>
        /// LastSetValue
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        private DrawMatch LastSetValue(DrawMatch drawMatch)
        {
            // For each team, the highest-numbered set that has a score is copied into Set6Score
            // and Set6Tie. The DrawMatch passed in is changed in place and returned. Example:
            // scores 6, 3, 7 with sets 4 and 5 empty set Set6Score to 7; with no scored set, the
            // Set6 fields keep what they held.
            DrawMatchTeam team1 = drawMatch.Team1;

            if (team1.Set5Score.HasValue)
            {
                drawMatch.Team1.Set6Score = team1.Set5Score;
                drawMatch.Team1.Set6Tie = team1.Set5Tie;
            }
            else
            if (team1.Set4Score.HasValue)
            {
                drawMatch.Team1.Set6Score = team1.Set4Score;
                drawMatch.Team1.Set6Tie = team1.Set4Tie;
            }
            else
            if (team1.Set3Score.HasValue)
            {
                drawMatch.Team1.Set6Score = team1.Set3Score;
                drawMatch.Team1.Set6Tie = team1.Set3Tie;
            }
            else
            if (team1.Set2Score.HasValue)
            {
                drawMatch.Team1.Set6Score = team1.Set2Score;
                drawMatch.Team1.Set6Tie = team1.Set2Tie;
            }
            else
            if (team1.Set1Score.HasValue)
            {
                drawMatch.Team1.Set6Score = team1.Set1Score;
                drawMatch.Team1.Set6Tie = team1.Set1Tie;
            }

            DrawMatchTeam team2 = drawMatch.Team2;

            if (team2.Set5Score.HasValue)
            {
                drawMatch.Team2.Set6Score = team2.Set5Score;
                drawMatch.Team2.Set6Tie = team2.Set5Tie;
            }
            else
            if (team2.Set4Score.HasValue)
            {
                drawMatch.Team2.Set6Score = team2.Set4Score;
                drawMatch.Team2.Set6Tie = team2.Set4Tie;
            }
            else
            if (team2.Set3Score.HasValue)
            {
                drawMatch.Team2.Set6Score = team2.Set3Score;
                drawMatch.Team2.Set6Tie = team2.Set3Tie;
            }
            else
            if (team2.Set2Score.HasValue)
            {
                drawMatch.Team2.Set6Score = team2.Set2Score;
                drawMatch.Team2.Set6Tie = team2.Set2Tie;
            }
            else
            if (team2.Set1Score.HasValue)
            {
                drawMatch.Team2.Set6Score = team2.Set1Score;
                drawMatch.Team2.Set6Tie = team2.Set1Tie;
            }

            return drawMatch;
        }

        #endregion

        #region Media

        private async void OnPdfDownloadTapped(object sender, EventArgs e)
        {
            // Opens the address stored by the latest load; the button is visible only when that
            // address was non-empty.
            await LaunchExternalSite(DrawEventPDFUrl);
            telemetryService.TrackEvent("appExit", "web", $"{TournamentDrawNavParams?.AssociationType}/{DrawEventPDFUrl}");
        }

        #endregion

        #region Navigation

        private async void OnPlayerTapped(object sender, PlayerEventArgs e)
        {
            // Ids containing "competitor" in any case do not open a profile.
            if (e.PlayerId.ToLower().Contains("competitor"))
                return;

            await NavigateToAsync(new PlayerProfilePage(e.PlayerId, TournamentDrawNavParams.AssociationType));
        }

        private async void OnMatchTapped(object sender, MatchEventArgs e)
        {
            // Details open only when Team1 shows no dash lines and neither name contains "Bye".
            // The event year comes from app settings, and the ids come from the tapped match.
            if (!e.DrawMatch.Team1.ShowDashLines && !e.DrawMatch.Team1.PlayerDisplayName.Contains("Bye") && !e.DrawMatch.Team2.PlayerDisplayName.Contains("Bye"))
            {
                MatchDetailNavParams matchDetailNavParams = new MatchDetailNavParams
                {
                    EventYear = App.CurrentSettings.CurrentEventYear.ToString(),
                    EventId = _tournamentDraw.Data.DrawEvent.EventId,
                    MatchId = e.DrawMatch.MatchId,
                    PlayerId = e.DrawMatch.Team1.PlayerId,
                    PartnerId = e.DrawMatch.Team1.PartnerId,
                    OpponentId = e.DrawMatch.Team2.PlayerId,
                    OpponentPartnerId = e.DrawMatch.Team2.PartnerId,
                    HasMatchCompleted = e.DrawMatch.Team1.IsWinner || e.DrawMatch.Team2.IsWinner,
                    AssociationType = TournamentDrawNavParams.AssociationType,
                    EventCity = _tournamentDraw.Data.DrawEvent?.EventCity,
                    EventType = _tournamentDraw.Data.DrawEvent?.EventType
                };

                await NavigateToAsync(new MatchDetailsPage(matchDetailNavParams));
            }
        }

        private async void OnH2HTapped(object sender, MatchEventArgs e)
        {

            Head2HeadNavParams head2HeadNavParams = new Head2HeadNavParams
            {
                PlayerId = e.DrawMatch.Team1.PlayerId,
                PartnerId = e.DrawMatch.Team1.PartnerId,
                OpponentId = e.DrawMatch.Team2.PlayerId,
                OpponentPartnerId = e.DrawMatch.Team2.PartnerId,
                AssociationType = TournamentDrawNavParams.AssociationType
            };

            await NavigateToAsync(new Head2HeadPage(head2HeadNavParams));
        }

        public override Task OnBackPress()
        {
            // With the nav params cleared, OnAppearing returns early; clearing ItemsSource and the
            // collections drops the round lists before the base navigation runs.
            TournamentDrawNavParams = null;
            _tournamentDraw = null;
            _results = null;
            DrawEventPDFUrl = null;
            DrawCollectionView.ItemsSource = null;
            drawCollections = null;

            return base.OnBackPress();
        }

        #endregion

        #region Actions

        private async void OnRefreshing(object sender, EventArgs e)
        {
            // A load that is already running is not started again.
            if (ActivityIndicator.IsBusy)
                return;

            CloseErrorPopup();

            RefreshView refreshView = sender as RefreshView;

            // The spinner is cleared after the load whatever its outcome, since GetTournamentDraws
            // handles its own errors.
            refreshView.IsRefreshing = true;
            await GetTournamentDraws(refreshView);
            refreshView.IsRefreshing = false;
        }

        #endregion

        #region Header

        private void DrawPageHeader_OnRoundTapped(object sender, int e)
        {
            // e is an index into drawCollections. The list, the header selection and the
            // round-name strip switch together so they stay in step.
            DrawCollectionView.ItemsSource = drawCollections[e].Matches;
            DrawPageHeader.SetSelectedItem(e);
            SetRoundNames(e);
        }

        private void HeaderTemplate_L1IconTapped(object sender, EventArgs e)
        {
            OnBackPress();
        }

        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // A right swipe moves to the previous round and a left swipe to the next, stopping at
            // the first and last rounds.
            var index = DrawPageHeader.SelectedItemIndex;

            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    if (DrawPageHeader.SelectedItemIndex != 0)
                    {
                        index -= 1;
                        DrawPageHeader_OnRoundTapped(sender, index);
                    }
                    break;
                case SwipeDirection.Left:
                    if (DrawPageHeader.SelectedItemIndex != drawCollections.Count() - 1)
                    {
                        index += 1;
                        DrawPageHeader_OnRoundTapped(sender, index);
                    }
                    break;
            }

        }

        #endregion
    }
}
