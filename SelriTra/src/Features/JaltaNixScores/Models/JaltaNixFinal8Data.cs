/*
 * Holds the final-eight payload: three team lists, each read from the JSON key of the same name,
 * each with a flag that says whether it has entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class JaltaNixFinal8Data
    {
        [JsonPropertyName("CurrentGroupLeaders")]
        public List<GroupStandingsTeams> CurrentGroupLeaders { get; set; }

        [JsonPropertyName("CurrentBestSecondPlaceTeams")]
        public List<GroupStandingsTeams> CurrentBestSecondPlaceTeams { get; set; }

        [JsonPropertyName("TeamsInContention")]
        public List<GroupStandingsTeams> TeamsInContention { get; set; }

        /// <summary>
        /// A missing key leaves the list null and an empty array gives an empty list; both make the
        /// flag false.
        /// </summary>
        public bool IsCurrentGroupLeaders => CurrentGroupLeaders != null && CurrentGroupLeaders.Any();
        public bool IsCurrentBestSecondPlaceTeams => CurrentBestSecondPlaceTeams != null && CurrentBestSecondPlaceTeams.Any();
        public bool IsTeamsInContention => TeamsInContention != null && TeamsInContention.Any();
    }
}
