/*
 * Holds live-rankings JSON and turns each player's raw fields into display values for
 * Xamarin.Forms bindings. LiveRankingsResponse wraps a rank date and a list of PlayerLiveRanking
 * rows, and each row pairs a player with an optional partner. Several setters have side effects:
 * setting LiveRankPosMove also writes the move text, colour, image name and ChangeInPointsValue,
 * and setting ChangeInPoints sets the points colour, so the results depend on the order in which
 * properties are assigned. Computed getters rebuild names, flag ids, headshot URLs and decoded
 * messages on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Models
{
    public class LiveRankingsResponse
    {
        public LiveRankings Data { get; set; }
    }

    public class LiveRankings
    {
        public DateTime RankDate { get; set; }
        public List<PlayerLiveRanking> Players { get; set; }
    }

    public partial class PlayerLiveRanking
    {

        public string _topCourtLink;
        private int? liveRankPosMove;
        public string changeInPointsValue;
        private int? changeInPoints;
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public string CurrentTournament { get; set; }
        public string RoundName { get; set; }
        public int? LiveRank { get; set; }
        public int? OfficialRank { get; set; }
        public int? LivePoints { get; set; }
        public int? NextRoundPoints { get; set; }
        public int? MaxPossiblePointsThisWeek { get; set; }

        public string PlayerProgressMessage { get; set; }
        public string PlayerProgressMessageEncoded { get; set; }
        public string PlayerProgressMessageEncodedStr
        {
            get
            {
                // Passes whether the partner has a non-empty PlayerId, so GetMsg can decide
                // whether to include the partner segment of the encoded message.
                return GetMsg(PlayerProgressMessageEncoded, !string.IsNullOrEmpty(LiveRankingsPartner?.PlayerId));
            }
        }

        public string TopCourtLink
        {
            get => _topCourtLink;
            // A non-empty link turns ShowTopCourtIcon on, but a null or empty value leaves the
            // flag as it was, so it is never cleared here.
            set
            {
                _topCourtLink = value;
                if (!string.IsNullOrEmpty(value)) { ShowTopCourtIcon = true; }
            }
        }

        public bool ShowTopCourtIcon { get; set; }
        /// <summary>
        /// Read from App.CurrentSettings when each instance is created, so settings must be loaded
        /// before rows are deserialized; a null image URL becomes an empty string.
        /// </summary>
        public string TopCourtIconUri { get; set; } = App.CurrentSettings.TopCourtImageUrl ?? "";

        public int? LiveRankPosMove
        {
            get { return liveRankPosMove; }
            set
            {
                // A positive move, e.g. 3, gives "+3", a green colour and MoveUp; a negative move,
                // e.g. -2, gives "-2", a red colour and MoveDown. Zero or null leaves all of these
                // untouched.
                liveRankPosMove = value;
                if (LiveRankPosMove > 0)
                {
                    ChangeInPointsValue = LiveRankPosMoveValue = "+" + LiveRankPosMove;
                    RankPosColor = Color.FromHex("#29E061");
                    RankMoveImg = "MoveUp";
                }
                if (LiveRankPosMove < 0)
                {
                    ChangeInPointsValue = "-" + LiveRankPosMove;
                    LiveRankPosMoveValue = LiveRankPosMove.ToString();
                    RankPosColor = Color.FromHex("#B03060");
                    RankMoveImg = "MoveDown";
                }
            }
        }
        public string LiveRankPosMoveValue { get; set; }
        public Color RankPosColor { get; set; }
        public Color RankPointsMoveColor { get; set; }
        public string ChangeInPointsValue
        {
            get { return changeInPointsValue; }
            set
            {
                // The assigned text is always replaced by ChangeInPoints as it stands at that
                // moment, e.g. 25 gives "25" and null gives an empty string, because a null int?
                // formats as empty. The text is not refreshed if ChangeInPoints changes later.
                changeInPointsValue = value;
                if (ChangeInPoints == 0)
                {
                    changeInPointsValue = string.Empty;
                }
                else
                {
                    changeInPointsValue = ChangeInPoints.ToString();
                }
            }
        }

        public string ChangeInPointsVal
        {
            get
            {
                // Adds a plus sign only for gains, e.g. 40 gives "+40"; losses keep their own
                // minus, e.g. "-15", and null gives an empty string.
                if (ChangeInPoints > 0)
                {
                    return $"+{ChangeInPoints}";
                }
                else { return ChangeInPoints.ToString(); }
            }
        }

        public string CurrentTournamentResult
        {
            get
            {
                // Shows "-" unless both the tournament name and the decoded message are non-empty;
                // otherwise it joins them, e.g. "Rome - Beat Lee".
                if(string.IsNullOrEmpty(CurrentTournament) || string.IsNullOrEmpty(PlayerProgressMessageEncodedStr))
                {
                    return "-";
                }
                return CurrentTournament + " - " + PlayerProgressMessageEncodedStr;
            }
        }
        public string PlayerCountryFlagResourceId => string.IsNullOrEmpty(LiveRankingsPlayer?.NatlId) ? "missing" : LiveRankingsPlayer?.NatlId.ToLower();
        /// <summary>
        /// Builds "J. Lee" from the first letter of the first name; a null first name or a missing
        /// player leaves no initial before ". ".
        /// </summary>
        public string DisplayNameInitial => LiveRankingsPlayer?.FirstName?.Substring(0, 1) + ". " + LiveRankingsPlayer?.LastName;

        public string RankMoveImg { get; set; }
        /// <summary>
        /// With no player, the URL ends at the trailing slash of the headshot path.
        /// </summary>
        public string PlayerHeadshotUrl => App.CurrentSettings.BaseImageUrl + "/-/media/alias/player-headshot/" + LiveRankingsPlayer?.PlayerId;
        public string LiveRankPlayerId => LiveRankingsPlayer?.PlayerId;
        public string LiveRankPartnerId => LiveRankingsPartner?.PlayerId;
        [JsonIgnore]
        public FontImageSource RankMovementIcon
        {
            get
            {
                // Chooses an app resource key by the sign of LiveRankPosMove: an up arrow for
                // positive, a down arrow for negative, and EmptyIcon for zero or null.
                if (LiveRankPosMove > 0)
                    return (FontImageSource)Application.Current.Resources["ArrowUpGreenFilled"];
                if (LiveRankPosMove < 0)
                    return (FontImageSource)Application.Current.Resources["ArrowDownRedFilled"];
                return (FontImageSource)Application.Current.Resources["EmptyIcon"];
            }
        }
        public bool HasAds { get; set; }

        public LiveRankingsPlayer LiveRankingsPlayer { get; set; }
        public LiveRankingsPartner LiveRankingsPartner { get; set; }

        public string PartnerHeadshotUrl => App.CurrentSettings.BaseImageUrl + "/-/media/alias/player-headshot/" + LiveRankingsPartner?.PlayerId;
        public string PartnerCountryFlagResourceId => string.IsNullOrEmpty(LiveRankingsPartner?.NatlId) ? "missing" : LiveRankingsPartner.NatlId.ToLower();
        public string DisplayPartnerNameInitial => LiveRankingsPartner?.FirstName?.Substring(0, 1) + ". " + LiveRankingsPartner?.LastName;
        public bool IsPlayerStillInContention { get; set; }

        public string NextRoundPointsValue =>
            IsPlayerStillInContention ? NextRoundPoints.ToString() : "-";
        public int? ChangeInPoints
        {
            get { return changeInPoints; }
            set
            {
                // A positive value sets the points colour to green and a negative one to red. Zero
                // leaves the previous colour and is then stored as null, so ChangeInPoints never
                // reads back as 0.
                changeInPoints = value;
                if (changeInPoints > 0)
                { RankPointsMoveColor = Color.FromHex("#29E061"); }
                else if (changeInPoints < 0)
                { RankPointsMoveColor = Color.FromHex("#B03060"); }

                if (value == 0) changeInPoints = null;
            }
        }
        [JsonIgnore]
        public Color ChangeInPointsColor => ChangeInPoints > 0 ? Color.FromHex("#29E061") : Color.FromHex("#B03060");

        /// <summary>
        /// Strips the angle-bracket markers and joins the pipe-separated parts. Example: "Beat
        /// |&gt;Lee|&gt; &amp; Kim" splits into "Beat ", "&gt;Lee" and "&gt; &amp; Kim"; the text
        /// after the first "&gt;" of the second and third parts gives "Beat Lee &amp; Kim". With
        /// two parts, "Beat |&gt;Lee" gives "Beat Lee". Without a pipe the brackets are only
        /// removed, and null gives an empty string.
        /// </summary>
        public string GetMsg(string PlayerProgressMessageEncoded, bool hasPartner)
        {
            var result = string.Empty;
            if (PlayerProgressMessageEncoded == null)
            { 
                return result;
            }
            if (PlayerProgressMessageEncoded.Contains("|"))
            {
                string[] msg = PlayerProgressMessageEncoded?.Split("|");
                string[] names = msg[1]?.Split(">");

                // The third segment is read when it exists and there is a partner or the message
                // has exactly three parts.
                if ((!hasPartner && msg.Length != 3) || msg.Length < 3)
                {
                    result = msg[0]?.Replace("<", "") + names[1]?.Replace(">", "").Replace("<", "");
                }
                else
                {
                    result = msg[0]?.Replace("<", "") + names[1]?.Replace(">", "").Replace("<", "") + msg[2]?.Split(">")?[1];
                }
                
            }
            else if (PlayerProgressMessageEncoded.Contains("<") || PlayerProgressMessageEncoded.Contains(">"))
            {
                result = PlayerProgressMessageEncoded.Replace(">", "").Replace("<", "");
            }
            else
            {
                result = PlayerProgressMessageEncoded;
            }
            return result;
        }

    }

    public class LiveRankingsPartner
    {
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public int? PlayerAgeAtRankDate { get; set; }
    }

    public class LiveRankingsPlayer
    {
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public int? PlayerAgeAtRankDate { get; set; }
    }
}
