/*
 * Keeps a won and lost count with a win percentage that is stored rounded to two decimal places.
 */
namespace SelriTra.Features.JaltaNixScores.Models
{
    public class TeamStatistics
    {
        public short Won { get; set; }
        public short Lost { get; set; }
        /// <summary>
        /// Setting this public field directly skips the rounding in the WinPercentage setter.
        /// </summary>
        public decimal winPercentage = 0;
        public decimal WinPercentage 
        { 
            get { return winPercentage; }
            set
            {
                winPercentage = value;
                // Zero is stored as is, and any other value is rounded. For example, 66.666 is
                // stored as 66.67; decimal.Round rounds halves to even, so 0.125 becomes 0.12.
                if (winPercentage != 0)
                {
                    winPercentage = decimal.Round(winPercentage, 2);
                }
            }
        }
        public string WinLossStr => $"{Won} - {Lost}";
    }
}
