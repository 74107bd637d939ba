/*
 * Describes one team tie between two countries, in a round-robin group or a knockout round, and
 * derives names, titles, winner flags and flag or image URIs for display. The winner properties
 * compare each side's country code with TieWinnerTeamCountryCode, and the icon URIs switch to CMS
 * images only when IsJaltaNix is set. The bracket layout flags and placeholders are plain values
 * set by the code that builds the bracket.
 */
using SelriTra.Features.Localization;
using System;
using Xamarin.Forms;

namespace SelriTra.Models
{
    public class TeamTieResults
    {
        public int RoundRobinGroupNumber { get; set; }
        public string RoundRobinGroupName { get; set; }
        public string RoundRobinCityName { get; set; }
        public string TeamCountryCode { get; set; }
        public string TeamCountryName { get; set; }
        public string OpponentTeamCountryCode { get; set; }
        public string OpponentTeamCountryName { get; set; }
        public int TeamTieMatchWins { get; set; }
        public int OpponentTeamTieMatchWins { get; set; }
        public int TotalTieMatchesPlayed { get; set; }
        public string KnockoutRoundId { get; set; }
        public string KnockoutRoundName { get; set; }
        public string TieWinnerTeamCountryCode { get; set; }
        public string TeamCountryHemisphereImageCmsUrl { get; set; }
        public string OpponentTeamCountryHemisphereImageCmsUrl { get; set; }

        public bool IsRoundRobin { get; set; }

        #region Calculate Properties

        public string CountryName
        {
            get
            {
                // Prefers the full country name and falls back to the code when the name is null,
                // empty or whitespace.
                if (string.IsNullOrWhiteSpace(TeamCountryName))
                {
                    return TeamCountryCode;
                }

                return TeamCountryName;
            }
        }

        public string OpponentCountryName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(OpponentTeamCountryName))
                {
                    return OpponentTeamCountryCode;
                }

                return OpponentTeamCountryName;
            }
        }

        public string TieResultsLocationTitle
        {
            get
            {
                // With city "X" and group "A" this gives "X - GROUP A"; with no group name it is
                // just the city, or an empty string when the city is null.
                return (string.IsNullOrWhiteSpace(RoundRobinGroupName)) ? RoundRobinCityName ?? "" : RoundRobinCityName + " - GROUP " + RoundRobinGroupName;
            }
        }
        
        public bool IsTieTeamWins
        {
            get
            {
                // The comparison ignores case, and a null winner code means neither side has won.
                return TieWinnerTeamCountryCode != null && string.Compare(TeamCountryCode, TieWinnerTeamCountryCode, true) == 0;
            }
        }

        public bool IsTieOpponentTeamWins
        {
            get {
                return TieWinnerTeamCountryCode != null && string.Compare(OpponentTeamCountryCode, TieWinnerTeamCountryCode, true) == 0;
            }
        }

        /// <summary>
        /// True when either side's code matches the winner code.
        /// </summary>
        public bool TeamHasWinner => IsTieTeamWins || IsTieOpponentTeamWins;

        public string DisplayTeamIconUri
        {
            get {
                // The CMS image is used only when a URL is present and IsJaltaNix is true;
                // otherwise the lowercase country code, or "missing", serves as a flag resource
                // id, just as in DisplayTeamFlagUri.
                if (!string.IsNullOrEmpty(TeamCountryHemisphereImageCmsUrl) && IsJaltaNix)
                {
                    return App.CurrentSettings.BaseImageUrl + TeamCountryHemisphereImageCmsUrl;
                }
                return string.IsNullOrEmpty(TeamCountryCode) ? "missing" : TeamCountryCode.ToLower();
            }
        }

        public string DisplayTeamFlagUri
        {
            get
            {
                return string.IsNullOrEmpty(TeamCountryCode) ? "missing" : TeamCountryCode.ToLower();
            }
        }


        public string DisplayOpponentTeamFlagUri
        {
            get
            {
                return string.IsNullOrEmpty(OpponentTeamCountryCode) ? "missing" : OpponentTeamCountryCode.ToLower();
            }
        }


        public string DisplayOpponentTeamIconUri
        {
            get
            {
                // Same rule as the team icon above, applied to the opponent's image URL and code.
                if (!string.IsNullOrEmpty(OpponentTeamCountryHemisphereImageCmsUrl) && IsJaltaNix)
                {
                    return App.CurrentSettings.BaseImageUrl + OpponentTeamCountryHemisphereImageCmsUrl;
                }
                return string.IsNullOrEmpty(OpponentTeamCountryCode) ? "missing" : OpponentTeamCountryCode.ToLower();
            }
        }

        public bool IsFinalMatch
        {
            get {
                // Matches the round name "Final" in any letter case.
                return KnockoutRoundName != null && string.Compare(KnockoutRoundName, "Final", true) == 0;
            }
        }

        // For TieBtackets View
        public bool TopFrame { get; set; }
        public bool BottomFrame { get; set; }
        public bool IsLeftDataPresent { get; set; }
        public bool IsRightDataPresent { get; set; }
        public bool IsQuaterFinals { get; set; }

        public string LeftPlaceHolder { get; set; }

        public string RightPlaceHolder { get; set; }

        #endregion

        /// <summary>
        /// Always reports singles, whatever the tie's data holds.
        /// </summary>
        public Enums.MatchType MatchType { get => Enums.MatchType.Singles; }

        public bool IsJaltaNix { get; set; }

        public bool IsFirstItem { get; set; }
    }
}
