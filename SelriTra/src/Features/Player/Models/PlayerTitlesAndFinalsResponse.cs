/*
 * Maps a titles and finals response whose Data carries player identity fields and a singles,
 * doubles and team block, each split into titles and finals. Every such part has a total and a
 * per-year list of counts and events.
 */
using SelriTra.Models;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class TitlesAndFinalsResponse
    {
        public TitlesAndFinalsData Data { get; set; }
    }
    public class TitlesAndFinalsData
    {
        public string Type { get; set; }
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        /// <summary>
        /// HeroRank is a plain int here, unlike the nullable short in the other profile models, so
        /// a missing rank reads as 0.
        /// </summary>
        public int HeroRank { get; set; }
        public bool DblSpecialist { get; set; }
        public TitlesAndFinals Singles { get; set; }
        public TitlesAndFinals Doubles { get; set; }
        public TitlesAndFinals Team { get; set; }
    }

    public class TitlesAndFinals
    {
        /// <summary>
        /// The JSON keys Titles and Finalist are read into PlyerTitles and PlyerFinals, and both
        /// share the same shape.
        /// </summary>
        [JsonPropertyName("Titles")]
        public PlayerTitlesAndFinals PlyerTitles { get; set; }
        [JsonPropertyName("Finalist")]
        public PlayerTitlesAndFinals PlyerFinals { get; set; }

    }

    public class PlayerTitlesAndFinals
    {
        public int Total { get; set; }
        [JsonPropertyName("Years")]
        public List<TitlesAndFinalsYear> Years { get; set; }
    }
    public class TitlesAndFinalsYear
    {
        [JsonConverter(typeof(SelriTra.Convertors.IntToStringConverter))]
        public string EventYear { get; set; }
        [JsonConverter(typeof(SelriTra.Convertors.IntToStringConverter))]
        public string Count { get; set; }
        [JsonPropertyName("Events")]
        public List<PlayerEvents> PlyerEvents { get; set; }
    }
}
