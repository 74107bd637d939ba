/*
 * Holds one past champion entry, made up of the year, the player, an optional partner and archive
 * links, and derives display strings from it. These are abbreviated names, lowercase flag resource
 * ids with a "missing" fallback, and absolute archive URLs. The URL properties read
 * App.CurrentSettings.SelriTraUrl on every access, so they follow the current setting.
 */
using System;

namespace SelriTra.Features.Tournament.Models
{
    public class PastChampion
    {
        public short EventYear { get; set; }
        
        public string PlayerId { get; set; }
        
        public string PlayerLastName { get; set; }
        
        public string PlayerFirstName { get; set; }
        
        public string PlayerNatlId { get; set; }
        
        public string ScRelativeUrlPlayerProfile { get; set; }
        
        public string PartnerId { get; set; }
        
        public string PartnerLastName { get; set; }
        
        public string PartnerFirstName { get; set; }
        
        public string PartnerNatlId { get; set; }
        
        public string PartnerScRelativeUrlPlayerProfile { get; set; }
        
        public string ScRelativeUrlSinglesDrawArchive { get; set; }
        
        public string ScRelativeUrlDoublesDrawArchive { get; set; }
        
        public string ScRelativeUrlTournamentScoreCentreArchive { get; set; }
        
        public DateTime? EventDate { get; set; }
        
        public string TeamTitleTeamName { get; set; }

        /// <summary>
        /// A partner counts as present only when PartnerId is non-empty, and PartnerName applies
        /// the same test.
        /// </summary>
        public bool HasPartner => !string.IsNullOrEmpty(PartnerId);

        /// <summary>
        /// Takes at most one letter of the first name, so an empty first name gives ". Sharapova"
        /// instead of throwing, and a null one gives the same through the null-conditional. For
        /// example, "Maria" and "Sharapova" give "M. Sharapova".
        /// </summary>
        public string PlayerName => PlayerFirstName?.Substring(0, Math.Min(1, PlayerFirstName.Length)) + ". " + PlayerLastName;

        public string PartnerName =>
            string.IsNullOrEmpty(PartnerId) ? "" : PartnerFirstName?.Substring(0, Math.Min(1, PartnerFirstName.Length)) + ". " + PartnerLastName;

        public string PlayerEventCountryFlagResourceId =>
            string.IsNullOrEmpty(PlayerNatlId) ? "missing" : PlayerNatlId.ToLower();

        public string PartnerEventCountryFlagResourceId =>
            string.IsNullOrEmpty(PartnerNatlId) ? "missing" : PartnerNatlId.ToLower();

        /// <summary>
        /// A value that is empty or lacks "wtatennis" (case-sensitive) is treated as relative and
        /// prefixed with the site URL and a slash, so "draws/123" becomes SelriTraUrl +
        /// "/draws/123". An empty value yields the base URL followed by a slash.
        /// </summary>
        public string ScRelativeUrlSinglesDrawArchiveUri =>
            string.IsNullOrEmpty(ScRelativeUrlSinglesDrawArchive) ||
            !ScRelativeUrlSinglesDrawArchive.Contains("wtatennis")
                ? App.CurrentSettings.SelriTraUrl + "/" + ScRelativeUrlSinglesDrawArchive
                : ScRelativeUrlSinglesDrawArchive;

        /// <summary>
        /// Uses the same rule as the singles draw link.
        /// </summary>
        public string ScRelativeUrlDoublesDrawArchiveUri =>
            string.IsNullOrEmpty(ScRelativeUrlDoublesDrawArchive) ||
            !ScRelativeUrlDoublesDrawArchive.Contains("wtatennis")
                ? App.CurrentSettings.SelriTraUrl + "/" + ScRelativeUrlDoublesDrawArchive
                : ScRelativeUrlDoublesDrawArchive;

        /// <summary>
        /// Uses the same rule as the singles draw link.
        /// </summary>
        public string ScRelativeUrlTournamentScoreCentreArchiveUri =>
            string.IsNullOrEmpty(ScRelativeUrlTournamentScoreCentreArchive) ||
            !ScRelativeUrlTournamentScoreCentreArchive.Contains("wtatennis")
                ? App.CurrentSettings.SelriTraUrl + "/" + ScRelativeUrlTournamentScoreCentreArchive
                : ScRelativeUrlTournamentScoreCentreArchive;
    }
}
