/*
 * One side of a head-to-head comparison, listed in Head2HeadStatsResponse.Data. It holds a player
 * and an optional partner, each with name and country fields, plus profile and record figures.
 * Most numeric fields are nullable, so a missing value stays null rather than zero; SglCareerWon
 * and SglCareerLost are plain short and default to 0. Several facts appear twice, once as a raw
 * number and once as a preformatted string, such as HeightCm and HeightInCm, WeightKg and
 * WeightInKg, CareerPrizeMoney and CareerPrizeMoneyFormatted.
 */
using System;

namespace QUATEZO.Models.Services
{
    public class Head2HeadPlayerStats
    {
        public string PlayerId { get; set; }

        public string PartnerId { get; set; }

        public string PlayerFirstName { get; set; }

        public string PlayerLastName { get; set; }

        public string PlayerCountryCode { get; set; }

        public string PlayerCountryName { get; set; }

        public string PartnerFirstName { get; set; }

        public string PartnerLastName { get; set; }

        public string PartnerCountryCode { get; set; }

        public string PartnerCountryName { get; set; }

        public short? Record { get; set; }

        public string RecordWinPercentage { get; set; }

        public int? Ranking { get; set; }

        public short? Age { get; set; }

        public DateTime? BirthDate { get; set; }

        public string BirthPlace { get; set; }

        public string BirthCity { get; set; }

        public string Residence { get; set; }

        public short? HeightCm { get; set; }

        public short? WeightKg { get; set; }

        public short? HeightIn { get; set; }

        public string HeightFt { get; set; }

        public short? WeightLb { get; set; }

        public string PlayHand { get; set; }

        /// <summary>
        /// Nested object that is null unless assigned, so reading its Description needs a null
        /// check such as BackHand?.Description.
        /// </summary>
        public BackHandDescription BackHand { get; set; }

        public short? ProYear { get; set; }
        public short? YearToDateWins { get; set; }

        public short? YearToDateLosses { get; set; }

        public short? YearToDateTitles { get; set; }

        public short? CareerTitles { get; set; }

        public string CareerPrizeMoneyFormatted { get; set; }

        /// <summary>
        /// Nullable int, so it holds whole amounts up to 2,147,483,647; the formatted string above
        /// is stored separately and is not derived from this value here.
        /// </summary>
        public int? CareerPrizeMoney { get; set; }

        public short SglCareerWon { get; set; }

        public short SglCareerLost { get; set; }

        public string PlayingHand { get; set; }

        public string YTDWinLoss { get; set; }

        public string CareerWinLoss { get; set; }

        public string HeightInCm { get; set; }

        public string WeightInKg { get; set; }

        public string WeightInLb { get; set; }

        public string PlayerName { get; set; }

        public string PartnerName { get; set; }

        public string PlayerDoublesFirstNameInitial { get; set; }

        public string PartnerDoublesFirstNameInitial { get; set; }

        /// <summary>
        /// Stored flag set independently of PartnerId; nothing in this class keeps the two in step.
        /// </summary>
        public bool HasPartner { get; set; }

        public string PlayerEventCountryFlagResourceId { get; set; }

        public string PartnerEventCountryFlagResourceId { get; set; }
    }
}
