/*
 * Holds one player's (or one side's) head-to-head statistics, bound from the Data array of
 * Head2HeadStatsResponse. Raw numbers are nullable and stay null when absent. The computed
 * properties turn them into display text, map the hand code to words, and derive name initials and
 * flag resource names.
 */
using System;
namespace SelriTra.Features.Head2Head.Models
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
        public string BirthPlace { get; set;}
        public string BirthCity { get; set; }
        public string Residence { get; set; }
        public short? HeightCm { get; set; }
        public short? WeightKg { get; set; }
        public short? HeightIn { get; set; }
        public string HeightFt { get; set; }
        public short? WeightLb { get; set; }
        public string PlayHand { get; set; }
        public BackHandDescription BackHand { get; set; }
        public short? ProYear { get; set; }
        public short? YearToDateWins { get; set; }
        public short? YearToDateLosses { get; set; }
        public short? YearToDateTitles { get; set; }
        public short? CareerTitles { get; set; }
        public string CareerPrizeMoneyFormatted { get; set; }
        public int? CareerPrizeMoney { get; set; }
        public short SglCareerWon { get; set; }
        public short SglCareerLost { get; set; }
        public string PlayingHand
        {
            get
            {
                // Only uppercase "R", "L" or "A" are recognised; null, lowercase or any other code
                // gives "Unknown".
                switch (PlayHand)
                {
                    case "R":
                        return "Right-Handed";
                    case "L":
                        return "Left-Handed";
                    case "A":
                        return "Ambidextrous";
                    default:
                        return "Unknown";
                }
            }
        }
        /// <summary>
        /// A null wins value gives null text, so the result is the losses text alone (or null).
        /// Otherwise 12 and 5 give "12/5", and 12 with null losses gives "12/".
        /// </summary>
        public string YTDWinLoss => string.IsNullOrEmpty(YearToDateWins?.ToString()) ? YearToDateLosses?.ToString() : (YearToDateWins + "/" + YearToDateLosses);
        /// <summary>
        /// Always yields "won/lost", because a short's text is never empty; for example, 300 and
        /// 120 give "300/120".
        /// </summary>
        public string CareerWinLoss => string.IsNullOrEmpty(SglCareerWon.ToString()) ? SglCareerLost.ToString() : (SglCareerWon + "/" + SglCareerLost);
        /// <summary>
        /// A null height concatenates as empty, giving " ( cm) ". The leading and trailing spaces
        /// are part of the value.
        /// </summary>
        public string HeightInCm => " (" + HeightCm + " cm) ";
        public string WeightInKg => " (" + WeightKg + " kg) ";
        public string WeightInLb => WeightLb + " lbs";
        public string PlayerName => PlayerFirstName + " " + PlayerLastName;
        public string PartnerName => PartnerFirstName + " " + PartnerLastName;
        /// <summary>
        /// Uses the first character of the first name plus a period and space, so "Rafael" gives
        /// "R. ".
        /// </summary>
        public string PlayerDoublesFirstNameInitial => $"{PlayerFirstName[0]}. ";
        /// <summary>
        /// Returns an empty string when there is no partner id, so no partner initial is shown;
        /// otherwise the partner's first initial is formatted the same way.
        /// </summary>
        public string PartnerDoublesFirstNameInitial => string.IsNullOrEmpty(PartnerId) ? "" : $"{PartnerFirstName[0]}. ";
        public bool HasPartner => !string.IsNullOrEmpty(PartnerId);
        /// <summary>
        /// Returns the country code lowercased for use as a resource name, so "ESP" becomes "esp".
        /// A null or empty code falls back to "missing".
        /// </summary>
        public string PlayerEventCountryFlagResourceId => string.IsNullOrEmpty(PlayerCountryCode) ? "missing" : PlayerCountryCode.ToLower();
        public string PartnerEventCountryFlagResourceId => string.IsNullOrEmpty(PartnerCountryCode) ? "missing" : PartnerCountryCode.ToLower();
    }
}
