/*
 * Registers the grid's bindable properties once per type and declares fields for the views built
 * in code. Three of the properties share one change callback, IsCompletedWinner, so whichever flag
 * changes, the same handler runs.
 */
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class TournamentScoresMatchTeamGrid : Grid
    {
        // The views that InitializeComponent (in the .Layout file) builds in code.
        TournamentScoresMatchTeamGrid TournamentScoresMatchTeamGridName;
        ColumnDefinition playerheadshotCol, opponetHeadshotCol;
        Grid player1Grid, player2Grid, plyer1, plyer2;
        PlayerHeadshotControl Player1Headshot, Player1DoublesHeadshot, Player2Headshot, Player2DoublesHeadshot;
        FFImageLoading.Forms.CachedImage Player1Countryimg, Player1DoublesCountryimg, Player2Countryimg, Player2DoublesCountryimg;
        Label Team1PlayerLabelName, Team1PartnerLabelName, Team2PlayerLabelName, Team2PartnerLabelName, seedPlayer1, seedPlayer2;

        /// <summary>
        /// A static constructor runs before first use of the type, so the properties are registered
        /// before any instance binds to them.
        /// </summary>
        static TournamentScoresMatchTeamGrid()
        {
            TextColorProperty =
                BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TournamentScoresMatchTeamGrid), Color.White);

            IsDoublesProperty =
                BindableProperty.Create(nameof(IsDoubles), typeof(bool), typeof(TournamentScoresMatchTeamGrid), false);

            // All three flags default to true and share IsCompletedWinner. Binding false to
            // IsTeam2Winner runs it, but binding true does not, because Xamarin.Forms raises
            // propertyChanged only when the value changes.
            MatchCompleteProperty =
                BindableProperty.Create(nameof(MatchComplete), typeof(bool), typeof(TournamentScoresMatchTeamGrid), true, BindingMode.OneWay, propertyChanged: IsCompletedWinner);

            IsTeam1WinnerProperty =
                BindableProperty.Create(nameof(IsTeam1Winner), typeof(bool), typeof(TournamentScoresMatchTeamGrid), true, BindingMode.OneWay, propertyChanged: IsCompletedWinner);

            IsTeam2WinnerProperty =
                BindableProperty.Create(nameof(IsTeam2Winner), typeof(bool), typeof(TournamentScoresMatchTeamGrid), true, BindingMode.OneWay, propertyChanged: IsCompletedWinner);
        }
    }
}
