/*
 * Models a player's activity response as nested lists: per-player totals, then one Activity per
 * event year. Each Activity holds TournamentActivity entries, and each of those holds
 * ActivityMatch entries. JSON names are mapped where they differ, such as ActivityYearsList. The
 * tournament and match types add read-only display values computed from their own fields. Colors
 * and the match fields with internal setters must be filled by code, because System.Text.Json
 * skips JsonIgnore properties and, by default, non-public setters.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileActivity
    {
        public string PlayerId { get; set; }
        public string NatlId { get; set; }
        public string PartnerId { get; set; }
        public short? Won { get; set; }
        public short? Lost { get; set; }
        public short? Titles { get; set; }
        public int? Prize { get; set; }
        public string PrizeFormatted { get; set; }

        [JsonPropertyName("ActivityYearsList")]
        public List<int> ActivityYears { get; set; }

        [JsonPropertyName("Activity")]
        public List<Activity> ActivityList { get; set; }
        public string ScRelativeUrlPlayerProfile { get; set; }

        //Formatted
        public string WinLossFormatted { get { return $"{Won} / {Lost}"; } }
    }

    public class Activity
    {
        public short EventYear { get; set; }
        [JsonPropertyName("Tournaments")]
        public List<TournamentActivity> Tournaments { get; set; }
    }

    public class TournamentActivity
    {
        public string EventId { get; set; }
        public string EventName { get; set; }
        public string EventType { get; set; }
        public int EventYear { get; set; }
        public string EventDisplayName { get; set; }
        public string ScDisplayName { get; set; }
        public DateTime? EventDate { get; set; }
        public DateTime? PlayEndDate { get; set; }
        public string PartnerLastName { get; set; }
        public string PartnerFirstName { get; set; }
        public string PointsFormatted { get; set; }
        public string PrizeFormatted { get; set; }
        public short? PlayerRank { get; set; }

        [JsonPropertyName("Location")]
        public TournamentLocation Location { get; set; }

        [JsonPropertyName("Matches")]
        public List<ActivityMatch> Matches { get; set; }

        /// <summary>
        /// Excluded from JSON, so it keeps its default until code assigns a color.
        /// </summary>
        [JsonIgnore]
        public Xamarin.Forms.Color CardBackgroundColor { get; set; }

        //Formated
        public string EventTypeImage { get { return "Event" + EventType; } }
        /// <summary>
        /// Empty rather than null when Location is missing.
        /// </summary>
        public string EventCity { get { return Location?.EventCity ?? ""; } }
        /// <summary>
        /// Null parts concatenate as empty, so with no partner this is a single space. IsDoubles
        /// trims it, so a missing partner reads as singles, while either name part alone makes it
        /// doubles.
        /// </summary>
        public string PartnerName { get { return PartnerFirstName + " " + PartnerLastName; } }
        public bool IsDoubles { get { return !string.IsNullOrEmpty(this.PartnerName?.Trim()); } }
        public string Org { get; set; }

        public string EventDateString 
        { 
            get 
            {
                // Both dates are required, otherwise the result is null. The start shows as
                // abbreviated month and two-digit day, and the end adds the year; month names
                // follow the current culture.
                if (!EventDate.HasValue || !PlayEndDate.HasValue)
                    return null;
                return $"{EventDate.Value:MMM dd} - {PlayEndDate.Value:MMM dd yyyy}";
            } 
        }
    }

    public class ActivityMatch
    {
        /// <summary>
        /// Like CardBackgroundColor, this is left out of JSON and set only by code.
        /// </summary>
        [JsonIgnore]
        public Xamarin.Forms.Color SeparatorColor { get; set; }

        public int EventYear { get; set; }
        public string MatchId { get; set; }
        public string EventId { get; set; }
        [JsonPropertyName("Round")]
        public Round Round { get; set; }
        public string PartnerId { get; set; }
        public string OpponentId { get; set; }
        public short? OpponentRank { get; set; }
        public string OpponentLastName { get; set; }
        public string OpponentFirstName { get; set; }
        public string OpponentPartnerId { get; set; }
        public string OpponentPartnerFirstName { get; set; }
        public string OpponentPartnerLastName { get; set; }
        public string OpponentPartnerNatlId { get; set; }
        public short? OpponentPartnerRank { get; set; }
        public bool? HasStats { get; set; }
        public string WinLoss { get; set; }
        public short? Set1Player { get; set; }
        public short? Set1Opponent { get; set; }
        public short? Set1Tie { get; set; }
        public short? Set2Player { get; set; }
        public short? Set2Opponent { get; set; }
        public short? Set2Tie { get; set; }
        public short? Set3Player { get; set; }
        public short? Set3Opponent { get; set; }
        public short? Set3Tie { get; set; }
        public short? Set4Player { get; set; }
        public short? Set4Opponent { get; set; }
        public short? Set4Tie { get; set; }
        public short? Set5Player { get; set; }
        public short? Set5Opponent { get; set; }
        public short? Set5Tie { get; set; }

        //Formatted
        public string RoundName { get { return Round?.ShortName ?? ""; } }
        /// <summary>
        /// Gives the initial plus the last name, e.g. first "Abc" and last "Def" give "A. Def"; a
        /// null first name leaves ". Def".
        /// </summary>
        public string OpponentPlayerName { get { return this.OpponentFirstName?.Substring(0, 1) + ". " + this.OpponentLastName; } }
        public string OpponentPartnerName { get { return this.OpponentPartnerFirstName?.Substring(0, 1) + ". " + this.OpponentPartnerLastName; } }
        public string OpponentRankStr
        {
            get
            {
                // Without a partner rank only the opponent rank shows; with one, a tab and newline
                // split the two ranks over two lines, e.g. "7\t\n12".
                if (OpponentPartnerRank == null) return $"{OpponentRank}";
                return $"{OpponentRank}\t\n{OpponentPartnerRank}";
            }
        }
        public bool IsLastListItem { get; set; }
        public bool IsFirstListItem { get; set; }
        /// <summary>
        /// System.Text.Json ignores these internal setters by default, so these values come from
        /// code in the same assembly rather than from the match JSON.
        /// </summary>
        public string PointsLabel { get; internal set; }
        public string QUATEZORankLabel { get; internal set; }
        public string PrizeMoneyLabel { get; internal set; }
        public string PartnerLabel { get; internal set; }
        public string PointsFormatted { get; internal set; }
        public int? PlayerRank { get; internal set; }
        public string PrizeFormatted { get; internal set; }
        public string PartnerName { get; internal set; }
        /// <summary>
        /// Exact, case-sensitive comparison with "Bye"; a null last name makes HasBye false and
        /// HasOpponent true.
        /// </summary>
        public bool HasBye { get { return this.OpponentLastName == "Bye"; } }
        public bool HasOpponent { get { return this.OpponentLastName != "Bye"; } }
        public bool IsDoubles { get { return !string.IsNullOrEmpty(this.OpponentPartnerId); } }
        /// <summary>
        /// Only Set1Player is checked, so a match counts as scored once the first set has a player
        /// score.
        /// </summary>
        public bool HasScore { get { return this.Set1Player != null; } }
        /// <summary>
        /// A tie flag is true whenever the tie value is present, including 0.
        /// </summary>
        public bool IsSet1Tie { get { return this.Set1Tie != null; } }
        public bool IsSet2Tie { get { return this.Set2Tie != null; } }
        public bool IsSet3Tie { get { return this.Set3Tie != null; } }
        public bool IsSet4Tie { get { return this.Set4Tie != null; } }
        public bool IsSet5Tie { get { return this.Set5Tie != null; } }
        public string EventType { get; set; }
        public string EventCity { get; set; }
    }

    /// <summary>
    /// Carries the event fields also found on TournamentActivity, without its matches or dates.
    /// </summary>
    public class PlayerActivityGroupHeaderKey
    {
        public string EventId { get; set; }
        public int EventYear { get; set; }
        public string EventType { get; set; }
        public string EventDisplayName { get; set; }
        public string EventTypeImage { get; set; }
        public string EventCity { get; set; }
    }


}
