/*
 * Wraps the match stats response, whose Data member holds one JointLiveMatch.
 */
using System.Text.Json.Serialization;

using SelriTra.Features.Scores.Models;

namespace SelriTra.Features.MatchDetails.Models
{
    public class TournamentMatchStats
    {
        public JointLiveMatch Data { get; set; }
    }
}
