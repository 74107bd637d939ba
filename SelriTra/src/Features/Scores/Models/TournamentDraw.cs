/*
 * Maps a draw response into a "Content" part and a "Data" part. The Content part holds the scores
 * details: event id, year and logo URLs. The Data part holds the event, the draw's players and the
 * results grouped by round. JsonPropertyName fixes each JSON key, which matters where the C# name
 * differs.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Scores.Models
{
    public class TournamentDraw
    {
        [JsonPropertyName("Content")]
        public TournamentDrawContent Content { get; set; }

        [JsonPropertyName("Data")]
        public TournamentDrawData Data { get; set; }
    }

    public class TournamentDrawContent
    {
        /// <summary>
        /// The JSON key "TournamentScoresDetails" differs from the property name, so binding relies
        /// on this attribute.
        /// </summary>
        [JsonPropertyName("TournamentScoresDetails")]
        public TournamentDrawDetails TournamentScoreDetails { get; set; }
    }

    public class TournamentDrawData
    {
        [JsonPropertyName("Event")]
        public DrawEvent DrawEvent { get; set; }

        [JsonPropertyName("Draw")]
        public List<DrawPlayer> Draw { get; set; }

        [JsonPropertyName("Results")]
        public List<DrawResult> Results { get; set; }
    }


    public class DrawResult
    {
        public Round Round { get; set; }
        public List<DrawMatchData> Matches { get; set; }
    }

    public class TournamentDrawDetails
    {
        public int EventId { get; set; }
        public int EventYear { get; set; }
        public string TournamentScoresLogoUrl { get; set; }
        public string SponsorLogoUrl { get; set; }
    }
}
