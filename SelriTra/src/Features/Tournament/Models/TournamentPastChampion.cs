/*
 * Wraps the past champions response, where Data holds PastChampion entries read from the JSON
 * "Years" array.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentPastChampionResponse
    {
        public TournamentPastChampion Data { get; set; }
    }

    public class TournamentPastChampion
    {
        [JsonPropertyName("Years")]
        public List<PastChampion> PastChampionList { get; set; }
    }
}
