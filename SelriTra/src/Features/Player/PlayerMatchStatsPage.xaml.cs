/*
 * Shows one match's statistics for both teams, split by set, with an "all sets" tab first. When
 * the page appears, it fetches the stats through the resolved match-details service. It fills the
 * header, then decides from the number of sets that have stats which set tabs and grid columns to
 * show. Selecting a tab writes SetIndex, which restyles the labels and moves the indicator box.
 * SetTeamMatchStats then reads Sets[SetIndex] from both teams, so the tab order must match the
 * order of the Sets lists.
 */
using SelriTra.Pages;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using SelriTra.Features.Localization;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.Scores.Models;
using SelriTra.Controls;
using SelriTra.Features.MatchDetails.Services;
using SelriTra.Utils;
using SelriTra.Models.Enums;
using SelriTra.Headers;

namespace SelriTra.Features.Player
{
    public partial class PlayerMatchStatsPage : ContentBasePage
    {
        private readonly IMatchDetailsService _matchDetailsService;

        /// <summary>
        /// Assigned only in LoadNavigationMenu, which runs from OnApplyTemplate; the second
        /// constructor reads it, so the template must already be applied by then.
        /// </summary>
        BasicNavigationControlTemplate controlTemplate;
        private MatchDetailNavParams _navParams;
        private TournamentMatchStats _matchStats;
        /// <summary>
        /// Backing field for SetIndex; write through the property so the tab styling stays in step.
        /// </summary>
        private int _SetIndex;

        public PlayerMatchStatsPage()
        {
            InitializeComponent();
            _matchDetailsService = ServiceLocator.Instance.Resolve<IMatchDetailsService>();
        }

        public PlayerMatchStatsPage(MatchDetailNavParams navParams) : this()
        {
            // With null parameters the fields stay unset, and the later load reads _navParams
            // inside its try block.
            if (navParams == null)
                return;

            _navParams = navParams;            
            controlTemplate.CurrentAssociationType = _navParams.AssociationType;
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            // Looks the template and its children up by name, so these names must match the
            // template's XAML.
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate;
            var backbtn = controlTemplate.FindByName<Button>("CloseBtn");
            backbtn.Clicked += Backbtn_Clicked; ;
            var titlevalue = controlTemplate.FindByName<Label>("TitleName");
            titlevalue.Text = AppResources.MatchStats;
        }

        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }

         protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Shows the busy indicator for the whole fetch and clears it afterwards;
            // LoadMatchStats catches its own exceptions, so the reset is still reached.
            this.ActivityIndicator.IsBusy = true;
            await LoadMatchStats();
            this.ActivityIndicator.IsBusy = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Removes the top popup, such as an error snack bar pushed by LoadMatchStats, so it
            // does not stay over the next page; the pop is not awaited.
            if(PopupNavigation.Instance.PopupStack.Any())
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Loads the match stats.
        /// </summary>
        private async Task LoadMatchStats()
        {
            try
            {
                _matchStats = await _matchDetailsService
                    .GetMatchStatsAsync(_navParams.EventYear, _navParams.EventId, _navParams.MatchId);

                // Only team 1's set list is checked before the set tabs are built.
                if (_matchStats?.Data?.PlayerTeam1?.Sets != null)
                {
                    //Background Colorse
                    AllSetGrid.BackgroundColor = _navParams.AssociationType == AssociationType.LORVOTIX ? Color.FromHex("#7915FF") : Color.FromHex("#051224");

                    // Selecting index 0 through the property styles the "all sets" tab as selected
                    // before the data is bound.
                    SetIndex = 0;
                    Sponsorgrid.IsVisible = true;
                    HeaderTemplate.IsVisible = true;
                    HeaderTemplate.SetTeam1MatchStats(_matchStats);
                    _matchStats.Data.EventType = _matchStats?.Data?.EventType;
                    // Visibility must be set before the first binding so that the columns match
                    // the number of sets.
                    GetSetsItem();
                    SetTeamMatchStats();
                    ActivityIndicator.ShowMessage = false;
                }
                else
                {
                    ActivityIndicator.Message = AppResources.TournamentProgressVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the fetch or binding shows a generic error snack bar and records
                // the exception; the page keeps whatever it showed before.
                await PopupNavigation.Instance.PushAsync(new SnackBar(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false), true);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Gets the sets item.
        /// </summary>
        private void GetSetsItem()
        {
            // Counts entries with stats, minus one for the aggregate entry at index 0 that the
            // "all sets" tab shows. For example, four entries with stats give 3, so all three set
            // tabs appear. Two entries give 1: only "all sets" and set one appear, split
            // 0.55/0.45. A value outside 0 to 3 matches no case and leaves the XAML defaults.
            switch (_matchStats.Data.PlayerTeam1.Sets.Count(k => k?.Stats != null) - 1)
            {
                // Three sets use the full layout, so the column widths are left as declared.
                case 3:
                    AllSetLbl.IsVisible = true;
                    SetOneLbl.IsVisible = true;
                    SetTwoLbl.IsVisible = true;
                    SetThreeLbl.IsVisible = true;
                    AllSetGrid.IsVisible = true;

                    break;
                case 2:
                    AllSetLbl.IsVisible = true;
                    SetOneLbl.IsVisible = true;
                    SetTwoLbl.IsVisible = true;
                    SetThreeLbl.IsVisible = false;
                    SetThreeBox.IsVisible = false;

                    // Hands the width of the hidden third-set column to the remaining tabs,
                    // 0.4/0.3/0.3.
                    ColumnTwo.Width = new GridLength(0.4, GridUnitType.Star);
                    ColumnFour.Width = new GridLength(0.3, GridUnitType.Star);
                    ColumnSix.Width = new GridLength(0.3, GridUnitType.Star);
                    ColumnEight.Width = new GridLength(0);

                    AllSetGrid.IsVisible = true;
                    break;
                case 1:
                    AllSetLbl.IsVisible = true;
                    SetOneLbl.IsVisible = true;
                    SetTwoLbl.IsVisible = false;
                    SetThreeLbl.IsVisible = false;
                    SetThreeBox.IsVisible = false;
                    SetTwoBox.IsVisible = false;

                    ColumnTwo.Width = new GridLength(0.55, GridUnitType.Star);
                    ColumnFour.Width = new GridLength(0.45, GridUnitType.Star);
                    ColumnSix.Width = new GridLength(0);
                    ColumnEight.Width = new GridLength(0);

                    AllSetGrid.IsVisible = true;
                    break;
                case 0:
                    // Only the aggregate entry has stats, so the tab strip is hidden and only the
                    // totals show.
                    AllSetGrid.IsVisible = false;
                    break;
            }
        }
        public int SetIndex
        {
            get => _SetIndex;
            set
            {
                _SetIndex = value;
                SetIndexValue(value);
            }
        }

        private void SetIndexValue(int value)
        {
            // Each box sits one position after its label: index 0 (all sets) shows SetOneBox, and
            // index 3 shows SetFourBox. Values outside 0 to 3 change nothing.
            switch (value)
            {
                case 0:
                    AllSetLbl.Style = (Style)Resources["SelectedLableStyle"];
                    // Unselected tabs always get the dimmed LORVOTIX style, whatever the
                    // association type.
                    SetOneLbl.Style = SetThreeLbl.Style = SetTwoLbl.Style = (Style)Resources["DisableLableLORVOTIXStyle"];
                    SetOneBox.IsVisible = true;
                    SetTwoBox.IsVisible = SetThreeBox.IsVisible = SetFourBox.IsVisible = false;
                    break;
                case 1:
                    SetOneLbl.Style = (Style)Resources["SelectedLableStyle"];
                    AllSetLbl.Style = SetThreeLbl.Style = SetTwoLbl.Style = (Style)Resources["DisableLableLORVOTIXStyle"];
                    SetTwoBox.IsVisible = true;
                    SetOneBox.IsVisible = SetThreeBox.IsVisible = SetFourBox.IsVisible = false;
                    break;
                case 2:
                    SetTwoLbl.Style = (Style)Resources["SelectedLableStyle"];
                    AllSetLbl.Style = SetOneLbl.Style = SetThreeLbl.Style = (Style)Resources["DisableLableLORVOTIXStyle"];
                    SetThreeBox.IsVisible = true;
                    SetOneBox.IsVisible = SetTwoBox.IsVisible = SetFourBox.IsVisible = false;
                    break;
                case 3:
                    SetThreeLbl.Style = (Style)Resources["SelectedLableStyle"];
                    AllSetLbl.Style = SetOneLbl.Style = SetTwoLbl.Style = (Style)Resources["DisableLableLORVOTIXStyle"];
                    SetFourBox.IsVisible = true;
                    SetOneBox.IsVisible = SetTwoBox.IsVisible = SetThreeBox.IsVisible = false;
                    break;
            }
        }

        private void OnSetTapped(object sender, EventArgs e)
        {
            // The label's TabIndex doubles as the set index, so each tab's TabIndex in XAML must
            // equal its position in the Sets lists.
            SetIndex = (sender as Label).TabIndex;
            SetTeamMatchStats();
        }

        /// <summary>
        /// Sets the team match stats.
        /// </summary>
        private void SetTeamMatchStats()
        {
            // Both teams are read at the same index, so the two Sets lists are expected to line up
            // entry for entry.
            MatchDetails.Models.Stats team1Stats = _matchStats.Data.PlayerTeam1.Sets[SetIndex].Stats;
            MatchDetails.Models.Stats team2Stats = _matchStats.Data.PlayerTeam2.Sets[SetIndex].Stats;
            // If either team lacks stats for this set, the stats view is hidden and the
            // information message is shown instead, so no half-filled comparison is displayed.
            if (team1Stats != null && team2Stats != null)
            {
                MatchStatTemplate.SetTeam1MatchStats(team1Stats);
                MatchStatTemplate.SetTeam2MatchStats(team2Stats);
                MatchStatScrollView.IsVisible = true;
                ActivityIndicator.ShowMessage = false;
            }
            else
            {
                ActivityIndicator.Message = AppResources.TournamentProgressVisibiltyAlert;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
                MatchStatScrollView.IsVisible = false;
            }
        }
    }
}
