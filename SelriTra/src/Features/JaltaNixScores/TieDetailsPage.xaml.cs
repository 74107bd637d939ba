/*
 * Shows one team-cup tie: its individual matches in a list and the team result in a summary grid.
 * The navigation parameters passed to the constructor supply the event, year and both team country
 * codes. When the page template is applied, the close button and title are wired up. Each time the
 * page appears it hides the content, shows a custom "Result" loading state, runs LoadData and then
 * clears that state; pull-to-refresh runs LoadData again. Tapping a match, its head-to-head button
 * or a player uses the tapped match to open the matching detail page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.Player;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.StateLayout.Template;
using SelriTra.Headers;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores
{
    public partial class TieDetailsPage
    {
        /// <summary>
        /// Resolved in the parameterless constructor and used by LoadData to fetch the tie.
        /// </summary>
        protected IScoresService _scoringService;
        public bool ShowRefresh = true;
        public bool ShowPdfDownloadOption = false;

        /// <summary>
        /// Read by LoadData and the match tap handler for event id, year and team codes, so it must
        /// be set before the page appears; the close button clears it.
        /// </summary>
        TieDetailsNP TieDetailsNP;
        /// <summary>
        /// Assigned in LoadNavigationMenu, which runs when the template is applied.
        /// </summary>
        NavActionButtonCotrolTemplate _controlTemplate;

        public TieDetailsPage()
        {
            InitializeComponent();

            Title = AppResources.TieDetailsText;
            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
        }

        /// <summary>
        /// Chains to this() so InitializeComponent and service resolution run first; null
        /// parameters leave TieDetailsNP unset.
        /// </summary>
        public TieDetailsPage(TieDetailsNP tieDetailsParams) : this()
        {
            if (tieDetailsParams != null)
            {
                TieDetailsNP = tieDetailsParams;
                //QUATEZO CUP does not have the tourn sponsor logo, so should'nt show it
                if (string.Compare(tieDetailsParams.EventType, "UC", true) == 0)
                {
                    _controlTemplate.HideSponsor = true;
                }
            }
        }


        protected override void OnApplyTemplate()
        {
            // The base call comes first because template children only exist once the template is
            // applied.
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            _controlTemplate = GetTemplateChild("NavActionButtonCotrolTemplateName") as NavActionButtonCotrolTemplate;
            // Subscribes once per template application; the handler clears the parameters and goes
            // back.
            _controlTemplate.FindByName<Button>("CloseBtn").Clicked += BackBtn_Clicked;
            _controlTemplate.FindByName<Label>("TitleName").Text = AppResources.TieDetailsText;
            _controlTemplate.CurrentAssociationType = AssociationType.QUATEZO;
        }
        private async void BackBtn_Clicked(object sender, EventArgs e)
        {
            TieDetailsNP = null;
            await OnBackPress();
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Content stays hidden during loading and only becomes visible again in LoadData when
            // matches are returned.
            sponsorImg.IsVisible = collectionview.IsVisible = tieSummaryGrid.IsVisible = false;
            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Custom;
            stateLayoutManager.CustomState = "Result";

            // LoadData catches its own exceptions, so the state is reset after both success and
            // failure.
            await LoadData();
            stateLayoutManager.CustomState = string.Empty;
            stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            telemetryService.TrackEvent("screenView", "screenName", "Scores/TieDetails");
        }

        async Task LoadData()
        {
            try
            {
                ActivityIndicator.IsBusy = true;

                //First Call & Fetch Tie Details and match Details from teamcup tiedetails API call
                var teamCupTieDetailsResult = await _scoringService.GetTeamCupTiedetails(TieDetailsNP.EventYear, TieDetailsNP.EventId,
                    TieDetailsNP.TeamCountryCode, TieDetailsNP.OpponentTeamCountryCode, TieDetailsNP.IsRoundRobin);


                // A null result, null Data, null list or empty list all fall through to the
                // informational message.
                if (teamCupTieDetailsResult?.Data?.Matches != null && teamCupTieDetailsResult.Data.Matches.Any())
                {
                    // Each match is tagged in place before binding, so the bound items carry the
                    // tag.
                    teamCupTieDetailsResult.Data.Matches.ForEach(item => item.Org = "QUATEZO");

                    collectionview.ItemsSource = teamCupTieDetailsResult.Data.Matches;
                    tieSummaryGrid.BindingContext = teamCupTieDetailsResult.Data.TeamTieResults;
                    sponsorImg.IsVisible = collectionview.IsVisible = tieSummaryGrid.IsVisible = true;

                }
                else
                {
                    // Content stays hidden here; the busy indicator shows this message instead.
                    ActivityIndicator.Message = AppResources.TournamentProfileSeedsVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (System.Exception exec)
            {
                // The popup appears only when nothing was bound earlier, so a failed refresh keeps
                // the existing list and only records the exception.
                if (collectionview.ItemsSource == null)
                {
                    await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                }
                telemetryService.TrackException(exec);
            }
            finally
            {
                // Runs on every path, so the busy state clears after success, the empty case and
                // errors.
                ActivityIndicator.IsBusy = false;
                
            }
        }

        private async void MatchScoreFrame_TournamentNameSelectedTapped(object sender, EventArgs e)
        {
            // This handler receives the Match itself as sender, unlike the head-to-head handler,
            // which reads the button's BindingContext.
            if (sender is Match matchScores)
            {
                var matchDetailsParams = new MatchDetailNavParams()
                {
                    EventId = TieDetailsNP.EventId.ToString(),
                    EventYear = TieDetailsNP.EventYear.ToString(),
                    MatchId = matchScores.MatchId,
                    PlayerId = matchScores.PlayerTeam1?.PlayerId,
                    PartnerId = matchScores.PlayerTeam1?.PartnerId,
                    OpponentId = matchScores.PlayerTeam2?.PlayerId,
                    OpponentPartnerId = matchScores.PlayerTeam2?.PartnerId,
                    HasMatchCompleted = (matchScores.Team1IsWinner || matchScores.Team2IsWinner),
                    AssociationType = AssociationType.QUATEZO
                };

                MatchDetailsPage stats = new MatchDetailsPage(matchDetailsParams);
                await NavigateToAsync(stats);
            }
        }

        async void MatchScoreFrame_OnH2HTapped(object sender, EventArgs e)
        {
            // The tapped button's BindingContext is the list row's Match.
            if (((Button)sender).BindingContext is Match matchScores)
            {
                Head2HeadNavParams head2HeadNavParams = new Head2HeadNavParams()
                {
                    PlayerId = matchScores.PlayerTeam1?.PlayerId,
                    PartnerId = matchScores.PlayerTeam1?.PartnerId,
                    OpponentId = matchScores.PlayerTeam2?.PlayerId,
                    OpponentPartnerId = matchScores.PlayerTeam2?.PartnerId,
                    AssociationType = AssociationType.QUATEZO
                };

                await NavigateToAsync(new Head2HeadPage(head2HeadNavParams));
            }
        }

        async void MatchScoreFrame_PlayerTapped(object sender, EventArgs e)
        {
            // The score card sends the tapped player. Both null and empty ids are ignored without
            // navigating.
            var playerid = ((e as TappedEventArgs).Parameter as JointPlayerInfo)?.PlayerId;
            if (playerid != null && !string.IsNullOrEmpty(playerid))
                await NavigateToAsync(new PlayerProfilePage(playerid, AssociationType.QUATEZO));
        }

        async void refreshView_Refreshing(object sender, EventArgs e)
        {
            // LoadData does not touch the refresh indicator, so it is set around the call and
            // cleared once loading ends.
            refreshView.IsRefreshing = true;
            await LoadData();
            refreshView.IsRefreshing = false;
        }
    }
}
