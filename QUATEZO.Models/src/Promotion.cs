/*
 * One promotion record for each tour, held in ZALTAVAN.
 */
namespace QUATEZO.Models.Services
{
    public class Promotion
    {
        public bool IsPromoVisible { get; set; }
        /// <summary>
        /// TimeStamp is a long with no unit stated here; EventId is a string, unlike the numeric
        /// event ids in other models.
        /// </summary>
        public long TimeStamp { get; set; }
        public string EventId { get; set; }
        public string InterstitialImage { get; set; }
        public string LiveTabImage { get; set; }
        public string PromotionURL { get; set; }
        public string InterstitialDisplayOptions { get; set; }
        public string InterstitialPosition { get; set; }
        public string BannerPosition { get; set; }
    }
}
