/*
 * Models one bracket of a draw. DrawMatch holds one match and its two DrawMatchTeam sides.
 * DrawMatchResult groups the matches a bracket cell shows and derives its flags on each read, from
 * the teams' IsWinner values and from comparing display names with the localized TBD, bye and
 * qualifier texts. DrawMatchData is a flat per-match record with player, opponent, partner and
 * per-set values, and it takes a match number from the id string. DrawMatchTeam adds rules for
 * showing dash lines and seed or entry-type tags.
 */
using SelriTra.Features.Localization;
using SelriTra.Models.Enums;
using System;
using System.Linq;
namespace SelriTra.Features.Scores.Models
{
    public class DrawMatch
    {
        public string MatchId { get; set; }
        public int MatchNumber { get; set; }
        public MatchType MatchType { get; set; }
        public string MatchStatus { get; set; }
        public string MatchMessage { get; set; }
        public string ReasonCode { get; set; }
        public string WalkOverLabel { get; set; }
        public DrawMatchTeam Team1 { get; set; }
        public DrawMatchTeam Team2 { get; set; }
        public bool? HasStats { get; set; }
    }

    /// <summary>
    /// Display flags are set by the caller, while every computed member reads TopMatch, BottomMatch
    /// or the previous-round matches each time it is accessed.
    /// </summary>
    public class DrawMatchResult
    {
        public string Org { get; set; }
        public DrawMatch TopMatch { get; set; }
        public DrawMatch BottomMatch { get; set; }
        public DrawMatch WinnersMatch { get; set; }
        public bool ShowBottomMatch { get; set; }
        public bool ShowDrawPosition { get; set; }
        public bool ShowNextRoundIndicator { get; set; }
        public bool ShowMatchesAndResults { get; set; }
        public bool IsNotLastRound { get; set; }
        public bool IsFirstRound { get; set; }
        /// <summary>
        /// These three properties and the two H2H properties dereference their matches and teams
        /// without null checks, so TopMatch and BottomMatch (for the bottom and bracket checks) and
        /// their teams must be set before they are read.
        /// </summary>
        public bool TopMatchHasWinner => TopMatch.Team1.IsWinner || TopMatch.Team2.IsWinner;
        public bool BottomMatchHasWinner => BottomMatch.Team1.IsWinner || BottomMatch.Team2.IsWinner;
        public bool BracketHasWinner => TopMatch.Team1.IsWinner || TopMatch.Team2.IsWinner || BottomMatch.Team1.IsWinner || BottomMatch.Team2.IsWinner;
        /// <summary>
        /// Returns true only when neither side shows placeholder text. Team1's name is tested with
        /// Contains, a case-sensitive substring check that needs a non-null name. Team2's name is
        /// tested with a whole-string comparison that ignores case. So "TBD" inside a longer Team1
        /// name counts as a placeholder, while Team2 must equal a placeholder text to count as one.
        /// </summary>
        public bool HideTopH2H
        {
            get
            {
                if (!TopMatch.Team1.PlayerDisplayName.Contains(AppResources.TBD) &&
                    string.Compare(TopMatch.Team2.PlayerDisplayName, AppResources.TBD, true) != 0 &&
                    !TopMatch.Team1.PlayerDisplayName.Contains(AppResources.Bye) &&
                    string.Compare(TopMatch.Team2.PlayerDisplayName, AppResources.Bye, true) != 0 &&
                    !TopMatch.Team1.PlayerDisplayName.Contains(AppResources.Qualifier_Lucky_Loser) &&
                    string.Compare(
                        TopMatch.Team2.PlayerDisplayName,
                        AppResources.Qualifier_Lucky_Loser,
                        true) != 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Uses only whole-string, case-insensitive comparisons for both teams, so a name counts as
        /// a placeholder only if it equals TBD, bye or the qualifier/lucky-loser text. A null name
        /// compares unequal and passes.
        /// </summary>
        public bool HideBottomH2H
        {
            get
            {
                if (string.Compare(BottomMatch.Team1.PlayerDisplayName, AppResources.TBD, true) != 0 &&
                    string.Compare(BottomMatch.Team2.PlayerDisplayName, AppResources.TBD, true) != 0 &&
                    string.Compare(BottomMatch.Team1.PlayerDisplayName, AppResources.Bye, true) != 0 &&
                    string.Compare(BottomMatch.Team2.PlayerDisplayName, AppResources.Bye, true) != 0 &&
                    string.Compare(
                        BottomMatch.Team1.PlayerDisplayName,
                        AppResources.Qualifier_Lucky_Loser,
                        true) != 0 &&
                    string.Compare(
                        BottomMatch.Team2.PlayerDisplayName,
                        AppResources.Qualifier_Lucky_Loser,
                        true) != 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Both aliases return the H2H results unchanged, so true means both sides hold names other
        /// than the placeholder texts.
        /// </summary>
        public bool TopMatchHasTeams => HideTopH2H;
        public bool BottomMatchHasTeams => HideBottomH2H;
        /// <summary>
        /// Null-tolerant winner check: a missing match or a missing team counts as having no
        /// winner, so the result is true only when a present team has IsWinner set.
        /// </summary>
        public bool TopTeamHasWinner
        {
            get
            {
                if (TopMatch == null)
                    return false;

                if ((TopMatch.Team1 == null || !TopMatch.Team1.IsWinner) &&
                    (TopMatch.Team2 == null || !TopMatch.Team2.IsWinner)
                )
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Applies the TopTeamHasWinner rule to BottomMatch.
        /// </summary>
        public bool BottomTeamHasWinner
        {
            get
            {
                if (BottomMatch == null)
                    return false;

                if ((BottomMatch.Team1 == null || !BottomMatch.Team1.IsWinner) &&
                    (BottomMatch.Team2 == null || !BottomMatch.Team2.IsWinner)
                )
                    return false;
                return true;
            }
        }

        /// <summary>
        /// A bottom match object whose MatchId is null counts as absent, the same as a null
        /// BottomMatch.
        /// </summary>
        public bool HasBottomMatch
        {
            get
            {
                return BottomMatch?.MatchId != null;
            }
        }

        /// <summary>
        /// These four matches are read only by the Prev winner checks below, and each of those
        /// checks returns false when its match is null.
        /// </summary>
        public DrawMatch PrevTopMatchTeam1 { get; set; }
        public DrawMatch PrevTopMatchTeam2 { get; set; }
        public DrawMatch PrevBottomMatchTeam1 { get; set; }
        public DrawMatch PrevBottomMatchTeam2 { get; set; }

        /// <summary>
        /// Each of the four getters from here applies the TopTeamHasWinner null rule to one
        /// previous-round match.
        /// </summary>
        public bool PrevTopTeam1HasWinner
        {
            get
            {
                if (PrevTopMatchTeam1 == null)
                    return false;

                if ((PrevTopMatchTeam1.Team1 == null || !PrevTopMatchTeam1.Team1.IsWinner) &&
                    (PrevTopMatchTeam1.Team2 == null || !PrevTopMatchTeam1.Team2.IsWinner)
                   )
                    return false;
                return true;
            }
        }

        public bool PrevTopTeam2HasWinner
        {
            get
            {
                if (PrevTopMatchTeam2 == null)
                    return false;

                if ((PrevTopMatchTeam2.Team1 == null || !PrevTopMatchTeam2.Team1.IsWinner) &&
                    (PrevTopMatchTeam2.Team2 == null || !PrevTopMatchTeam2.Team2.IsWinner)
                   )
                    return false;
                return true;
            }
        }

        public bool PrevBottomTeam1HasWinner
        {
            get
            {
                if (PrevBottomMatchTeam1 == null)
                    return false;

                if ((PrevBottomMatchTeam1.Team1 == null || !PrevBottomMatchTeam1.Team1.IsWinner) &&
                    (PrevBottomMatchTeam1.Team2 == null || !PrevBottomMatchTeam1.Team2.IsWinner)
                   )
                    return false;
                return true;
            }
        }

        public bool PrevBottomTeam2HasWinner
        {
            get
            {
                if (PrevBottomMatchTeam2 == null)
                    return false;

                if ((PrevBottomMatchTeam2.Team1 == null || !PrevBottomMatchTeam2.Team1.IsWinner) &&
                    (PrevBottomMatchTeam2.Team2 == null || !PrevBottomMatchTeam2.Team2.IsWinner)
                   )
                    return false;
                return true;
            }
        }

        /// <summary>
        /// True when either previous match on the top side had a winner. Both matches null or both
        /// without a winner gives false.
        /// </summary>
        public bool PrevTopTeamHasWinner
        {
            get
            {
                if (!PrevTopTeam1HasWinner && !PrevTopTeam2HasWinner)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Same rule as PrevTopTeamHasWinner, for the two previous matches on the bottom side.
        /// </summary>
        public bool PrevBottomTeamHasWinner
        {
            get
            {
                if (!PrevBottomTeam1HasWinner && !PrevBottomTeam2HasWinner)
                    return false;
                return true;
            }
        }
    }
    public class DrawMatchData
    {
        public string MatchId { get; set; }
        public string WinningPlayerId { get; set; }
        public string WinningPartnerId { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Reads the three characters after the first two of MatchId, so "MS005" gives 5. "MS12A"
        /// gives 0, because a failed TryParse leaves the result at zero. MatchId must be non-null
        /// and at least five characters long, or Substring throws.
        /// </summary>
        public int MatchNumber
        {
            get
            {
                int.TryParse(MatchId.Substring(2, 3), out int result);
                return result;
            }
        }
        /// <summary>
        /// PlayerId and OpponentId are deserialized through IntToStringConverter instead of the
        /// default string handling.
        /// </summary>
        [System.Text.Json.Serialization.JsonConverter(typeof(SelriTra.Convertors.IntToStringConverter))]
        public string PlayerId { get; set; }
        public Int16? PlayerSeed { get; set; }
        public string PlayerEntryType { get; set; }
        public string PlayerLastName { get; set; }
        public string PlayerFirstName { get; set; }
        [System.Text.Json.Serialization.JsonConverter(typeof(SelriTra.Convertors.IntToStringConverter))]
        public string OpponentId { get; set; }
        public Int16? OpponentSeed { get; set; }
        public string OpponentEntryType { get; set; }
        public string OpponentLastName { get; set; }
        public string OpponentFirstName { get; set; }
        public string PartnerId { get; set; }
        public string PartnerLastName { get; set; }
        public string PartnerFirstName { get; set; }
        public string OpponentPartnerId { get; set; }
        public string OpponentPartnerLastName { get; set; }
        public string OpponentPartnerFirstName { get; set; }
        /// <summary>
        /// Each set has nullable Player, Opponent and Tie values, so a set without data can stay
        /// null.
        /// </summary>
        public Int16? Set1Player { get; set; }
        public Int16? Set1Opponent { get; set; }
        public Int16? Set1Tie { get; set; }
        public Int16? Set2Player { get; set; }
        public Int16? Set2Opponent { get; set; }
        public Int16? Set2Tie { get; set; }
        public Int16? Set3Player { get; set; }
        public Int16? Set3Opponent { get; set; }
        public Int16? Set3Tie { get; set; }
        public Int16? Set4Player { get; set; }
        public Int16? Set4Opponent { get; set; }
        public Int16? Set4Tie { get; set; }
        public Int16? Set5Player { get; set; }
        public Int16? Set5Opponent { get; set; }
        public Int16? Set5Tie { get; set; }
        public bool HasStats { get; set; }
    }

    public class DrawMatchTeam
    {
        public string PlayerId { get; set; }
        public string PlayerDisplayName { get; set; }
        public string PlayerDisplayNameShort { get; set; }
        public string PlayerCountryCode { get; set; }
        public bool ShowPlayerFlag { get; set; }
        public string PartnerId { get; set; }
        public string PartnerDisplayName { get; set; }
        public string PartnerDisplayNameShort { get; set; }
        public string PartnerCountryCode { get; set; }
        public bool ShowPartnerFlag { get; set; }
        public int? Seed { get; set; }
        public int? DrawPosition { get; set; }
        public string EntryType { get; set; }
        public bool IsServing { get; set; }
        public bool IsWinner { get; set; }
        public string CurrentGameScore { get; set; }
        public int? Set1Score { get; set; }
        public int? Set1Tie { get; set; }
        public int? Set2Score { get; set; }
        public int? Set2Tie { get; set; }
        public int? Set3Score { get; set; }
        public int? Set3Tie { get; set; }
        public int? Set4Score { get; set; }
        public int? Set4Tie { get; set; }
        public int? Set5Score { get; set; }
        public int? Set5Tie { get; set; }
        public int? Set6Score { get; set; }
        public int? Set6Tie { get; set; }
        public bool ShowWalkOvers { get; set; }
        public bool ShowScroes { get; set; }
        public string MatchStatusLabel { get; set; }
        /// <summary>
        /// False when there is no player id, when the id starts with "0", when walkovers are shown,
        /// or when a first-set score exists. For example, PlayerId "0" or Set1Score 6 hides the
        /// dashes, while a non-empty id such as "A12" with no scores shows them.
        /// </summary>
        public bool ShowDashLines
        {
            get
            {
                if (string.IsNullOrEmpty(PlayerId) || PlayerId.StartsWith("0") || ShowWalkOvers || Set1Score != null)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Builds up to two lines: the seed first, then the entry type unless it contains "DA".
        /// Seed 3 with EntryType "WC" gives "3", a newline and "WC". A null Seed with "Q" gives
        /// "Q". Seed 3 with "DA" gives "3".
        /// </summary>
        public string PlayerTags
        {
            get
            {
                string tags = string.Empty;
                if (Seed != null)
                {
                    tags = Seed?.ToString();
                }
                if (!string.IsNullOrEmpty(EntryType) && !EntryType.Contains("DA"))
                {
                    // The newline is added only after a seed was written, so an unseeded tag never
                    // starts with an empty line.
                    if (tags.Length > 0)
                    {
                        tags += Environment.NewLine;
                    }
                    tags += EntryType;
                }
                return tags;
            }
        }
        public string PlayerHeadshotUrl { get; set; }
        public string PartnerHeadshotUrl { get; set; }
    }
}
