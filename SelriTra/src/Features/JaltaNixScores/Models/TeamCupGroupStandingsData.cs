/*
 * Holds group standings for one event: its type, year and id, and the list of group tables.
 */
using System.Collections.Generic;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class TeamCupGroupStandingsData
    {
        public string Type { get; set; }
        public int EventYear { get; set; }
        public int EventId { get; set; }
        public List<GroupStandings> Groups { get; set; }
    }
}
