/*
 * One past title entry, listed by year in TournamentPastChampion.Years. It holds a player and an
 * optional partner by id, names and national id, plus relative links to profiles and draw
 * archives.
 */
using System;

namespace QUATEZO.Models.Services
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

        /// <summary>
        /// Nullable, so an entry can lack a date, while EventYear, a plain short, defaults to 0
        /// when unset.
        /// </summary>
        public DateTime? EventDate { get; set; }

        public string TeamTitleTeamName { get; set; }

        /// <summary>
        /// Stored flag, not computed from PartnerId or the partner name fields.
        /// </summary>
        public bool HasPartner { get; set; }

        public string PlayerName { get; set; }

        public string PartnerName { get; set; }

        public string PlayerEventCountryFlagResourceId { get; set; }

        public string PartnerEventCountryFlagResourceId { get; set; }

        /// <summary>
        /// The ...Uri properties are separate stored strings; nothing here derives them from the
        /// matching ScRelativeUrl values.
        /// </summary>
        public string ScRelativeUrlSinglesDrawArchiveUri { get; set; }

        public string ScRelativeUrlDoublesDrawArchiveUri { get; set; }

        public string ScRelativeUrlTournamentScoreCentreArchiveUri { get; set; }
    }
}
