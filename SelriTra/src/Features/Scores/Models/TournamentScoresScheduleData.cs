/*
 * Maps a tournament schedule response. The "Data" key fills TournamentSchedules, which nests
 * schedule days, then courts, then scheduled matches. Match dates and the active day go through
 * custom converters.
 */
using SelriTra.Convertors;
using SelriTra.Features.Scores.Converters;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Scores.Models
{
    public class TournamentScoresScheduleData
    {
        /// <summary>
        /// Typed as object, so System.Text.Json keeps this as a raw JsonElement without binding it
        /// to a model.
        /// </summary>
        public object Content { get; set; }

        [JsonPropertyName("Data")]
        public TournamentScheduleInfo TournamentSchedules { get; set; }
    }

    public class TournamentScheduleInfo
    {
        /// <summary>
        /// The year and id are short here, while other models in this folder use int.
        /// </summary>
        public short EventYear { get; set; }
        public short EventId { get; set; }
        public string EventType { get; set; }
        public string EventDisplayName { get; set; }
        public string SchedulePdfUrl { get; set; }

        /// <summary>
        /// The custom converter reads the date list into QUATEZODate entries.
        /// </summary>
        [JsonConverter(typeof(QUATEZODateConverter))]
        public List<QUATEZODate> MatchDates { get; set; }
        public List<ScoresScheduleDay> ScheduleDays { get; set; }
        public List<MatchCountry> MatchCountries { get; set; }

        /// <summary>
        /// Read through NullableDateTimeConverter rather than the default DateTime handling.
        /// </summary>
        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? ActiveScheduleDay { get; set; }
    }

    public class ScoresScheduleDay
    {
        public DateTime MatchDate { get; set; }
        public short DaySequence { get; set; }
        public List<CourtData> ScheduleCourts { get; set; }
    }

    public class CourtData
    {
        public short CourtId { get; set; }
        public string CourtName { get; set; }
        public string CityName { get; set; }
        public List<ScheduleMatch> ScheduleMatches { get; set; }
    }
}
