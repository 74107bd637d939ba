/*
 * Maps the points and prize money response, with Data splitting rounds into Singles and Doubles
 * lists. Each round carries its name, ranking points, raw prize amount, currency symbol and a
 * preformatted prize string, bound by explicit JSON names.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentPointAndPrizeMoneyResponse
    {
        public TournamentPointAndPrizeMoney Data { get; set; }
    }

    public class TournamentPointAndPrizeMoney
    {
        public List<RoundPointPrize> Singles { get; set; }
        
        public List<RoundPointPrize> Doubles { get; set; }
    }

    public class RoundPointPrize
    {
        [JsonPropertyName("RoundName")]
        public string RoundName { get; set; }
        
        [JsonPropertyName("Points")]
        public int Points { get; set; }
        
        [JsonPropertyName("Prize")]
        public int Prize { get; set; }
        
        [JsonPropertyName("CurrSymbol")]
        public string CurrSymbol { get; set; }
        
        [JsonPropertyName("PrizeFormatted")]
        public string PrizeFormatted { get; set; }
    }
}
