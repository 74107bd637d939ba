/*
 * Carries the values that identify one tie: the event year, id and type, both country codes, a
 * round-robin flag and a sponsor image.
 */
namespace SelriTra.Features.TeamEventScores.Models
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
