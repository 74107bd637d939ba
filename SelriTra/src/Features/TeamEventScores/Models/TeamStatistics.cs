/*
 * Holds a team's won and lost counts and its win percentage, and gives a "won - lost" label such
 * as "3 - 1".
 */
namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamStatistics
    {
        public short Won { get; set; }
        public short Lost { get; set; }
        public decimal winPercentage;
        public decimal WinPercentage { get => winPercentage; 
            set 
            {
                winPercentage = value;
                // Rounds non-zero values to two decimals with banker's rounding, e.g. 66.665
                // becomes 66.66 and 66.675 becomes 66.68.
                if (winPercentage != 0)
                {
                    winPercentage = decimal.Round(winPercentage, 2);
                }
            } 
        }
        public string WinLossStr => $"{Won} - {Lost}";
    }
}
