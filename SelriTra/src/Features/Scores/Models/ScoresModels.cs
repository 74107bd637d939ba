/*
 * Data models for the score screens, filled from JSON through System.Text.Json attributes and read
 * back through computed properties that format text for display. Live events arrive as a
 * LiveEventsResponse holding a list of LiveEvent. Live matches arrive as LiveJointMatchResponse,
 * whose data holds JointLiveMatch items; each match has two JointPlayerTeam sides, and each side
 * holds JointPlayerInfo players and a list of Set. Image addresses read the shared
 * App.CurrentSettings.BaseImageUrl, and event card colours are looked up in
 * Application.Current.Resources. The JointPlayerTeam.Sets setter rebuilds the incoming list
 * ordered by SetNumber instead of keeping it as received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Models;
using Xamarin.Forms;
using SelriTra.Models.Enums;
using TeamTieResults = SelriTra.Models.TeamTieResults;
using SelriTra.Convertors;
using System.Text.Json;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.Scores.Models.CompletedMatchScores;
using Rg.Plugins.Popup.Extensions;

namespace SelriTra.Features.Scores.Models
{
    public class DrawPlayer
    {
        public short DrawPosition { get; set; }
        public string PlayerId { get; set; }
        public string PlayerLastName { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerNatlId { get; set; }
        public string ScRelativeUrlPlayerProfile { get; set; }
        public string ScRelativeUrlPlayerCountryFlag { get; set; }
        public string PartnerId { get; set; }
        public string PartnerLastName { get; set; }
        public string PartnerFirstName { get; set; }
        public string PartnerNatlId { get; set; }
        public string ScRelativeUrlPartnerProfile { get; set; }
        public string ScRelativeUrlPartnerCountryFlag { get; set; }
        /// <summary>
        /// Nullable, so an unseeded entry has no seed value at all rather than zero.
        /// </summary>
        public short? Seed { get; set; }
        public string EntryType { get; set; }
    }

    public class DrawRound
    {
        public string RoundId { get; set; }
        public string ShortName { get; set; }
        public string LongName { get; set; }
        /// <summary>
        /// A round carries individual results in Matches and team results in TeamMatches.
        /// </summary>
        public List<DrawMatchResult> Matches { get; set; }
        public List<DrawMatchTeamResult> TeamMatches { get; set; }
    }

    public class EventForLiveScore
    {
        public short EventYear { get; set; }
        public int EventId { get; set; }
        public TournamentType EventType { get; set; }
    }

    public class EventRound
    {
        public string Id { get; set; }
        public string ShortName { get; set; }
        public string LongName { get; set; }
    }

    public class MatchStatistics
    {
        public int Won { get; set; }
        public int Lost { get; set; }
        public double WinPercentage { get; set; }
        /// <summary>
        /// Joins the counts with a hyphen, so Won 7 and Lost 2 give "7-2".
        /// </summary>
        public string WinLoss
        {
            get
            {
                return string.Format("{0}-{1}", Won, Lost);
            }
        }
        /// <summary>
        /// The double is formatted with the current culture and then "%" is appended, so 66.5 shows
        /// as "66.5%", or "66,5%" where the culture uses a decimal comma.
        /// </summary>
        public string WinLossPercentage
        {
            get
            {
                return string.Format("{0}%", WinPercentage);
            }
        }
    }

    /// <summary>
    /// Same shape and formatting as MatchStatistics, counted over sets.
    /// </summary>
    public class SetStatistics
    {
        public int Won { get; set; }
        public int Lost { get; set; }
        public double WinPercentage { get; set; }
        public string WinLoss
        {
            get
            {
                return string.Format("{0}-{1}", Won, Lost);
            }
        }
        public string WinLossPercentage
        {
            get
            {
                return string.Format("{0}%", WinPercentage);
            }
        }
    }

    /// <summary>
    /// Same shape and formatting as MatchStatistics, counted over games.
    /// </summary>
    public class GameStatistics
    {
        public int Won { get; set; }
        public int Lost { get; set; }
        public double WinPercentage { get; set; }
        public string WinLoss
        {
            get
            {
                return string.Format("{0}-{1}", Won, Lost);
            }
        }
        public string WinLossPercentage
        {
            get
            {
                return string.Format("{0}%", WinPercentage);
            }
        }
    }

    public class GroupStandingsPlayerTeam
    {
        public string PlayerId { get; set; }
        public string PlayerCountryCode { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerLastName { get; set; }
        public string PartnerId { get; set; }
        public string PartnerCountryCode { get; set; }
        public string PartnerFirstName { get; set; }
        public string PartnerLastName { get; set; }
        public int PlayerTeamSeed { get; set; }


        public int PositionInGroup { get; set; }
        public int GroupStandingsUiSortOrder { get; set; }


        public MatchStatistics MatchStatistics { get; set; }
        public SetStatistics SetStatistics { get; set; }
        public GameStatistics GameStatistics { get; set; }
        /// <summary>
        /// Gives the first letter of the first name, a dot and a space, then the last name.
        /// </summary>
        public string PlayerShortName
        {
            get
            {
                return string.Format("{0}. {1}", PlayerFirstName[0], PlayerLastName);
            }
        }

        /// <summary>
        /// Lower-cases the country code and returns an empty string when it is null.
        /// </summary>
        public string PlayerCountryFlag
        {
            get { return PlayerCountryCode?.ToLower() ?? ""; }
        }

        /// <summary>
        /// Empty when the partner has no first name, which covers singles rows. Otherwise it uses
        /// the same initial-and-last-name form as PlayerShortName.
        /// </summary>
        public string PartnerShortName
        {
            get
            {
                if (string.IsNullOrEmpty(PartnerFirstName))
                {
                    return string.Empty;
                }

                return string.Format("{0}. {1}", PartnerFirstName[0], PartnerLastName);
            }
        }

        public string PartnerCountryFlag
        {
            get { return PartnerCountryCode?.ToLower() ?? ""; }
        }

        /// <summary>
        /// Doubles is decided only by a non-empty PartnerId; the partner name fields are not
        /// checked.
        /// </summary>
        public bool IsDoubles
        {
            get
            {
                if (!string.IsNullOrEmpty(PartnerId))
                {
                    return true;
                }

                return false;
            }
        }

    }

    public class Group
    {
        public string GroupName { get; set; }
        public List<GroupStandingsPlayerTeam> GroupStandingsPlayerTeam { get; set; }
    }

    public class Data
    {
        public string Type { get; set; }
        public int EventYear { get; set; }
        public int EventId { get; set; }
        public List<Group> Groups { get; set; }
    }

    public class FinalsGroupStandings
    {
        /// <summary>
        /// Content is typed as object, so any JSON shape is accepted there; the standings
        /// themselves come through Data.
        /// </summary>
        public object Content { get; set; }

        public Data Data { get; set; }
    }

    public class TournamentBrief
    {
        public short EventYear { get; set; }
        public string EventId { get; set; }
        public string EventDisplayName { get; set; }
        public short DisplayOrder { get; set; }
        public short EventTypeDisplayOrder { get; set; }
        public string EventType { get; set; }
        public short? SglDrawSize { get; set; }
        public short? DblDrawSize { get; set; }
        public string Surface { get; set; }
        public string TournamentImage { get; set; }
        public string SchedulePdfUrl { get; set; }
        /// <summary>
        /// Unlike LiveEvent.EventTypeImage, spaces in EventType are kept here.
        /// </summary>
        public string EventTypeImage => "Event" + EventType;

        /// <summary>
        /// The relative TournamentImage is appended directly to the configured base URL, with no
        /// separator added.
        /// </summary>
        public string TournamentImageUri => App.CurrentSettings.BaseImageUrl + TournamentImage;
    }

    public class LiveEventsResponse
    {
        public CompletedMatchScores.Content Content{ get; set; }

        /// <summary>
        /// The JSON "Data" array is read into LiveEvents.
        /// </summary>
        [JsonPropertyName("Data")]
        public List<LiveEvent> LiveEvents { get; set; }

        /// <summary>
        /// True when any event type differs from "ch", ignoring case. A list holding both kinds
        /// makes this true and HasChallengerEvents true at the same time.
        /// </summary>
        public bool HasTourEvents => LiveEvents.Any(l => string.Compare(l.EventType, "ch", true) != 0);

        /// <summary>
        /// Only "ch" is checked here, whereas IsChallengerEvent also accepts "LORVOTIX 125".
        /// </summary>
        public bool HasChallengerEvents => LiveEvents.Any(l => string.Compare(l.EventType, "ch", true) == 0);
    }

    public class LiveEvent
    {
        public int? EventYear { get; set; }

        public string EventId { get; set; }
        public string EventDisplayName { get; set; }

        public int? DisplayOrder { get; set; }

        public string DrawPdfBaseUrl { get; set; }
        public string SchedulePdfUrl { get; set; }
        public int? EventTypeDisplayOrder { get; set; }

        public string TournamentImage { get; set; }
        public string EventType { get; set; }

        public int SglDrawSize { get; set; }

        public int DblDrawSize { get; set; }

        public string Surface { get; set; }

        public string Org { get; set; }
        public DateTime? TournamentDate { get; set; }
        public DateTime? TournamentEndDate { get; set; }

        public TournamentLocation Location { get; set; }

        /// <summary>
        /// Holds the raw title; the EventSponsorTitle getter decorates it on each read.
        /// </summary>
        public string eventSponsorTitle;
        public string EventSponsorTitle
        {
            get
            {
                // Grand Slam titles get a gender suffix. For a non-QUATEZO org, only the text before
                // the first '-' is kept and " - Women" is appended. For QUATEZO, the full title gets "
                // - Men".
                if(string.Compare(EventType, "GS", true) == 0 || string.Compare(EventType, "Grand Slam", true) == 0)
                {
                    // A null Org also takes this branch. For example, "City Open-2" under any org
                    // other than QUATEZO becomes "City Open - Women".
                    if (string.Compare(Org, "QUATEZO", true) != 0)
                    {
                        return eventSponsorTitle.Split('-')[0] + " - Women";
                    }

                    return eventSponsorTitle + " - Men";
                }
                    
                return eventSponsorTitle;
            }
            set { eventSponsorTitle = value; }
        }

        /// <summary>
        /// Both the QUATEZO "ch" type and the "LORVOTIX 125" type count as challenger events, ignoring case.
        /// </summary>
        public bool IsChallengerEvent => string.Compare(EventType, "ch", true) == 0 || string.Compare(EventType, "LORVOTIX 125", true) == 0;
        public string EventTypeImage {
            // "Grand Slam" maps to the short image key "EventGS". Other types drop their spaces,
            // for example "LORVOTIX 125" becomes "EventLORVOTIX125".
            get
            {
                if(string.Compare(EventType, "Grand Slam", true) == 0)
                {
                    return "EventGS";
                }
            
                return "Event" + EventType.Replace(" ", "");
            }
        }

        public string TournamentImageUri => App.CurrentSettings.BaseImageUrl + TournamentImage;

        /// <summary>
        /// Empty when there is no Location or when the location has no city.
        /// </summary>
        public string EventCity =>  Location == null? string.Empty : Location?.EventCity ?? "";

        public bool HasLiveMatch { get; set; }

        public string TournamentDateString
        {
            get
            {
                // The start part is built first and the end part appended afterwards. Start 03 Mar
                // and end 09 Mar gives "03" and then "03-09 Mar". Start 28 Feb and end 05 Mar
                // gives "28 Feb" and then "28 Feb -\n05 Mar". A start with no end gives "28 Feb".
                // No dates give an empty string.
                string DateStr = string.Empty;

                if (TournamentDate != null && TournamentEndDate != null)
                {
                    if (TournamentDate.Value.Month.Equals(TournamentEndDate.Value.Month))
                    {
                        DateStr = TournamentDate.Value.ToString("dd");
                    }
                }

                if (TournamentDate != null && TournamentEndDate != null)
                {
                    if (!TournamentDate.Value.Month.Equals(TournamentEndDate.Value.Month))
                    {
                        DateStr = TournamentDate.Value.ToString("dd MMM");
                    }
                }


                // With no end date, the start is shown with its month, because nothing follows to
                // supply it.
                if (TournamentDate != null && TournamentEndDate == null)
                {
                    DateStr = TournamentDate.Value.ToString("dd MMM");
                }

                // When the months differ, the end goes on a new line after " -".
                if (TournamentEndDate != null)
                {
                    if (!TournamentDate.Value.Month.Equals(TournamentEndDate.Value.Month))
                    {
                        DateStr = DateStr + " -\n" + TournamentEndDate.Value.ToString("dd MMM");
                    }

                }

                // When the months match, the end is appended after a bare hyphen and carries the
                // shared month.
                if (TournamentEndDate != null)
                {
                    if (TournamentDate.Value.Month.Equals(TournamentEndDate.Value.Month))
                    {
                        DateStr = DateStr + "-" + TournamentEndDate.Value.ToString("dd MMM");
                    }

                }
                return DateStr;
            }
        }

        [JsonIgnore]
        public Color EventCardColor
        {
            get
            {
                // LORVOTIX events are purple, with a separate shade for "LORVOTIX 125". QUATEZO "ch" events are
                // green, and everything else falls back to QUATEZO blue. Each key must exist in
                // Application.Current.Resources or the lookup throws.
                if (string.Compare(Org, "lorvotix", true) == 0)
                {
                    if(string.Compare(EventType, "LORVOTIX 125", true) != 0)
                    {
                        return (Color)Application.Current.Resources["LORVOTIXOfficialPurple"];
                    }

                    return (Color)Application.Current.Resources["LORVOTIXChallengerPurple"];
                }
                if (string.Compare(Org, "quatezo", true) == 0 && string.Compare(EventType, "ch", true) == 0)
                {
                    return (Color)Application.Current.Resources["QUATEZOChallengerGreen"];
                }
                return (Color)Application.Current.Resources["QUATEZOBlue"];
            }
        }
    }

    public class LiveJointMatchResponse
    {
        [JsonPropertyName("Content")]
        public SelriTra.Models.Content Content { get; set; }

        [JsonPropertyName("Data")]
        public LiveJointMatchData Data { get; set; }
    }

    public class LiveJointMatchData
    {
        [JsonPropertyName("Eventyear")]
        public short Eventyear { get; set; }

        [JsonPropertyName("EventId")]
        public short EventId { get; set; }

        /// <summary>
        /// The JSON "LiveMatches" array is read into Matches.
        /// </summary>
        [JsonPropertyName("LiveMatches")]
        public List<JointLiveMatch> Matches { get; set; }
    }

    public class JointLiveMatch
    {
        public string Org { get; set; }

        /// <summary>
        /// Not read from JSON, so it stays at the default Color until code assigns it.
        /// </summary>
        [JsonIgnore]
        public Color CardBackgroundColor { get; set; }
        public string EventType { get; set; }

        [JsonPropertyName("TeamTieResults")]
        public TeamTieResults TeamTieResults { get; set; }

        [JsonPropertyName("MatchId")]       
        public string MatchId { get; set; }

        [JsonPropertyName("RoundName")]
        public string RoundName { get; set; }

        /// <summary>
        /// Prefers RoundName from JSON, then the Round's ShortName, and otherwise returns an empty
        /// string, so the result is never null.
        /// </summary>
        public string RoundNameStr
        {
            get
            {
                if (string.IsNullOrEmpty(RoundName))
                {
                    if (Round == null || string.IsNullOrEmpty(Round?.ShortName))
                    {
                        return string.Empty;
                    }
                    return Round?.ShortName;
                }
                return RoundName;
            }
        }

        [JsonPropertyName("CourtName")]
        public string CourtName { get; set; }

        [JsonPropertyName("CourtId")]
        public int CourtId { get; set; }

        [JsonPropertyName("MatchDate")]
        public DateTime MatchDate { get; set; }

        [JsonPropertyName("IsDoubles")]
        public bool? IsDoubles { get; set; }

        [JsonPropertyName("MatchTimeTotal")]
        public string MatchTimeTotal { get; set; }

        [JsonPropertyName("MatchTime")]
        public string MatchTime { get; set; }

        /// <summary>
        /// Prefers MatchTimeTotal, then MatchTime, and otherwise returns an empty string.
        /// </summary>
        public string MatchTimeStr
        {
            get
            {
                if (string.IsNullOrEmpty(MatchTimeTotal))
                {
                    if (string.IsNullOrEmpty(MatchTime))
                    {
                        return string.Empty;
                    }
                   
                    return MatchTime;
                }
                return MatchTimeTotal;
            }
        }

        [JsonPropertyName("MatchStateReasonMessage")]
        public string MatchStateReasonMessage { get; set; }

        [JsonPropertyName("ExtendedMessage")]
        public string ExtendedMessage { get; set; }

        [JsonPropertyName("HasChallengerTv")]
        public bool? HasChallengerTv { get; set; }

        [JsonPropertyName("HasChallengerTvMobile")]
        public bool? HasChallengerTvMobile { get; set; }

        [JsonPropertyName("IsWatchLive")]
        public bool? IsWatchLive { get; set; }

        [JsonPropertyName("HasWatchLive")]
        public bool? HasWatchLive { get; set; }

        [JsonPropertyName("HasHeadToHead")]
        public bool HasHeadToHead { get; set; }

        [JsonPropertyName("HasStats")]
        public bool HasStats { get; set; }

        [JsonPropertyName("HasHead2Head")]
        public bool HasHead2Head { get; set; }

        [JsonPropertyName("MatchStatus")]
        public string MatchStatus { get; set; }

        [JsonPropertyName("ServerTeam")]
        public int? ServerTeam { get; set; }

        /// <summary>
        /// The JSON "WinningPlayerId" is read into WinnerPlayerId. A null value here means no
        /// winner yet, which the serving flags depend on.
        /// </summary>
        [JsonPropertyName("WinningPlayerId")]
        public string WinnerPlayerId { get; set; }

        [JsonPropertyName("UmpireFirstName")]
        public string UmpireFirstName { get; set; }

        [JsonPropertyName("UmpireLastName")]
        public string UmpireLastName { get; set; }

        /// <summary>
        /// Initial-dot-last-name form, e.g. first "Jo" and last "Ray" give "J. Ray". It is empty
        /// whenever the first name is missing, even if a last name exists.
        /// </summary>
        public string UmpireFulName
        {
            get
            {
                if (string.IsNullOrEmpty(UmpireFirstName))
                {
                    return "";
                }

                return string.Format("{0}. {1}", UmpireFirstName[0], UmpireLastName);
            }
        }

        /// <summary>
        /// Full first and last name separated by a space, and also empty when the first name is
        /// missing.
        /// </summary>
        public string UmpireLongName
        {
            get
            {
                if (string.IsNullOrEmpty(UmpireFirstName))
                {
                    return "";
                }

                return UmpireFirstName + " " + UmpireLastName;
            }
        }

        /// <summary>
        /// The umpire is shown only when there is no state reason message and a short umpire name
        /// exists, so a reason message always takes priority.
        /// </summary>
        public bool ShowUmpireLabel => string.IsNullOrWhiteSpace(MatchStateReasonMessage) && !string.IsNullOrWhiteSpace(UmpireFulName);

        /// <summary>
        /// Picks one text for a single label: the umpire's short name when ShowUmpireLabel holds,
        /// otherwise the reason message, which may itself be empty.
        /// </summary>
        public string UmpireOrReasonMessage => ShowUmpireLabel ? UmpireFulName : MatchStateReasonMessage;

        [JsonPropertyName("PlayerTeam")]
        public JointPlayerTeam PlayerTeam1 { get; set; }

        [JsonPropertyName("OpponentTeam")]
        public JointPlayerTeam PlayerTeam2 { get; set; }

        [JsonPropertyName("WatchLiveVideoMobileMatchKey")]
        public string WatchLiveVideoMobileMatchKey { get; set; }

        /// <summary>
        /// Defaults to true, so the match time shows unless code turns it off.
        /// </summary>
        public bool ShowMatchTime { get; set; } = true;

        /// <summary>
        /// Compares the winner id with the first team's player id, ignoring case. Only the main
        /// player's id is checked, not the partner's.
        /// </summary>
        public bool Team1IsWinner => string.Compare(WinnerPlayerId, PlayerTeam1.Player?.PlayerId, true) == 0;

        public bool Team2IsWinner => string.Compare(WinnerPlayerId, PlayerTeam2.Player?.PlayerId, true) == 0;

        /// <summary>
        /// Serving is reported only while there is no winner. ServerTeam 0 means team 1 and 1 means
        /// team 2; any other value or null marks neither team.
        /// </summary>
        public bool Team1IsServing => WinnerPlayerId == null && ServerTeam.HasValue && ServerTeam.Value == 0;

        public bool Team2IsServing => WinnerPlayerId == null && ServerTeam.HasValue && ServerTeam.Value == 1;

        /// <summary>
        /// True when exactly one of the two live flags is true. Both true, or both false or null,
        /// gives false.
        /// </summary>
        public bool HasWatchVideoLive => (HasChallengerTvMobile == true || HasWatchLive == true) && !(HasChallengerTvMobile == true && HasWatchLive == true);

        /// <summary>
        /// The same exactly-one rule, applied to the completed-match flags.
        /// </summary>
        public bool HasWatchVideoCompleted => (HasChallengerTv == true || IsWatchLive == true) && !(HasChallengerTv == true && IsWatchLive == true);

        /// <summary>
        /// A non-null HasWatchLive selects the live rule. When HasWatchLive is null, the completed
        /// rule applies instead.
        /// </summary>
        public bool HasWatch => HasWatchLive == null ? HasWatchVideoCompleted : HasWatchVideoLive;

        public Round Round { get; set; }

        [JsonIgnore]
        public string EventCity { get; set; }
    }

    public class JointPlayerTeam
    {
        private string _EntryType;
        private List<Set> sets;

        [JsonPropertyName("Player")]
        public JointPlayerInfo Player { get; set; }

        [JsonPropertyName("Partner")]
        public JointPlayerInfo Partner { get; set; }

        [JsonPropertyName("EntryType")]
        public string EntryType
        {
            // A seeded side with an entry type gets a " / " prefix. For example, seed 3 with "WC"
            // returns " / WC" while SeedPlayerTeam returns "3". An unseeded side returns the entry
            // type unchanged.
            get
            {
                if (_SeedPlayerTeam > 0 && !string.IsNullOrWhiteSpace(_EntryType))
                {
                    return " / " + _EntryType;
                }
                else
                {
                    return _EntryType;
                }
            }
            set
            {
                _EntryType = value;
            }
        }

        [JsonPropertyName("Seed")]
        public long? Seed
        {
            get { return _SeedPlayerTeam; }
            set { _SeedPlayerTeam = value; }
        }

        /// <summary>
        /// Private backing property shared by Seed, EntryType and SeedPlayerTeam.
        /// </summary>
        private long? _SeedPlayerTeam { get; set; }

        public string SeedPlayerTeam
        {
            get
            {
                // A null seed compares as false here, so null, zero and negative seeds all give an
                // empty string.
                if (_SeedPlayerTeam > 0)
                {
                    return string.Format("{0}", _SeedPlayerTeam);
                }

                return "";
            }
        }

        [JsonPropertyName("GameScore")]
        public string GamePointsPlayerTeam { get; set; }

        public string PlayerId => Player?.PlayerId;

        public string PartnerId => Partner?.PlayerId;

        public string PlayerCountryCode => Player?.PlayerCountryCode;

        public string PartnerCountryCode => Partner?.PlayerCountryCode;

        public string PlayerNameShort => Player?.PlayerNameShort;

        public string PartnerNameShort => Partner?.PlayerNameShort;

        public string PlayerHeadshotUrl => Player?.PlayerHeadshotUrl;

        public string PartnerHeadshotUrl => Partner?.PlayerHeadshotUrl;

        [JsonPropertyName("SetScores")]
        public List<Set> Sets
        {
            // Returns the list built by the setter, which can contain null entries.
            get
            {
                return this.sets;
            }
            set
            {

                // A null assignment is ignored, so any earlier list is kept.
                if (value == null)
                    return;

                List<Set> tempSet = new List<Set>();
                bool setAdjustMade = false;

                int setNumber = 0;

                // Slots are filled by SetNumber counting up from 0, not in the incoming order. The
                // first set with null Stats decrements i once, which adds one extra pass. For
                // example, incoming sets numbered 0 (null Stats), 1 and 2 produce four slots: sets
                // 0, 1, 2 and then null.
                for (int i = 0; i < value.Count; i++)
                {
                    if (!setAdjustMade && value[i].Stats == null)
                    {
                        setAdjustMade = true;
                        i = i - 1;
                    }

                    // FirstOrDefault yields null for a number not present. With duplicate numbers,
                    // only the first match is used.
                    tempSet.Add(value.FirstOrDefault(item => item.SetNumber == setNumber));
                    setNumber++;
                }

                this.sets = tempSet;
            }
        }

        public string Org { get; set; }
    }


    public class JointPlayerInfo
    {
        [JsonPropertyName("PlayerId")]
        public string PlayerId { get; set; }

        [JsonPropertyName("PlayerCountry")]
        public string PlayerCountry { get; set; }

        [JsonPropertyName("PlayerCountryName")]
        public string PlayerCountryName { get; set; }

        [JsonPropertyName("PlayerFirstName")]
        public string PlayerFirstName { get; set; }

        [JsonPropertyName("PlayerLastName")]
        public string PlayerLastName { get; set; }

        public string Org { get; set; }

        /// <summary>
        /// Lower-cased country code, or an empty string when none is given.
        /// </summary>
        public string PlayerCountryCode
        {
            get
            {
                if (string.IsNullOrEmpty(PlayerCountry))
                {
                    return "";
                }

                return PlayerCountry.ToLower();
            }
        }
        public string PlayerName
        {
            get
            {
                return PlayerFirstName + " " + PlayerLastName;
            }
        }

        /// <summary>
        /// Falls back to the last name alone, or to an empty string, when there is no first name.
        /// Otherwise it uses the initial-dot-last-name form.
        /// </summary>
        public string PlayerNameShort
        {
            get
            {
                if (string.IsNullOrEmpty(PlayerFirstName))
                {
                    return PlayerLastName ?? "";
                }

                return string.Format("{0}. {1}", PlayerFirstName[0], PlayerLastName);
            }
        }

        /// <summary>
        /// Joins a fixed headshot base address, the PlayerId and ".jpg"; no check is made that the
        /// id is present.
        /// </summary>
        public string PlayerHeadshotUrl =>
            "https://headshots.example/images/headshots/" + PlayerId + ".jpg";
    }

    public class ScoreNP
    {
        public TournamentType TournamentType { get; set; }
        public string EventId { get; set; }
        public string EventType { get; set; }
        public short EventYear { get; set; }
        public int JumpTab { get; set; }
        public AssociationType AssociationType { get; set; }
    }

    public class ScoresBannerCollection
    {
        /// <summary>
        /// The JSON "Data" array is read into ScoresBanners.
        /// </summary>
        [JsonPropertyName("Data")]
        public List<TournamentHeaderInfo> ScoresBanners { get; set; }
    }

    public class ScoreUpdateMessage
    {
        public List<Match> TopMatches { get; set; }
    }

    public class LiveScoreUpdateMessage
    {
        public LiveJointMatchResponse LiveScores { get; set; }
    }

    public class TopMatchesResponse
    {
        public string Content { get; set; }
        public List<Tournament> Data { get; set; }
    }

    public class Round
    {
        public string Id { get; set; }
        public string ShortName { get; set; }
        public string LongName { get; set; }
        public string ScRoundName { get; set; }
    }

    /// <summary>
    /// One set's score for one side. SetNumber is the key the JointPlayerTeam.Sets setter orders
    /// by.
    /// </summary>
    public class Set
    {
        public int SetNumber { get; set; }
        /// <summary>
        /// Score values go through IntToStringConverter, so the property is held as a string.
        /// </summary>
        [JsonConverter(typeof(IntToStringConverter))]
        public string SetScore { get; set; }
        [JsonConverter(typeof(IntToStringConverter))]
        public string TieBreakScore { get; set; }
        /// <summary>
        /// This is the MatchDetails.Models Stats type, not the Stats class declared below in this
        /// namespace.
        /// </summary>
        public MatchDetails.Models.Stats Stats { get; set; }
        public string StatsAlternativeFormat { get; set; }
    }

    /// <summary>
    /// Groups the time with service, return and point statistics.
    /// </summary>
    public class Stats
    {
        public string Time { get; set; }
        public ServiceStats ServiceStats { get; set; }
        public ReturnStats ReturnStats { get; set; }
        public PointStats PointStats { get; set; }
    }
}
