/*
 * Models a knockout response envelope whose data holds a link to the draw PDF and the list of
 * ties, each numbered and carrying its results.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamCupKnockOut
    {
        public object Content { get; set; }
        public KnockOutDrawTeam Data { get; set; }
    }

    public class KnockOutDrawTeam
    {
        public string KODrawPdfUrl { get; set; }
        public List<TeamCup> KnockOutDrawTeamTieResults { get; set; }
    }
}
