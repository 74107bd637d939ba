/*
 * Maps a JSON payload with "Content" and "Data" keys, where Data lists the group leaders, the best
 * second-placed teams and the teams still in contention, each reusing the group row type. A flag
 * for each list tells whether it holds anything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class JaltaNixFinal8ContentData
    {
        [JsonPropertyName("Content")]
        public object Content { get; set; }
        [JsonPropertyName("Data")]
        public JaltaNixFinal8Data Data { get; set; }
    }

    public class JaltaNixFinal8Data
    {
        [JsonPropertyName("CurrentGroupLeaders")]
        public List<GroupStandingsTeams> CurrentGroupLeaders { get; set; }
        [JsonPropertyName("CurrentBestSecondPlaceTeams")]
        public List<GroupStandingsTeams> CurrentBestSecondPlaceTeams { get; set; }
        [JsonPropertyName("TeamsInContention")]
        public List<GroupStandingsTeams> TeamsInContention { get; set; }

        /// <summary>
        /// A null list and an empty list both give false, so a binding can hide a section without
        /// its own null check.
        /// </summary>
        public bool IsCurrentGroupLeaders { get => CurrentGroupLeaders is not null && CurrentGroupLeaders.Any(); }
        public bool IsCurrentBestSecondPlaceTeams { get => CurrentBestSecondPlaceTeams is not null && CurrentBestSecondPlaceTeams.Any(); }
        public bool IsTeamsInContention { get => TeamsInContention is not null && TeamsInContention.Any(); }

    }
}
