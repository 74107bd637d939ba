namespace SelriTra.Services
{
    /// <summary>
    /// Promotion analytics, each event tagged with the source screen.
    /// </summary>
    public interface IPromotionTracker
    {
        void TrackPromotionBoxDisplayed(string sourceAnalyticsScreenName);
        void TrackPromotionBoxClicked(string sourceAnalyticsScreenName);
        void TrackInterstitialPromotionDisplayed(string sourceAnalyticsScreenName);
        void TrackInterstitialPromotionClosed(string sourceAnalyticsScreenName);
        void TrackInterstitialPromotionClicked(string sourceAnalyticsScreenName);
    }
}
