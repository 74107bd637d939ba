/*
 * Sponsor images and links for five ranking lists: singles, doubles, singles race, next-gen race
 * and doubles race. Each list has a light image, a dark image and a sponsor link, fifteen strings
 * in all, each null until assigned. Held by Sponsors, which pre-creates it.
 */
namespace QUATEZO.Models.Services
{
    public class RankingsSponsor
    {
        public string SinglesImageLightMode { get; set; }
        public string SinglesImageDarkMode { get; set; }
        public string SinglesSponsorUrl { get; set; }
        public string DoublesImageLightMode { get; set; }
        public string DoublesImageDarkMode { get; set; }
        public string DoublesSponsorUrl { get; set; }
        public string SinglesRaceLightMode { get; set; }
        public string SinglesRaceImageDarkMode { get; set; }
        public string SinglesRaceSponsorUrl { get; set; }
        public string NextGenRaceLightMode { get; set; }
        public string NextGenRaceDarkMode { get; set; }
        public string NextGenRaceSponsorUrl { get; set; }
        public string DoublesRaceImageLightMode { get; set; }
        public string DoublesRaceImageDarkMode { get; set; }
        public string DoublesRaceSponsorUrl { get; set; }
    }
}
