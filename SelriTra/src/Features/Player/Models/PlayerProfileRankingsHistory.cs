/*
 * Maps a rankings history response whose Data holds the player's identity fields, the first and
 * last rank years, and a list of dated entries. Each RankingHistory entry records, as of its
 * RankDate, a rank, a tie flag and points for three rank kinds, plus the player's age at that
 * date.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileRankingsHistoryResponse
    {
        [JsonPropertyName("Data")]
        public PlayerProfileRankingsHistory Data { get; set; }
    }

    public class PlayerProfileRankingsHistory
    {
        [JsonPropertyName("PlayerId")]
        public string PlayerId { get; set; }
        [JsonPropertyName("LastName")]
        public string LastName { get; set; }
        [JsonPropertyName("FirstName")]
        public string FirstName { get; set; }
        [JsonPropertyName("NatlId")]
        public string NatlId { get; set; }
        [JsonPropertyName("HeroRank")]
        public short? HeroRank { get; set; }
        [JsonPropertyName("DblSpecialist")]
        public bool DblSpecialist { get; set; }
        [JsonPropertyName("FirstRankYear")]
        public short? FirstRankYear { get; set; }
        [JsonPropertyName("LastRankYear")]
        public short? LastRankYear { get; set; }

        /// <summary>
        /// The attribute reads the JSON key History into RankingsHistory; without it the list would
        /// be matched by its property name and stay null.
        /// </summary>
        [JsonPropertyName("History")]
        public List<RankingHistory> RankingsHistory { get; set; }
    }

    public class RankingHistory
    {
        public DateTime RankDate { get; set; }
        /// <summary>
        /// Every value in an entry is nullable, so a rank kind left out of the JSON stays null
        /// rather than becoming 0.
        /// </summary>
        public short? SglRollRank { get; set; }
        public bool? SglRollTie { get; set; }
        public short? SglRollPoints { get; set; }
        public short? SglRaceRank { get; set; }
        public bool? SglRaceTie { get; set; }
        public short? SglRacePoints { get; set; }
        public short? DblRollRank { get; set; }
        public bool? DblRollTie { get; set; }
        public short? DblRollPoints { get; set; }
        public int? AgeAtRankDate { get; set; }
    }
}
