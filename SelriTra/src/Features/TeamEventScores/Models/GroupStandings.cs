/*
 * Holds one group's standings: its city, name and team rows, plus a display label made by putting
 * "Group " before the name.
 */
using System.Collections.Generic;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class GroupStandings
    {
        public string GroupCity { get; set; }
        public string GroupName { get; set; }
        public List<GroupStandingsTeams> GroupStandingsTeams { get; set; }

        public string GroupNameStr { get => "Group " + GroupName; }
        public bool ShowGroupName { get; set; } = false;

        public bool IsJaltaNix { get; set; }
    }
}
