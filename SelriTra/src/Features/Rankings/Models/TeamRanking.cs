/*
 * Models a ranking row for a player and a partner, turning raw ranks, points and IDs into text,
 * colours, icons and image URLs for display. RankMovement builds a signed string that
 * RankMoveColor then inspects for "+", so the two must change together. The icon, red colour and
 * headshot getters read application resources, App.CurrentSettings or AppConfig on every access.
 * Setting LastWeekPointsMove also writes LastWeekPointsMoveStr and RankPointsMoveColor.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using SelriTra.Features.Config;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Models
{
    public partial class TeamRanking
    {
        public string PlayerId { get; set; }
        public string PartnerId { get; set; }
        public string PlayerLastName { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerNatlId { get; set; }
        public int? PlayerAgeAtRankDate { get; set; }
        public int? PartnerAgeAtRankDate { get; set; }
        public string PartnerLastName { get; set; }
        public string PartnerFirstName { get; set; }
        public string PartnerNatlId { get; set; }
        public short? Rank { get; set; }
        public short? Points { get; set; }
        public bool IsTie { get; set; }
        public short? NbrEventsPlayed { get; set; }
        public short? PrevRank { get; set; }
        public short? PrevPoints { get; set; }
        public bool IsFavorite { get; set; }
        /// <summary>
        /// Flag resource IDs are the lower-cased nation ID, so "USA" becomes "usa"; a null or empty
        /// ID maps to "missing", the same case in which the HasFlag properties report false.
        /// </summary>
        public string PlayerCountryFlagResourceId { get { return string.IsNullOrEmpty(PlayerNatlId) ? "missing" : PlayerNatlId.ToLower(); } }
        public string PartnerCountryFlagResourceId { get { return string.IsNullOrEmpty(PartnerNatlId) ? "missing" : PartnerNatlId.ToLower(); } }
        public bool PlayerHasFlag { get { return !string.IsNullOrEmpty(PlayerNatlId); } }
        public bool PartnerHasFlag { get { return !string.IsNullOrEmpty(PartnerNatlId); } }
        public string DisplayPlayerName => PlayerFirstName + " " + PlayerLastName;
        public string DisplayPartnerName => PartnerFirstName + " " + PartnerLastName;
        /// <summary>
        /// A null first name leaves the ?. prefix null, giving ". " plus the last name; an empty
        /// first name makes Substring(0, 1) throw.
        /// </summary>
        public string DisplayPlayerNameInitial => PlayerFirstName?.Substring(0, 1) + ". " + PlayerLastName;
        public string DisplayPartnerNameInitial => PartnerFirstName?.Substring(0, 1) + ". " + PartnerLastName;
        public string DisplayRank
        {
            get
            {
                // A tie appends "T" to the rank, so 4 becomes "4T"; with IsTie set and Rank null
                // the result is just "T".
                if (IsTie)
                {
                    return $"{Rank}T";
                }
                else
                {
                    if (Rank == null)
                    {
                        return null;
                    }

                    return Rank.Value.ToString();
                }
            }
        }

        public string RankMovement
        {
            get
            {
                if (Rank == null || PrevRank == null)
                    return "";

                var currentRank = (int?)Rank;
                var prevRank = (int?)PrevRank;
                var move = currentRank - prevRank;

                if (move == 0)
                    return "";

                // The sign is inverted from move because a smaller rank number is better: rank 6
                // after 10 gives move -4 and the text "+4", while 10 after 6 gives "-4". Null
                // ranks or no change give an empty string.
                if ((int?)PrevRank > (int?)Rank)
                    return string.Format("{0}{1}", "+", Math.Abs((decimal)move));
                else
                    return string.Format("{0}{1}", "-", Math.Abs((decimal)move));
            }
        }

        /// <summary>
        /// JsonIgnore keeps System.Text.Json from serializing this UI colour. It recomputes
        /// RankMovement on each read: empty text is transparent and a "+" is green.
        /// </summary>
        [JsonIgnore]
        public Color RankMoveColor
        {
            get
            {
                if (string.IsNullOrEmpty(RankMovement))
                {
                    return Color.Transparent;
                }
                else if (RankMovement.Contains("+"))
                {
                    return Color.Green;
                }
                else
                {
                    // Throws if the "QUATEZORed" resource is absent or is not a Color, as the cast is
                    // direct.
                    return (Color)Application.Current.Resources["QUATEZORed"];
                }
            }
        }

        [JsonIgnore]
        public FontImageSource RankMovementIcon
        {
            get
            {
                var currentRank = (int?)Rank;
                var prevRank = (int?)PrevRank;
                // Null on either side makes move null, so neither comparison holds and the empty
                // icon is used; each direct cast throws if its resource is absent or of another
                // type.
                var move = currentRank - prevRank;

                if (move > 0)
                {
                    return (FontImageSource)Application.Current.Resources["ArrowDownRedFilled"];
                }
                else if (move < 0)
                {
                    return (FontImageSource)Application.Current.Resources["ArrowUpGreenFilled"];
                }
                else
                {
                    return (FontImageSource)Application.Current.Resources["EmptyIcon"];
                }
            }
        }

        private string playerHeadshotUrl;

        public string PlayerHeadshotUrl
        {
            get
            {
                // Reader view always gets an empty string; otherwise a stored URL wins, else a
                // path is built from the base image URL and PlayerId.
                if (!AppConfig.IsReaderView)
                {
                    return string.IsNullOrEmpty(playerHeadshotUrl) ? App.CurrentSettings.BaseImageUrl + "/-/media/alias/player-headshot/" + PlayerId : playerHeadshotUrl;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Only values containing the required substring are kept; null or other URLs are
                // ignored and leave any earlier value in place.
                if (value != null && value.Contains("wtafiles"))
                {
                    playerHeadshotUrl = value;
                }
            }

        }
        private string partnerHeadshotUrl;

        public string PartnerHeadshotUrl
        {
            get
            {
                // Same rules as PlayerHeadshotUrl, keyed by PartnerId and the partner's stored
                // URL.
                if (!AppConfig.IsReaderView)
                {
                    return string.IsNullOrEmpty(partnerHeadshotUrl) ? App.CurrentSettings.BaseImageUrl + "/-/media/alias/player-headshot/" + PartnerId : partnerHeadshotUrl;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (value != null && value.Contains("wtafiles"))
                {
                    partnerHeadshotUrl = value;
                }
            }
        }

        public bool HasAds { get; set; }

        public string LastWeekPointsMoveStr { get; set; }

        public Color RankPointsMoveColor { get; set; }
        private int? lastWeekPointsMove;

        public int? LastWeekPointsMove
        {
            get
            {
                return lastWeekPointsMove;
            }
            set
            {
                // The field is set before the checks, so the getter returns whatever was assigned.
                // Only non-zero moves update the text and colour: 15 gives "+15" with the first
                // hex colour, -8 gives "-8" with the second; zero or null keeps both from any
                // earlier assignment.
                lastWeekPointsMove = value;
                if (lastWeekPointsMove > 0)
                {
                    LastWeekPointsMoveStr = "+" + value;
                    RankPointsMoveColor = Color.FromHex("#29E061");
                }

                if (lastWeekPointsMove < 0)
                {
                    LastWeekPointsMoveStr = value.ToString();
                    RankPointsMoveColor = Color.FromHex("#B03060");
                }
            }
        }

        public string CurrentTournamentResult
        {
            get
            {
                // Shows the events-played count as text, so 7 gives "7"; null or zero shows "-".
                if (NbrEventsPlayed == null || NbrEventsPlayed == 0)
                {
                    return "-";
                }
                else
                {
                    return NbrEventsPlayed.ToString();
                }
            }
        }
    }
}
