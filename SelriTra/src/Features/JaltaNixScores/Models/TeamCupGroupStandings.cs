/*
 * Wraps group standings data together with untyped content.
 */
namespace SelriTra.Features.JaltaNixScores.Models
{
    public class TeamCupGroupStandings
    {
        public object Content { get; set; }
        public TeamCupGroupStandingsData Data { get; set; }
    }
}
