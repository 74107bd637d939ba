/*
 * Holds one group's standings table with its city, name, team rows and display flags; GroupNameStr
 * puts a fixed English "Group" label before the name.
 */
using System.Collections.Generic;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class GroupStandings
    {
        public string GroupCity { get; set; }
        public string GroupName { get; set; }
        public List<GroupStandingsTeams> GroupStandingsTeams { get; set; }
        public string GroupNameStr => $"Group {GroupName}";
        public bool ShowGroupName { get; set; }
        public bool IsJaltaNix { get; set; }
    }
}
