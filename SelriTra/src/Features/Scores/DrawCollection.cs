using System.Collections.Generic;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Features.Scores
{
    /// <summary>
    /// Plain data holder with no logic; every property starts out null until a caller assigns it.
    /// </summary>
    public class DrawCollection
    {
        /// <summary>
        /// No initializer, so the list must be assigned before matches are added or enumerated.
        /// </summary>
        public List<DrawMatchResult> Matches { get; set; }

        public string City { get; set; }

        public string LongRoundName { get; set; }

        public string RoundMode { get; set; }

        public string ShortName { get; set; }

        public string RoundId { get; set; }
    }
}
