/*
 * Per-tour sponsor groups held by ZALTAVAN. Every child is pre-created, so nested reads like
 * Sponsors.TourSponsor do not hit null unless a caller assigns null. Four properties share the
 * TourSponsor type.
 */
namespace QUATEZO.Models.Services
{
    public class Sponsors
    {
        public TimeSponsor TimeSponsor { get; set; } = new TimeSponsor();
        public TourSponsor TourSponsor { get; set; } = new TourSponsor();
        public TourSponsor ScoreSponsor { get; set; } = new TourSponsor();
        public TourSponsor MatchStatsSponsor { get; set; } = new TourSponsor();
        public TourSponsor Head2HeadSponsor { get; set; } = new TourSponsor();
        public RankingsSponsor RankingsSponsor { get; set; } = new RankingsSponsor();
        public PlayerSponsors PlayerSponsors { get; set; } = new PlayerSponsors();
        public LiveTVSponsor LiveTVSponsor { get; set; } = new LiveTVSponsor();
    }
}
