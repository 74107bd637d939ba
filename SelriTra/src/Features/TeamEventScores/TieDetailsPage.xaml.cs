/*
 * Shows the matches of one team-cup tie. When the page appears, it fetches the tie details from
 * the scores service using the stored navigation parameters, tags each match with a tour taken
 * from its match id prefix, and binds the matches to a collection view and the team results to a
 * summary grid. Tapping a match, its head-to-head button or a player opens match detail,
 * head-to-head or player profile pages, built from the tapped data and the same parameters.
 * Pull-to-refresh runs the same load again.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QUATEZO.Models.Enums;
using QUATEZO.ViewModels;
using SelriTra.Controls;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.Player;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Headers;
using SelriTra.Pages;
using SelriTra.Utils;
using SelriTra.ViewModels;
using SelriTra.Features.TeamEventScores.Models;
using Xamarin.Forms;
using Match = SelriTra.Features.Scores.Models.Match;
namespace SelriTra.Features.TeamEventScores
{
    [DataBindingContext(typeof(TieDetailsViewModel))]
    public partial class TieDetailsPage : ContentBasePage
    {
        /// <summary>
        /// Resolved in the parameterless constructor; every load fetches through this service.
        /// </summary>
        protected IScoresService _scoringService;
        public bool ShowRefresh;
        public bool ShowPdfDownloadOption;
        private TeamCupTiedetails _teamCupTiedetails = null;
        /// <summary>
        /// Supplies the year, event id, both country codes, round-robin flag and event type.
        /// LoadData and the match tap handler read it without a null check, so it must be set
        /// before the page appears.
        /// </summary>
        TieDetailsNP TieDetailsNP;

        /// <summary>
        /// Null when the binding context is not a TieDetailsViewModel; OnAppearing uses it without
        /// a check.
        /// </summary>
        private TieDetailsViewModel ViewModel => BindingContext as TieDetailsViewModel;
        /// <summary>
        /// Assigned only in LoadNavigationMenu, which runs from OnApplyTemplate.
        /// </summary>
        private NavActionButtonCotrolTemplate _controlTemplate;
        public TieDetailsPage()
        {
            InitializeComponent();
            Title = AppResources.TieDetailsText;
            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
            ShowRefresh = true;
            ShowPdfDownloadOption = false;            
        }
        /// <summary>
        /// Runs the parameterless constructor first, so the title and service are ready before the
        /// parameters are stored.
        /// </summary>
        public TieDetailsPage(TieDetailsNP tieDetailsParams)
           : this()
        {
            if (tieDetailsParams != null)
            {
                TieDetailsNP = tieDetailsParams;
                // The comparison ignores case, so "uc" and "UC" both hide the sponsor.
                if (string.Compare(tieDetailsParams.EventType, "UC", true) == 0)
                {
                    // This uses _controlTemplate, so it depends on LoadNavigationMenu having
                    // already assigned it.
                    _controlTemplate.HideSponsor = true;
                }
            }
        }
        /// <summary>
        /// Template children can be looked up only after the base call, so the navigation menu is
        /// wired here.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        
        /// <summary>
        /// Finds the named template parts. It wires the close button to the back handler, sets the
        /// title label and marks the template as QUATEZO.
        /// </summary>
        private void LoadNavigationMenu()
        {

            _controlTemplate = this.GetTemplateChild("NavActionButtonCotrolTemplateName") as NavActionButtonCotrolTemplate;
            var closeBtn = _controlTemplate.FindByName("CloseBtn") as Button;
            closeBtn.Clicked += BackBtn_Clicked;
            _controlTemplate.FindByName<Label>("TitleName").Text = AppResources.TieDetailsText;
            _controlTemplate.CurrentAssociationType = AssociationType.QUATEZO;
        }
        private async void BackBtn_Clicked(object sender, EventArgs e)
        {
            // Clears the parameters before leaving, so a later OnAppearing on this instance would
            // have no tie to load.
            TieDetailsNP = null;
            await OnBackPress();
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Keeps the sponsor, summary and list hidden until LoadData finds at least one match.
            sponsorImg.IsVisible = tieSummaryGrid.IsVisible = collectionview.IsVisible = false;
            // The custom "Result" state is active for the whole load and is reset to None after
            // it, whether the load succeeded or failed.
            ViewModel.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Custom;
            ViewModel.CustomState = "Result";
            await LoadData();
            ViewModel.CustomState = string.Empty;
            ViewModel.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            Tracker.TrackEvent("screenView", "screenName", "Scores/TieDetails");
        }
        /// <summary>
        /// Shows the busy indicator and fetches the tie. When there are matches, it tags and binds
        /// them and shows the sections; otherwise it shows an info message. The busy flag is
        /// cleared in finally on every path.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                 ActivityIndicator.IsBusy = true;
                var _teamCupTiedetails = await _scoringService.GetTeamCupTiedetails(TieDetailsNP.EventYear, TieDetailsNP.EventId, TieDetailsNP.TeamCountryCode, TieDetailsNP.OpponentTeamCountryCode,TieDetailsNP.IsRoundRobin);
                // A null response, null data, null match list or an empty list all take the
                // info-message branch.
                if (_teamCupTiedetails?.Data?.Matches != null && _teamCupTiedetails.Data.Matches.Any())
                {
                    _teamCupTiedetails.Data.Matches.ForEach(item =>
                    {
                        // The match id prefix decides the tour used later when a player is tapped:
                        // "LS" gives LORVOTIX, "MS" gives QUATEZO, "MX" gives Mixed, and anything else
                        // falls back to QUATEZO.
                        if(item.MatchId.StartsWith("LS"))
                            item.Org = "LORVOTIX";
                        else if (item.MatchId.StartsWith("MS"))
                            item.Org = "QUATEZO";
                        else if (item.MatchId.StartsWith("MX"))
                            item.Org = "Mixed";
                        else
                            item.Org = "QUATEZO";
                    });
                    // The summary grid binds to the team results, while the list shows the tagged
                    // matches.
                    collectionview.ItemsSource = _teamCupTiedetails.Data.Matches;
                    tieSummaryGrid.BindingContext = _teamCupTiedetails.Data.TeamTieResults;
                    sponsorImg.IsVisible = tieSummaryGrid.IsVisible = collectionview.IsVisible = true;
                }
                else
                {
                    ActivityIndicator.Message = AppResources.CompletedScoresAlertLabel;
                    ActivityIndicator.MessageType = MessageTypes.Info;
                    ActivityIndicator.ShowMessage = true;
                }

            }
            catch (Exception exec)
            {
                // The error popup appears only when the list has never been given data. A failed
                // refresh after a successful load keeps the old rows and only logs the exception.
                if (collectionview.ItemsSource == null)
                {
                    await OpenErrorPopup(MessageTypes.Error, AppResources.ErrorMsg, false);
                }
                Logger.TrackException(exec);
            }
            finally
            {
                 ActivityIndicator.IsBusy = false;
            }
        }
        /// <summary>
        /// Expects the sender to be the Match itself; any other sender is ignored.
        /// </summary>
        async void MatchScoreFrame_TournamentNameSelectedTapped(System.Object sender, System.EventArgs e)
        {
            var tapped = sender as Match;
            if (tapped != null)
            {
                // Event id and year become strings. HasMatchCompleted is true when either team is
                // flagged as winner; for example, Team1IsWinner false and Team2IsWinner true gives
                // true.
                var ptd = new MatchDetailNavParams()
                {
                    
                    EventId = TieDetailsNP.EventId.ToString(),
                    EventYear = TieDetailsNP.EventYear.ToString(),
                    MatchId = tapped.MatchId,
                    PlayerId = tapped.PlayerTeam1.PlayerId,
                    PartnerId = tapped.PlayerTeam1.PartnerId,
                    OpponentId = tapped.PlayerTeam2.PlayerId,
                    OpponentPartnerId = tapped.PlayerTeam2.PartnerId,
                    HasMatchCompleted = tapped.Team1IsWinner || tapped.Team2IsWinner,
                    AssociationType = AssociationType.QUATEZO,
                    EventType = TieDetailsNP.EventType

                };

                await this.NavigateToAsync(new MatchDetailsPage(ptd));

            }
        }
        /// <summary>
        /// Reads the Match from the button's binding context and compares team 1's player and
        /// partner with team 2's.
        /// </summary>
        async void MatchScoreFrame_OnH2HTapped(System.Object sender, System.EventArgs e)
        {
            var button = sender as Button;
            // A sender that is not a Button makes this line throw, because button is not
            // null-checked.
            var match = button.BindingContext as Match;
            if (match != null)
            {
                var head2Head = new Head2HeadNavParams()
                {
                    PlayerId = match?.PlayerTeam1?.PlayerId,
                    PartnerId = match?.PlayerTeam1?.PartnerId,
                    OpponentId = match?.PlayerTeam2?.PlayerId,
                    OpponentPartnerId = match?.PlayerTeam2?.PartnerId,
                    AssociationType = AssociationType.QUATEZO
                };
                await this.NavigateToAsync(new Head2HeadPage(head2Head));
            }
        }
        /// <summary>
        /// Any exception here, including a failed cast of e or a navigation failure, is caught and
        /// ignored, so the tap simply does nothing.
        /// </summary>
        async void MatchScoreFrame_PlayerTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var playerInfo = (((PlayerMatchEventArgs)e) as PlayerMatchEventArgs)?.jointPlayerInfo;
                // A missing player or an empty id opens no page.
                if (playerInfo != null && !String.IsNullOrEmpty(playerInfo.PlayerId))
                {
                    var selOrg = AssociationType.QUATEZO;
                    // A player id containing any letter is treated as an QUATEZO player in a mixed
                    // match, and an id with no letters as LORVOTIX. For example, an id made only of
                    // digits opens the LORVOTIX profile.
                    var isOrgPlayer = Regex.IsMatch(playerInfo.PlayerId, "[a-zA-Z]");
                    switch (playerInfo.Org)
                    {
                        case "QUATEZO":
                            selOrg = AssociationType.QUATEZO;
                            break;
                        case "LORVOTIX":
                            selOrg = AssociationType.LORVOTIX;
                            break;
                        case "Mixed":
                            // Only mixed matches use the id test. QUATEZO and LORVOTIX matches take the
                            // tour straight from Org, and any other Org value keeps the QUATEZO
                            // default.
                            selOrg = isOrgPlayer ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                            break;
                        default:
                            break;
                    }
                    await this.NavigateToAsync(new PlayerProfilePage(playerInfo.PlayerId, selOrg));
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Shows the refresh spinner while LoadData runs, then hides it. A failed load is handled
        /// inside LoadData, so the spinner still stops.
        /// </summary>
        private async void refreshView_Refreshing(object sender, EventArgs e)
        {
            refreshView.IsRefreshing =true;
            
            await LoadData();
            refreshView.IsRefreshing = false;
        }
    }

    
}
