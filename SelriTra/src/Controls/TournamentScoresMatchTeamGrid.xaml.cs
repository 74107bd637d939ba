/*
 * Defines a Xamarin.Forms grid control that shows one match's team rows. Bindable properties carry
 * the text color, doubles mode, completion and which team won. The headshot and flag layout is
 * fixed once in the constructor from the app's reader-view setting, and SetMatchStats can later
 * restyle an instance into a compact match-stats look. Player taps inside the grid are re-raised
 * through PlayerTapped.
 */
using SelriTra.Extensions;
using System;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class TournamentScoresMatchTeamGrid : Grid
    {
        /// <summary>
        /// None of the five properties registers a property-changed callback, so setting any of
        /// them runs no code in this class and only stores the value for bindings.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
                "TextColor", typeof(Color), typeof(TournamentScoresMatchTeamGrid),
                default(Color));

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set
            {
                SetValue(TextColorProperty, value);
            }
        }

        public static readonly BindableProperty IsDoublesProperty = BindableProperty.Create(
                "IsDoubles", typeof(bool), typeof(TournamentScoresMatchTeamGrid),
                default(bool));

        public bool IsDoubles
        {
            get { return (bool)GetValue(IsDoublesProperty); }
            set
            {
                SetValue(IsDoublesProperty, value);
            }
        }

        public static readonly BindableProperty MatchCompleteProperty = BindableProperty.Create(
                           "MatchComplete", typeof(bool), typeof(TournamentScoresMatchTeamGrid),
                           default(bool));

        public bool MatchComplete
        {
            get { return (bool)GetValue(MatchCompleteProperty); }
            set
            {
                SetValue(MatchCompleteProperty, value);
            }
        }


        public static readonly BindableProperty IsTeam1WinnerProperty = BindableProperty.Create(
                          "IsTeam1Winner", typeof(bool), typeof(TournamentScoresMatchTeamGrid),
                          default(bool));

        public bool IsTeam1Winner
        {
            get { return (bool)GetValue(IsTeam1WinnerProperty); }
            set
            {
                SetValue(IsTeam1WinnerProperty, value);
            }
        }

        public static readonly BindableProperty IsTeam2WinnerProperty = BindableProperty.Create(
                          "IsTeam2Winner", typeof(bool), typeof(TournamentScoresMatchTeamGrid),
                          default(bool));

        public bool IsTeam2Winner
        {
            get { return (bool)GetValue(IsTeam2WinnerProperty); }
            set
            {
                SetValue(IsTeam2WinnerProperty, value);
            }
        }

        /// <summary>
        /// Static; set by SetMatchStats. Each grid tracks its own match-stats mode separately.
        /// </summary>
        public static bool IsMatchStats = false;
        private bool isMatchStats;
        /// <summary>
        /// Resets Team1PartnerLabelName, Team2PlayerLabelName and Team2PartnerLabelName to the
        /// PrimaryTextColor resource, leaving Team1PlayerLabelName unchanged. It does nothing when
        /// the bindable is not this grid type or when that grid has had SetMatchStats called, so
        /// the white match-stats text is kept.
        /// </summary>
        private static void IsCompletedWinner(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is TournamentScoresMatchTeamGrid grid && grid.isMatchStats))
            {
                TournamentScoresMatchTeamGrid teamGrid = bindable as TournamentScoresMatchTeamGrid;
                if (teamGrid != null)
                {
                    // The resource key must exist in Application.Current.Resources and hold a
                    // Color, otherwise the lookup or the cast throws.
                    teamGrid.Team1PartnerLabelName.TextColor = teamGrid.Team2PlayerLabelName.TextColor = teamGrid.Team2PartnerLabelName.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"];
                }
            }
        }

        public TournamentScoresMatchTeamGrid()
        {
            InitializeGrid();
            // The setting is read only here, so grids already created keep their layout if it
            // changes later. Reader view collapses the headshot columns and doubles headshots to
            // zero width and removes the flag margins. Otherwise the columns get 24 units, the
            // doubles headshots 22 and the flags an 8-unit left gap.
            if (Features.Config.AppConfig.IsReaderView)
            {
                Player1Countryimg.Margin = Player1DoublesCountryimg.Margin = Player2Countryimg.Margin = Player2DoublesCountryimg.Margin = new Thickness(0);
                opponetHeadshotCol.Width = playerheadshotCol.Width = 0;
                Player1DoublesHeadshot.WidthRequest = Player2DoublesHeadshot.WidthRequest = 0;
            }
            else
            {
                Player1Countryimg.Margin = Player1DoublesCountryimg.Margin = Player2Countryimg.Margin = Player2DoublesCountryimg.Margin = new Thickness(8, 0, 0, 0);
                opponetHeadshotCol.Width = playerheadshotCol.Width = 24;
                Player1DoublesHeadshot.WidthRequest = Player2DoublesHeadshot.WidthRequest = 22;
            }
        }

        public event EventHandler PlayerTapped;
        /// <summary>
        /// Passes the original sender through, so subscribers receive the tapped element rather
        /// than this grid. With no subscribers nothing happens.
        /// </summary>
        void OnPlayer_Tapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }

        public void SetMatchStats()
        {
            // Removes the triggers on that element so they can no longer change it after this
            // restyle.
            TournamentScoresMatchTeamGridName.Triggers.Clear();
            // The static flag is shared by every instance and nothing in this class sets it back
            // to false. The instance flag is the one IsCompletedWinner checks.
            IsMatchStats = true;
            isMatchStats = true;
            // Hiding these images and zeroing their widths below takes the flags and headshots out
            // of the layout.
            Player2Countryimg.IsVisible = Player1Headshot.IsVisible = Player1Countryimg.IsVisible = Player2DoublesCountryimg.IsVisible = Player1DoublesHeadshot.IsVisible = Player2DoublesHeadshot.IsVisible = Player1DoublesCountryimg.IsVisible = Player2Headshot.IsVisible = false;
            // Both rows get the same translucent tint, with player 2 slightly stronger (alpha 0.15
            // against 0.10) so the rows stay distinguishable.
            player1Grid.BackgroundColor = plyer1.BackgroundColor = Color.FromRgba(135, 0, 255, .10);
            player2Grid.BackgroundColor = plyer2.BackgroundColor = Color.FromRgba(135, 0, 255, .15);
            Team1PartnerLabelName.TextColor = Team2PartnerLabelName.TextColor = seedPlayer2.TextColor = seedPlayer1.TextColor = Team2PlayerLabelName.TextColor = Team1PlayerLabelName.TextColor = Color.White;
            player1Grid.Padding = player2Grid.Padding = new Thickness(4);
            // The 24-unit negative left margin matches the headshot column width set in the
            // non-reader constructor branch, pulling the rows left over that space.
            player1Grid.Margin = player2Grid.Margin = new Thickness(-24, 0, 0, 0);
            Player1Headshot.WidthRequest = Player1DoublesHeadshot.WidthRequest = Player1Countryimg.WidthRequest = Player1DoublesCountryimg.WidthRequest = 0;
            Player2Headshot.WidthRequest = Player2DoublesHeadshot.WidthRequest = Player2Countryimg.WidthRequest = Player2DoublesCountryimg.WidthRequest = 0;
        }
    }
}
