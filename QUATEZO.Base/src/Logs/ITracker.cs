/*
 * Analytics contract: events with one or many parameters, screen views, and a tracking
 * authorization request.
 */
using System.Collections.Generic;

namespace QUATEZO.Base.Logs
{
    public interface ITracker
    {
        void TrackEvent(string eventId, string paramName, string value);
        void TrackEvent(string eventId, IDictionary<string, string> parameters);
        void TrackScreen(string screenName, string className);
        void RequestTrackingAuthorization();
    }
}
