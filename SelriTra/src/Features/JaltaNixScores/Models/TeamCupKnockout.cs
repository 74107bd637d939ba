/*
 * Wraps knockout draw data with untyped content; the data holds a PDF link for the draw and the
 * list of draw ties.
 */
using System.Collections.Generic;

namespace SelriTra.Features.JaltaNixScores.Models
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
