/*
 * Holds one match's data and works out display values from it. Most members are plain settable
 * properties. The read-only ones are computed on every read: umpire names, which team won or is
 * serving, the location text, the watch flag, and the result or reason text. Several of them
 * dereference PlayerTeam1, PlayerTeam2 or Round without a null check, so those objects must be set
 * before such a property is read.
 */
using SelriTra.Features.Localization;
using SelriTra.Models;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Xamarin.Forms;

namespace SelriTra.Features.Scores.Models
{
    public class Match
    {
        public string EventDisplayName { get; set; } //Tournament Name
        public string TournamentId { get; set; }
        public string EventType { get; set; }
        public TeamTieResults TeamTieResults { get; set; }
        public string MatchId { get; set; }
        public string UmpireFirstName { get; set; }
        public string UmpireLastName { get; set; }
        public int? DateSeq { get; set; }
        public DateTime? MatchDate { get; set; }
        public short? CourtId { get; set; }
        public string CourtName { get; set; }
        public Round Round { get; set; }
        public string MatchTime { get; set; }
        public bool? IsDoubles { get; set; }
        public bool? IsQualifier { get; set; }
        public bool? IsWatchLive { get; set; }
        public bool? HasHawkeyeData { get; set; }
        public bool HasStats { get; set; }
        public bool HasHead2Head { get; set; }
        public bool? HasChallengerTV { get; set; }
        public bool HasChallengerTVWeb { get; set; }
        public string WatchLiveVideoMatchKey { get; set; }
        public string WatchLiveVideoMobileMatchKey { get; set; }
        public string Head2HeadUrl { get; set; }
        public int? NumberOfSets { get; set; }
        public string ScoringSystem { get; set; }
        public string Status { get; set; }
        public string LastServer { get; set; }
        public string Winner { get; set; }
        public string WinningPlayerId { get; set; }
        public int? KSeq { get; set; }
        public string Message { get; set; }
        public string Reason { get; set; }
        public string ResultString { get; set; }
        public PlayerTeam PlayerTeam1 { get; set; }
        public PlayerTeam PlayerTeam2 { get; set; }
        public long? MobileAppScoreCentreMatchSortOrder { get; set; }
        public long? ScoreCentreMatchSortOrder { get; set; }
        public long? RightRailMatchSortOrder { get; set; }
        public string ChallengerTVMatchItemId { get; set; }
        public bool IsWinLossCountable { get; set; }

        /// <summary>
        /// Only the first character of the first name is kept, so "Ann" and "Lee" give "A. Lee". A
        /// null or empty first name gives "", even when a last name is present.
        /// </summary>
        public string UmpireFulName => string.IsNullOrEmpty(UmpireFirstName) ? "" : $"{UmpireFirstName[0]}. {UmpireLastName}";
        public string UmpireLongName => string.IsNullOrEmpty(UmpireFirstName) ? "" : $"{UmpireFirstName} {UmpireLastName}";
        /// <summary>
        /// The comparison ignores case. A null PlayerTeam1 yields a null id, and string.Compare
        /// treats two nulls as equal, so a null WinningPlayerId matches a missing team.
        /// </summary>
        public bool Team1IsWinner => string.Compare(WinningPlayerId, PlayerTeam1?.PlayerId, true) == 0;
        public bool Team2IsWinner => string.Compare(WinningPlayerId, PlayerTeam2?.PlayerId, true) == 0;
        /// <summary>
        /// LastServer is searched for inside "02", so "0", "2" or "02" mark team 1. Otherwise a
        /// server string containing either team member's id counts. Because of the || order, the id
        /// checks, which need a non-null PlayerId, run only when the "02" test fails.
        /// </summary>
        public bool Team1IsServing => !string.IsNullOrWhiteSpace(LastServer)
            && (("02").IndexOf(LastServer, StringComparison.InvariantCultureIgnoreCase) != -1
            || LastServer.Contains(PlayerTeam1.PlayerId)
            || (!string.IsNullOrWhiteSpace(PlayerTeam1.PartnerId) && LastServer.Contains(PlayerTeam1.PartnerId)));
        /// <summary>
        /// This mirrors team 1 with "13", so "1", "3" or "13" mark team 2.
        /// </summary>
        public bool Team2IsServing => !string.IsNullOrWhiteSpace(LastServer)
            && ("13".IndexOf(LastServer, StringComparison.InvariantCultureIgnoreCase) != -1
            || LastServer.Contains(PlayerTeam2.PlayerId)
            || (!string.IsNullOrWhiteSpace(PlayerTeam2.PartnerId) && LastServer.Contains(PlayerTeam2.PartnerId)));
        /// <summary>
        /// The round name and court are joined as "{ScRoundName} - {CourtName}". A null CourtName
        /// leaves a trailing " - ".
        /// </summary>
        public string MatchLocation => Round.ScRoundName + " - " + CourtName;

        public bool MatchComplete { get; set; }
        /// <summary>
        /// XOR with null treated as false: it is true only when exactly one of HasChallengerTV and
        /// IsWatchLive is true, so both true gives false.
        /// </summary>
        public bool HasWatch => HasChallengerTV == true ^ IsWatchLive == true;

        /// <summary>
        /// This compares Winner, not WinningPlayerId, with team 1's id. Any mismatch, including a
        /// null Winner, picks team 2. The chosen first name must be non-empty for the [0] index.
        /// </summary>
        public string WinnerPlayerName => string.Compare(Winner, PlayerTeam1.PlayerId, true) != 0 ? $"{PlayerTeam2.PlayerFirstName[0]}. {PlayerTeam2.PlayerLastName}" : $"{PlayerTeam1.PlayerFirstName[0]}. {PlayerTeam1.PlayerLastName}";

        /// <summary>
        /// Doubles is judged from team 1's PartnerId alone. When it is empty, both teams get "".
        /// </summary>
        public string WinnerPartnerName => string.IsNullOrEmpty(PlayerTeam1.PartnerId)? string.Empty : string.Compare(Winner, PlayerTeam1.PlayerId, true) != 0 ? $"{ PlayerTeam2.PartnerFirstName[0]}. {PlayerTeam2.PartnerLastName}"
            : $"{PlayerTeam1.PartnerFirstName[0]}. {PlayerTeam1.PartnerLastName}";

        /// <summary>
        /// The time is hidden only when it is "00:00:00" and EventType is exactly "GS". For
        /// example, "00:00:00" with "GS" gives false, and with any other type gives true.
        /// </summary>
        public bool ShowMatchTime => !string.IsNullOrWhiteSpace(MatchTime) && (MatchTime != "00:00:00" || EventType != "GS");
        /// <summary>
        /// ResultString wins, then Reason, then "".
        /// </summary>
        public string SetsResultStr => !string.IsNullOrEmpty(ResultString) ? ResultString : (!string.IsNullOrEmpty(Reason) ? Reason : string.Empty);
        public string MatchStateReasonMessage { get; set; }
        /// <summary>
        /// The umpire shows only when there is no reason message and a short umpire name exists.
        /// Otherwise UmpireOrReasonMessage returns the reason message, which may be null.
        /// </summary>
        public bool ShowUmpireLabel => string.IsNullOrWhiteSpace(MatchStateReasonMessage) && !string.IsNullOrWhiteSpace(UmpireFulName);
        public string UmpireOrReasonMessage => ShowUmpireLabel ? UmpireFulName : MatchStateReasonMessage;
        public string Org { get; set; }
    }
}
