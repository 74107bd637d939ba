/*
 * Holds a player's identity fields and three HTML bio fragments, and joins the non-empty fragments
 * into one HtmlWebViewSource for a web view. Each fragment is headed by a localized h3 title from
 * AppResources and followed by a horizontal rule.
 */
using SelriTra.Controls;
using SelriTra.Features.Localization;
using SelriTra.Models;
using Xamarin.Forms;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileBioData
    {
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public short? HeroRank { get; set; }
        public bool DblSpecialist { get; set; }
        public string BioPersonal { get; set; }
        public string BioYearToDate { get; set; }
        public string BioCareerHighlights { get; set; }
        public HtmlWebViewSource CombinedBioHtml
        {
            get
            {
                // Sections are appended in a fixed order: personal, year by year, then career. A
                // null or empty fragment is skipped, so when all three are empty EmbeddedHtmlStyle
                // is applied to an empty string, and a new source is built on every read.
                var combinedHtml = string.Empty;
                if (!string.IsNullOrEmpty(BioPersonal))
                {
                    combinedHtml += $"<h3>{AppResources.Personal}</h3>{BioPersonal}<hr/>";
                }

                if (!string.IsNullOrEmpty(BioYearToDate))
                {
                    combinedHtml += $"<h3>{AppResources.YearByYear}</h3>{BioYearToDate}<hr/>";
                }

                if (!string.IsNullOrEmpty(BioCareerHighlights))
                {
                    combinedHtml += $"<h3>{AppResources.Career}</h3>{BioCareerHighlights}<hr/>";
                }

                return new HtmlWebViewSource { Html = combinedHtml.EmbeddedHtmlStyle() };
            }
        }
    }
}
