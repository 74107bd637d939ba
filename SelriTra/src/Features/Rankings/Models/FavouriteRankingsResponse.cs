/*
 * Maps the favourite-rankings JSON payload. The Content object carries a sponsor URI under
 * RankingsContentModel, and the Data object carries one player's ranking detail under Rankings.
 * JsonPropertyName attributes map those JSON keys to the C# property names.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Rankings.Models
{
    public class FavouriteRankingsResponse
    {
        [JsonPropertyName("Content")]
        public FavouriteRankingsContent FavouriteRankingsContent { get; set; }

        [JsonPropertyName("Data")]
        public FavouriteRankingsData FavouriteRankingsData { get; set; }

    }

    public class FavouriteRankingsContent
    {
        [JsonPropertyName("RankingsContentModel")]
        public RankingsSponsorDetail RankingsSponsorDetail { get; set; }
    }

    public class RankingsSponsorDetail
    {
        public string RankingsSponsorUri { get; set; }
    }

    public class FavouriteRankingsData
    {
        [JsonPropertyName("Rankings")]
        public PlayerRankingsDetail PlayerRankingsDetail { get; set; }
    }
}
