/*
 * Maps a titles response whose Data splits career title counts two ways, by match level and by
 * environment. Its Content is the same WinLossContent the win/loss response uses for its sponsor.
 */
using SelriTra.Models;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileTitlesWinLossesResponse
    {
        [JsonPropertyName("Content")]
        public WinLossContent Content { get; set; }
        [JsonPropertyName("Data")]
        public PlayerProfileTitlesWinLosses Data { get; set; }

    }

    public class PlayerProfileTitlesWinLosses
    {
        [JsonPropertyName("WinLossRecordTitlesMatch")]
        public WinLossRecordTitlesMatch WinLossRecordTitlesMatch { get; set; }
        [JsonPropertyName("WinLossRecordTitlesEnvironment")]
        public WinLossRecordTitlesEnvironment WinLossRecordTitlesEnvironment { get; set; }
    }

    public class WinLossRecordTitlesEnvironment
    {
        /// <summary>
        /// Counts are nullable, so a count absent from the JSON stays null and can be told apart
        /// from zero titles.
        /// </summary>
        public int? CareerHardTitles { get; set; }
        public int? CareerClayTitles { get; set; }
        public int? CareerGrassTitles { get; set; }
        public int? CareerCarpetTitles { get; set; }
        public int? CareerIndoorTitles { get; set; }
        public int? CareerOutdoorTitles { get; set; }
    }
    public class WinLossRecordTitlesMatch
    {
        public int? CareerTitles { get; set; }
        public int? CareerGrandSlamTitles { get; set; }
        public int? Career1000Titles { get; set; }
    }
}
