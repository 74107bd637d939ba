/*
 * Pairs a tie number with that tie's results and exposes the results' knockout round name.
 */
using SelriTra.Models;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamCup
    {
        public int TieNumber { get; set; }
        public TeamTieResults TeamTieResults { get; set; }
        /// <summary>
        /// TeamTieResults must be set before this is read, or it throws.
        /// </summary>
        public string KnockoutRoundName { get => TeamTieResults.KnockoutRoundName; }
    }
}
