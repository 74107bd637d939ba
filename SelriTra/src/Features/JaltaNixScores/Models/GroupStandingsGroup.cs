/*
 * Gathers several groups' standings tables under one city value.
 */
using System.Collections.Generic;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class GroupStandingsGroup
    {
        public string GroupCity { get; set; }
        public List<GroupStandings> GroupStandings { get; set; }
    }
}
