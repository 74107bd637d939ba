/*
 * Envelope for the match list requests. Data carries a type string and the matches, and Content is
 * left untyped so any JSON shape there is accepted.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.ChallengerTV.Models
{
    public class ChallengerTvResponse
    {
        [JsonPropertyName("Content")]
        public object Content { get; set; }
        [JsonPropertyName("Data")]
        public ChallengerTVData Data { get; set; }
    }

    public class ChallengerTVData
    {
        [JsonPropertyName("Type")]
        public string Type { get; set; }

        [JsonPropertyName("ChallengerTVMatches")]
        public List<ChallengerTvMatch> ChallengerTvMatches { get; set; }
    }
}
