/*
 * Forwards promotion box and interstitial events to the injected tracker. Each method sends a
 * fixed event name and puts the caller's screen name under a "screenName" parameter. Boxes report
 * display and click; interstitials also report close.
 */
using QUATEZO.Base.Logs;

namespace SelriTra.Services
{
    public class PromotionTracker : IPromotionTracker
    {
        private readonly ITracker _tracker;

        public PromotionTracker(ITracker tracker)
        {
            _tracker = tracker;
        }

        public void TrackPromotionBoxDisplayed(string sourceAnalyticsScreenName)
        {
            _tracker.TrackEvent("Promotion_Box_Displayed", "screenName", sourceAnalyticsScreenName);
        }

        public void TrackPromotionBoxClicked(string sourceAnalyticsScreenName)
        {
            _tracker.TrackEvent("Promotion_Box_Clicked", "screenName", sourceAnalyticsScreenName);
        }

        public void TrackInterstitialPromotionDisplayed(string sourceAnalyticsScreenName)
        {
            _tracker.TrackEvent("Promotion_Interstitial_Displayed", "screenName", sourceAnalyticsScreenName);
        }

        public void TrackInterstitialPromotionClosed(string sourceAnalyticsScreenName)
        {
            _tracker.TrackEvent("Promotion_Interstitial_Closed", "screenName", sourceAnalyticsScreenName);
        }

        public void TrackInterstitialPromotionClicked(string sourceAnalyticsScreenName)
        {
            _tracker.TrackEvent("Promotion_Interstitial_Clicked", "screenName", sourceAnalyticsScreenName);
        }
    }
}
