/*
 * Holds one team's row in a group table: position, country, qualification flag and four blocks of
 * win and loss statistics, plus values derived for display. The image URI joins a configured base
 * URL, a fixed media path and the country code. The flag name and the country name each fall back
 * to a default when their source is empty. The card colour alternates with the team's position.
 */
using SelriTra.Features.Localization;
using Xamarin.Forms;

namespace SelriTra.Features.JaltaNixScores.Models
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
        /// String concatenation treats a null TeamCountryCode as empty, so the result then ends in
        /// the media path.
        /// </summary>
        public string DisplayTeamCountryImageUri => App.CurrentSettings.BaseImageUrl + TeamCountryHemisphereImageCmsUrl + TeamCountryCode;

        public string DisplayTeamCountryFlagUri
        {
            get
            {
                if (string.IsNullOrEmpty(TeamCountryCode))
                {
                    return "missing";
                }
                // The code is lowercased, so "ABC" gives "abc"; an empty or null code gives the
                // fixed name "missing".
                return TeamCountryCode.ToLower();
            }
        }
        public string CountryName
        {
            get
            {
                // A name that is empty or only whitespace falls back to the country code, which
                // may itself be null.
                if (string.IsNullOrWhiteSpace(TeamCountryName))
                {
                    return TeamCountryCode;
                }
                return TeamCountryName;
            }
        }
        public Color CardBackgroundColor
        {
            get
            {
                // Odd positions get SecondaryListColor and even ones, including 0, get
                // PrimaryListColor; for example, 1 gives secondary and 2 gives primary. Both keys
                // must exist in the application resources.
                if (TeamPositionInGroup % 2 != 0)
                {
                    return (Color)Application.Current.Resources["SecondaryListColor"];
                }
                return (Color)Application.Current.Resources["PrimaryListColor"];
            }
        }
        public bool IsJaltaNix { get; set; }
    }
}
