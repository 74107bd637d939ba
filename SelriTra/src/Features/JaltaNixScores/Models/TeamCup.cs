/*
 * Pairs a tie number with the tie's result and gives the round name from that result.
 */
using SelriTra.Models;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class TeamCup
    {
        public int TieNumber { get; set; }

        public TeamTieResults TeamTieResults { get; set; }
        /// <summary>
        /// TeamTieResults must be set first, or reading this throws.
        /// </summary>
        public string KnockoutRoundName => TeamTieResults.KnockoutRoundName;
    }
}
