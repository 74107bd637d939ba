/*
 * Carries the tournament fields of a push payload; the JSON "EventType" value is read as a
 * TournamentType enum name.
 */
using SelriTra.Models.Enums;
using System.Text.Json.Serialization;

namespace SelriTra.Models
{
    public class TournamentPushData
    {
        public short MatchYear { get; set; }

        public string TournamentId { get; set; }

        [JsonConverter(typeof(JsonStringEnumConverter))]
        [JsonPropertyName("EventType")]
        public TournamentType TournamentType { get; set; }

        public string DrawEventType { get; set; }
    }
}
