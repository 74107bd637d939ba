/*
 * Holds one event counted toward a ranking, with names, dates, the highest round reached, points
 * and ages, as read from JSON. EventId and PartnerAgeAtRankDate are read through
 * NullableIntConverter, and the other numbers and dates use the serializer's own handling.
 */
using System;
using System.Text.Json.Serialization;
using SelriTra.Convertors;

namespace SelriTra.Models
{
    public class TournamentEvent
    {
        [JsonConverter(typeof(NullableIntConverter))]
        public int? EventId { get; set; }
        
        public string EventDisplayName { get; set; }
        
        public string EventName { get; set; }
        
        public string TournamentDisplayDate { get; set; }

        public DateTime? EventDate { get; set; }
        
        public DateTime? MainDrawStartDate { get; set; }
        
        /// <summary>
        /// Filled from a nested object shaped like HiRound.
        /// </summary>
        public HiRound HiRoundData { get; set; }
        
        public int? Points { get; set; }
        
        public DateTime? PointsDropDate { get; set; }
        
        /// <summary>
        /// A plain int: it stays 0 when the property is missing, and a JSON null here makes the
        /// serializer throw JsonException.
        /// </summary>
        public int PlayerAgeAtRankDate { get; set; }
        
        [JsonConverter(typeof(NullableIntConverter))]
        public int? PartnerAgeAtRankDate { get; set; }

        public string ScRelativeUrlTournamentProfile { get; set; }
    }
}
