/*
 * Shapes a completed-match scores response: a Content part with logo URLs, and a Data part with
 * event details, matches, country key/value pairs and match dates. EventId is read through
 * IntToStringConverter. MatchDates is read through QUATEZODateConverter, so it arrives sorted and
 * titled.
 */
using SelriTra.Convertors;
using SelriTra.Features.Scores.Converters;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Scores.Models.CompletedMatchScores
{
    public class CompletedMatchScores
    {
      public Content Content { get; set; }

      public Data Data { get; set; }
    }

    public class ScoresDetails
    {
        public string ScoresLogoUrl { get; set; }

        public string ScoresLogoLightUrl { get; set; }

        public string ScoresLogoWhiteUrl { get; set; }
    }

    public class Content
    {
        public ScoresDetails ScoresDetails { get; set; }
    }

    public class Data
    {
        [JsonConverter(typeof(IntToStringConverter))]
        public string EventId { get; set; }

        public string EventType { get; set; }

        public string EventDisplayName { get; set; }

        public string EventSponsorTitle { get; set; }

        public string EventCity { get; set; }

        public List<JointLiveMatch> Matches { get; set; }

        public List<CountryInfo> MatchCountries { get; set; }

        /// <summary>
        /// The converter's Write throws NotSupportedException, so serializing a Data whose
        /// MatchDates is not null fails.
        /// </summary>
        [JsonConverter(typeof(QUATEZODateConverter))]
        public List<QUATEZODate> MatchDates { get; set; }
    }

    public class CountryInfo
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
