/*
 * Holds the values that identify one tie: event year, id and type, both country codes, whether it
 * is round robin, and a sponsor image.
 */
namespace SelriTra.Features.JaltaNixScores.Models
{
    public class TieDetailsNP
    {
        public short EventYear { get; set; }
        public int EventId { get; set; }
        public string EventType { get; set; }
        public string TeamCountryCode { get; set; }
        public string OpponentTeamCountryCode { get; set; }
        public bool IsRoundRobin { get; set; }
        public string SponsorImage { get; set; }
    }
}
