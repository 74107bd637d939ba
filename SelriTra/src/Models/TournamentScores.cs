/*
 * Shapes a tournament scores response: Content holds the score details, while Data holds the event
 * id, the event type and its list of matches.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Models.CompletedMatchScores;
using System.Collections.Generic;

namespace SelriTra.Models
{
    public class TournamentScores
    {
        public Content Content { get; set; }

        public Data Data { get; set; }
    }

    public class Content
    {
        public ScoresDetails ScoresDetails { get; set; }        
    }

    public class Data
    {
        public int EventId { get; set; }

        public string EventType { get; set; }

        public List<Match> Matches { get; set; }
    }
}
