/*
 * Bundles several group standings under one shared city value.
 */
using System.Collections.Generic;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class GroupStandingsGroup
    {
        public string GroupCity { get; set; }

        public List<GroupStandings> GroupStandings { get; set; }
    }
}
