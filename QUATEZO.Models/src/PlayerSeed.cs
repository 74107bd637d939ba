/*
 * One seeded entry in a draw. It holds a player and an optional partner with names, ids and
 * relative profile and activity links, plus results for the event.
 */
namespace QUATEZO.Models.Services
{
    public class PlayerSeed
    {
        /// <summary>
        /// DrawPosition is a plain short defaulting to 0, while Rank is nullable, so an unranked
        /// entry can hold null.
        /// </summary>
        public short DrawPosition { get; set; }
        public short? Rank { get; set; }
        public string PlayerId { get; set; }
        public string PlayerLastName { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerNatlId { get; set; }
        public string ScRelativeUrlPlayerProfile { get; set; }
        public string ScRelativeUrlPlayerActivitySingles { get; set; }
        public string ScRelativeUrlPlayerActivityDoubles { get; set; }
        public string PartnerId { get; set; }
        public string PartnerLastName { get; set; }
        public string PartnerFirstName { get; set; }
        public string PartnerNatlId { get; set; }
        public string PartnerScRelativeUrlPlayerProfile { get; set; }
        public string ScRelativeUrlPartnerActivitySingles { get; set; }
        public string ScRelativeUrlPartnerActivityDoubles { get; set; }
        /// <summary>
        /// EventWins and EventLosses are stored counts; WinLossStr is a separate string and is not
        /// built from them here.
        /// </summary>
        public int EventWins { get; set; }
        public int EventLosses { get; set; }
        public string BestResultsFormatted { get; set; }
        public bool HasPartner { get; set; }
        public string PlayerName { get; set; }
        public string PartnerName { get; set; }
        public string WinLossStr { get; set; }
        public string PlayerEventCountryFlagResourceId { get; set; }
        public string PartnerEventCountryFlagResourceId { get; set; }
        /// <summary>
        /// Stored beside BestResultsFormatted; neither string is derived from the other in this
        /// class.
        /// </summary>
        public string BestResultSpaceFormatted { get; set; }
    }
}
