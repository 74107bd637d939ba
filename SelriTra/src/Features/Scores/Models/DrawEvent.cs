/*
 * Holds one event's draw details, where two read-only properties build currency strings from
 * CurrSymbol and a nullable amount.
 */
using System;

namespace SelriTra.Features.Scores.Models
{
    public class DrawEvent
    {
        public string Location { get; set; }
        public string DrawPdfUrl { get; set; }
        public EventRound EventDrawCurrentRound { get; set; }
        public short EventYear { get; set; }
        public string EventId { get; set; }
        public string EventType { get; set; }
        public string EventTypeCode { get; set; }
        public string EventDisplayName { get; set; }
        public string EventName { get; set; }
        public string EventTitle { get; set; }
        public string EventCity { get; set; }
        public string EventCountry { get; set; }
        public string EventLocation { get; set; }
        public DateTime? EventDate { get; set; }
        public DateTime? PlayEndDate { get; set; }
        public string Surface { get; set; }
        public int? Prize { get; set; }
        public int? TotFinclCommit { get; set; }

        /// <summary>
        /// N0 groups digits with no decimals in the current culture: TotFinclCommit 1234567 with
        /// CurrSymbol "$" gives "$1,234,567" under a comma-grouping culture. A null amount leaves
        /// only the symbol, and a null symbol leaves only the number.
        /// </summary>
        public string TotFinclCommitFormatted =>  $"{CurrSymbol}" +  $"{TotFinclCommit:N0}";
        /// <summary>
        /// Builds its string from Prize by the same rule as TotFinclCommitFormatted.
        /// </summary>
        public string PrizeFormatted =>  $"{CurrSymbol}" +  $"{Prize:N0}";
        public string CurrSymbol { get; set; }
        public Int16? SglDrawSize { get; set; }
        public Int16? DblDrawSize { get; set; }
        public bool DisplayHtmlDraw { get; set; }
        public bool DisplayPdfDraw { get; set; }
    }
}
