/*
 * Defines the JSON shapes for ranking lists, team races and the rankings home screen, plus a few
 * display helpers. Most responses share an envelope: a Content object holding sponsor and
 * top-court URIs, and a Data object whose Rankings field carries the payload. That payload differs
 * by endpoint: a full list, a single player's ranking, or team ranks. PlayerRanks derives its
 * movement text and image name from the current and previous rank.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Features.Localization;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Models
{
    public class Rankings
    {
        public DateTime RankDate { get; set; }
        public List<PlayerRanking> Players { get; set; }
        [JsonPropertyName("TeamCupLeaderboardNations")]
        public List<TeamCupLeaderboardNation> LeaderboardNations { get; set; }
    }

    public class RankingsContent
    {
        [JsonPropertyName("RankingsContentModel")]
        public RankingsContentModel RankingsContentModel { get; set; }
    }

    public class RankingsContentModel
    {
        public string RankingsSponsorUri { get; set; }
        public string TopCourtUri { get; set; }
    }

    public class RankingsData
    {
        [JsonPropertyName("Rankings")]
        public Rankings Rankings { get; set; }
    }

    public class RankingsFavoirtePlayer
    {
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public List<PlayerRanks> PlayerRanks { get; set; }

        public string PlayerCountryFlagResourceId => string.IsNullOrEmpty(NatlId) ? "missing" : NatlId.ToLower();
        public string DisplayNameInitial => FirstName?.Substring(0, 1) + ". " + LastName;
    }

    public class PlayerRanks
    {
        public RankingTrack RankType { get; set; }

        public int? Rank { get; set; }
        public string Move { get; set; }
        public string Points { get; set; }
        public int? PrevRank { get; set; }

        public string RankMovement
        {
            get
            {
                // The difference is null when either rank is missing, because int? subtraction
                // lifts to null. Rising from 15 to 12 gives -3, shown as "3"; no change or a
                // missing rank gives "--".
                int? differenceRank = Rank - PrevRank;
                if (differenceRank == 0|| Rank == null || PrevRank == null){
                    return "--";
                }
                else
                {
                    return $"{Math.Abs(differenceRank.Value)}";
                }
            }
        }

        public string RankMovementIcon
        {
            get
            {
                // A positive difference (a larger rank number than before) gives MoveDown, and a
                // negative one gives MoveUp. Zero or a missing rank makes both comparisons false,
                // so EmptyImage is returned.
                int? differenceRank = Rank - PrevRank;

                if (differenceRank > 0)
                    return "MoveDown";


                if (differenceRank < 0)
                    return "MoveUp";
                else
                    return "EmptyImage";
               
            }
        }
    }

    public class RankingsFull
    {
        [JsonPropertyName("Content")]
        public RankingsContent Content { get; set; }

        [JsonPropertyName("Data")]
        public RankingsData Data { get; set; }
    }

    public class RankingsHomeResponse
    {
        [JsonPropertyName("Content")]
        public RankingsHomeContent RankingsHomeContent { get; set; }

        [JsonPropertyName("Data")]
        public object Data { get; set; }
    }

    public class RankingsHomeContent
    {
        public string RankingsSponsorUri { get; set; }
        public bool ShowJaltaNix { get; set; }

        /// <summary>
        /// Joins the base image URL and the relative sponsor URI with one slash; a null URI leaves
        /// the result ending in that slash.
        /// </summary>
        public string RankingsSponsorUrl => App.CurrentSettings.BaseImageUrl + "/" + RankingsSponsorUri;
    }

    /// <summary>
    /// Groups one range of ranks for display, holding player and team rows together with the range
    /// text and list flags.
    /// </summary>
    public class RankingsItems
    {
        public string RankRangeStr { get; set; }
        public bool IsDoublesRace { get; set; }
        public List<PlayerRanking> PlayerRankings { get; set; }
        public List<TeamRanking> TeamRankings { get; set; }
        public bool IsLastItem { get; set; }
    }

    public class RankingsMenu
    {
        public RankingTrack RankingTrack { get; set; }
        public string Name { get; set; }
    }

    public class RankingsPlayer
    {
        [JsonPropertyName("Content")]
        public RankingsContent Content { get; set; }

        [JsonPropertyName("Data")]
        public RankingsPlayerData Data { get; set; }
    }

    public class RankingsPlayerData
    {
        [JsonPropertyName("Rankings")]
        public PlayerRanking Rankings { get; set; }
    }

    public class RankingsTeam
    {
        public DateTime RankDate { get; set; }
        public List<TeamRanking> Teams { get; set; }
    }
    public class RankingsTeamData
    {
        [JsonPropertyName("Rankings")]
        public RankingsTeam Rankings { get; set; }
    }

    public class RankingsTeamRace
    {
        [JsonPropertyName("Content")]
        public RankingsContent Content { get; set; }

        [JsonPropertyName("Data")]
        public RankingsTeamData Data { get; set; }
    }
}
