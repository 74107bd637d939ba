/*
 * Plain data naming an event by id and year, with its scores-logo and sponsor-logo URLs.
 */
namespace SelriTra.Features.Scores.Models
{
    public class TournamentScoresDetails
    {
        public int EventId { get; set; }
        public int EventYear { get; set; }
        public string TournamentScoresLogoUrl { get; set; }
        public string SponsorLogoUrl { get; set; }
    }
}
