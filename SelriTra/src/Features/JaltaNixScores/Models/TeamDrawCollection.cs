/*
 * Pairs a short name with the list of draw slots grouped under it.
 */
using System.Collections.Generic;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class TeamDrawCollection
    {
        public List<DrawMatchTeamResult> Matches { get; set; }
        public string ShortName { get; set; }
        
    }
}
