/*
 * Models one scheduled match read from JSON and adds computed properties for its display card. Raw
 * fields carry the players, the possible players for undecided slots, scores, umpire, state and
 * times. The derived properties combine these into flags for head-to-head, TBD placeholders, VS/OR
 * labels, winners and completion, and into display strings for the umpire and the match time.
 * MatchSetsScore holds per-set scores and decides which side shows a tie-break value. Nothing is
 * cached, so each read reflects the current fields.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Convertors;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Features.Scores.Models
{
    public class ScheduleMatch
    {

        public TeamTieResults TeamTieResults { get; set; }
        public string MatchId { get; set; }
        public HiRound Round { get; set; }
        public string CourtName { get; set; }
        public string MatchState { get; set; }
        public bool HasStats { get; set; }
        public string MatchSequence { get; set; }
        public string GroupName { get; set; }
        public string DisplayTime { get; set; }
        public string DisplayIsoTime { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? MatchTimeUtcIsoDateTime { get; set; }
        public string NotBeforeText { get; set; }
        public string EntryTypeTeam1 { get; set; }
        public string SeedTeam1 { get; set; }
        public string EntryTypeTeam2 { get; set; }
        public string SeedTeam2 { get; set; }

        public SchedulePlayerInfo Player { get; set; }
        public SchedulePlayerInfo Partner { get; set; }

        /// <summary>
        /// Excluded from JSON, so only code assigns it.
        /// </summary>
        [JsonIgnore]
        public Color CardBackgroundColor { get; set; }
        public SchedulePlayerInfo Opponent { get; set; }
        public SchedulePlayerInfo OpponentPartner { get; set; }

        public List<SchedulePlayerInfo> PossiblePlayers { get; set; }
        public List<SchedulePlayerInfo> PossiblePartners { get; set; }
        public List<SchedulePlayerInfo> PossibleOpponents { get; set; }
        public List<SchedulePlayerInfo> PossibleOpponentPartners { get; set; }

        public MatchSetsScore MatchScores { get; set; }
        public string Winner { get; set; }
        public string WinningPlayerId { get; set; }
        public string MatchStateReasonMessage { get; set; }
        public string ResultString { get; set; }
        public string Reason { get; set; }

        public string Tour { get; set; }

        public string PlaceholderTextOne { get; set; }
        public string PlaceholderTextTwo { get; set; }


        public bool HasHead2Head { get; set; }
        /// <summary>
        /// True only when HasHead2Head is set, Player and Opponent both have IDs without TBD, and
        /// no possible players are listed.
        /// </summary>
        public bool HasH2H
        {
            get
            {
                if (HasHead2Head)
                {
                    if (Player?.PlayerId != null && !Player.PlayerId.Contains("TBD"))
                    {
                        if (Opponent?.PlayerId != null && !Opponent.PlayerId.Contains("TBD"))
                        {
                            return !IsPossiblePlayers;
                        }
                    }

                }
                return false;
            }
        }

        public string UmpireFirstName { get; set; }

        public string UmpireLastName { get; set; }

        /// <summary>
        /// The comparison ignores case.
        /// </summary>
        public bool ShowLORVOTIX => string.Compare(Tour, "LORVOTIX", true) == 0;

        /// <summary>
        /// Singles when there is no partner ID and no possible partners; a possible-partner list
        /// alone makes it Doubles.
        /// </summary>
        public MatchType MatchType => Partner?.PlayerId == null && !(PossiblePartners?.Count > 0) ? MatchType.Singles : MatchType.Doubles;

        /// <summary>
        /// Both winner flags ignore case. When WinningPlayerId and the side's ID are both null,
        /// Compare returns 0 and the flag is true.
        /// </summary>
        public bool Team1IsWinner => string.Compare(WinningPlayerId, Player?.PlayerId, true) == 0;
        public bool Team2IsWinner => string.Compare(WinningPlayerId, Opponent?.PlayerId, true) == 0;

        /// <summary>
        /// A null time formats as an empty string, so the flag is false when no time was received.
        /// </summary>
        public bool ShowMatchTime => !string.IsNullOrWhiteSpace(MatchTimeUtcIsoDateTime.ToString()) && MatchTimeUtcIsoDateTime.ToString() != "00:00:00";

        /// <summary>
        /// A first name starting with J gives J. followed by the last name. A missing first name
        /// gives an empty string even if a last name exists.
        /// </summary>
        public string UmpireFulName
        {
            get
            {
                if (string.IsNullOrEmpty(UmpireFirstName))
                {
                    return string.Empty;
                }

                return $"{UmpireFirstName[0]}. {UmpireLastName}";
            }
        }

        /// <summary>
        /// The umpire name shows only when there is no state reason message; otherwise the message
        /// takes its place.
        /// </summary>
        public bool ShowUmpireLabel => string.IsNullOrWhiteSpace(MatchStateReasonMessage) && !string.IsNullOrWhiteSpace(UmpireFulName);
        public string UmpireOrReasonMessage => ShowUmpireLabel ? UmpireFulName : MatchStateReasonMessage;
        /// <summary>
        /// This check is case-sensitive: any state containing an uppercase F is not live, and an
        /// empty or missing state is live.
        /// </summary>
        public bool MatchLive => string.IsNullOrEmpty(MatchState) || !MatchState.Contains("F");
        public bool MatchComplete
        {
            get
            {
                return string.Compare(MatchState, "F", true) == 0 || string.Compare(MatchState, "Completed", true) == 0;
            }
        }

        

        /// <summary>
        /// With the local-time setting on and a time present, this shows NotBeforeText and the
        /// local short time. It adds month and day when conversion changes the day of the month, so
        /// a UTC time of 23:30 in a zone two hours ahead gets the date. Otherwise DisplayTime is
        /// returned.
        /// </summary>
        public string DisplayMatchTimeString
        {
            get
            {
                if (AppConfig.IsLocalTimeZoneStatus)
                {
                    var dateTime = this.MatchTimeUtcIsoDateTime.HasValue ? this.MatchTimeUtcIsoDateTime.Value.ToLocalTime() : default(DateTime?);
                    if (dateTime != null)
                    {
                        
                        if (this.MatchTimeUtcIsoDateTime.Value.Day != dateTime.Value.Day)
                        {
                            return $"{NotBeforeText} {dateTime.Value.ToShortTimeString()} ({dateTime?.ToString("MMM dd")})";
                        }
                        return $"{NotBeforeText} {dateTime.Value.ToShortTimeString()}";
                    }
                }

                return DisplayTime;
            }
        }

        /// <summary>
        /// Each of these needs a non-empty list; ShowTBD is true when either side has one.
        /// </summary>
        public bool IsPossiblePlayers => PossiblePlayers?.Count > 0;
        public bool IsPossibleOpponents => PossibleOpponents?.Count > 0;
        public bool ShowTBD => PossiblePlayers?.Count > 0 || PossibleOpponents?.Count > 0;
        /// <summary>
        /// False only when both sides have possible-player lists.
        /// </summary>
        public bool ShowPossibleTBD => !IsPossiblePlayers || !IsPossibleOpponents;

        /// <summary>
        /// When Player's ID is TBD in any case, the label shows only if the opponent is not TBD and
        /// possible players exist. Any other Player ID shows it.
        /// </summary>
        public bool Team1VSLabelVisible
        {
            get
            {
                if (string.Compare(Player?.PlayerId, "TBD", true) == 0)
                {
                    return string.Compare(Opponent?.PlayerId, "TBD", true) != 0 && (IsPossiblePlayers);
                }
                return true;
            }
        }

        /// <summary>
        /// Needs at least two possible opponents and a hidden first-side VS label.
        /// </summary>
        public bool Team2ORAndVSLabelVisible
        {
            get
            {
                return PossibleOpponents?.Count > 1 && !Team1VSLabelVisible;
            }
        }

        /// <summary>
        /// Shows only for decided pairings in matches that are not complete.
        /// </summary>
        public bool ShowScoreDashLine => !ShowTBD && !MatchComplete;
    }

    /// <summary>
    /// Holds per-set scores for sides A and B as strings, with one shared tie-break value per set.
    /// </summary>
    public class MatchSetsScore
    {
        public string PointA { get; set; }

        public string PointB { get; set; }

        public string ScoreSet1A { get; set; }

        public string ScoreSet1B { get; set; }

        public string ScoreTBSet1 { get; set; }

        public string ScoreSet2A { get; set; }

        public string ScoreSet2B { get; set; }

        public string ScoreTBSet2 { get; set; }

        public string ScoreSet3A { get; set; }

        public string ScoreSet3B { get; set; }

        public string ScoreTBSet3 { get; set; }

        public string ScoreSet4A { get; set; }

        public string ScoreSet4B { get; set; }

        public string ScoreTBSet4 { get; set; }

        public string ScoreSet5A { get; set; }

        public string ScoreSet5B { get; set; }

        public string ScoreTBSet5 { get; set; }

        /// <summary>
        /// A side's tie-break property returns the set's tie-break only when that side's set score
        /// is a substring of 63. So 6 or 3 shows it, 7 gives an empty string, and an empty
        /// tie-break always gives empty.
        /// </summary>
        public string ScoreTBSet1A => string.IsNullOrWhiteSpace(ScoreTBSet1) || "63".IndexOf(ScoreSet1A, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet1;

        public string ScoreTBSet1B => string.IsNullOrWhiteSpace(ScoreTBSet1) || "63".IndexOf(ScoreSet1B, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet1;

        public string ScoreTBSet2A => string.IsNullOrWhiteSpace(ScoreTBSet2) || "63".IndexOf(ScoreSet2A, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet2;

        public string ScoreTBSet2B => string.IsNullOrWhiteSpace(ScoreTBSet2) || "63".IndexOf(ScoreSet2B, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet2;

        public string ScoreTBSet3A => string.IsNullOrWhiteSpace(ScoreTBSet3) || "63".IndexOf(ScoreSet3A, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet3;

        public string ScoreTBSet3B => string.IsNullOrWhiteSpace(ScoreTBSet3) || "63".IndexOf(ScoreSet3B, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet3;

        public string ScoreTBSet4A => string.IsNullOrWhiteSpace(ScoreTBSet4) || "63".IndexOf(ScoreSet4A, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet4;

        public string ScoreTBSet4B => string.IsNullOrWhiteSpace(ScoreTBSet4) || "63".IndexOf(ScoreSet4B, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet4;

        public string ScoreTBSet5A => string.IsNullOrWhiteSpace(ScoreTBSet5) || "63".IndexOf(ScoreSet5A, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet5;

        public string ScoreTBSet5B => string.IsNullOrWhiteSpace(ScoreTBSet5) || "63".IndexOf(ScoreSet5B, StringComparison.InvariantCultureIgnoreCase) < 0 ? "" : ScoreTBSet5;
    }
}
