/*
 * Wraps group standings data together with an untyped content field in one response envelope.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamCupGroupStandings
    {
        public object Content { get; set; }

        public TeamCupGroupStandingsData Data { get; set; }
    }
}
