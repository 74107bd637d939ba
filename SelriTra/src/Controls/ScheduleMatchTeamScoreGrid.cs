using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// The set scores of a completed scheduled match: one row per side, one column per set, read
    /// from the match's MatchScores.
    /// </summary>
    public class ScheduleMatchTeamScoreGrid : Grid
    {
        public ScheduleMatchTeamScoreGrid()
        {
            ColumnSpacing = 8;
            for (int set = 1; set <= 5; set++)
            {
                for (int side = 0; side < 2; side++)
                {
                    var score = new Label { HorizontalTextAlignment = TextAlignment.Center };
                    score.SetBinding(Label.TextProperty, $"MatchScores.ScoreSet{set}{(side == 0 ? "A" : "B")}");
                    Children.Add(score, set - 1, side);
                }
            }
        }
    }
}
