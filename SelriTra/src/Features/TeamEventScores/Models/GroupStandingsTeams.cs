/*
 * Describes one team's row in a group table, with its position, country, qualification flag and
 * four sets of statistics, and derives image, name and row colour values for display.
 */
using QUATEZO.Models.Configs;
using Xamarin.Forms;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class GroupStandingsTeams
    {
        public short TeamPositionInGroup { get; set; }
        public string TeamCountryCode { get; set; }
        public string TeamCountryName { get; set; }
        public string TeamCountryHemisphereImageCmsUrl => "/-/media/alias/nation-icon/";
        public bool WillTeamQualify { get; set; }
        public TeamStatistics TieStatistics { get; set; }
        public TeamStatistics MatchStatistics { get; set; }
        public TeamStatistics SetStatistics { get; set; }
        public TeamStatistics GameStatistics { get; set; }

        public string GroupName { get; set; }

        /// <summary>
        /// Joins the configured base image URL, the fixed CMS path and the country code; a null
        /// code adds nothing, leaving the path as the ending.
        /// </summary>
        public string DisplayTeamCountryImageUri { get => AppStaticConfiguration.CurrentSettings.BaseImageUrl + TeamCountryHemisphereImageCmsUrl + TeamCountryCode; }

        /// <summary>
        /// Gives "missing" when no code is set, otherwise the lowercased code, e.g. "ESP" becomes
        /// "esp".
        /// </summary>
        public string DisplayTeamCountryFlagUri { get => string.IsNullOrEmpty(TeamCountryCode) ? "missing" : TeamCountryCode.ToLower(); }
        /// <summary>
        /// Falls back to the code when the name is null, empty or whitespace.
        /// </summary>
        public string CountryName { get => string.IsNullOrWhiteSpace(TeamCountryName) ? TeamCountryCode : TeamCountryName; }
        /// <summary>
        /// Odd positions take SecondaryListColor and even ones take PrimaryListColor, so rows
        /// alternate; e.g. position 3 is secondary and 4 is primary.
        /// </summary>
        public Color CardBackgroundColor => TeamPositionInGroup % 2 != 0 ? (Color)Application.Current.Resources["SecondaryListColor"] : (Color)Application.Current.Resources["PrimaryListColor"];

        public bool IsJaltaNix { get; set; }
    }
}
