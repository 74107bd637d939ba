/*
 * Declares analytics calls for events, screens and exceptions, where events and exceptions can
 * carry a dictionary of string parameters, plus a status-bar colour setter and a Facebook
 * tracking-authorization request.
 */
using System;
using System.Collections.Generic;

namespace SelriTra.Abstractions
{
    public interface ITelemetryService
    {
        void TrackEvent(string eventId, string paramName, string value);
        void TrackEvent(string eventId, IDictionary<string, string> parameters);
        void TrackScreen(string screenName, string className);

        void TrackException(Exception ex);
        void TrackException(Exception ex, IDictionary<string, string> parameters);

        void SetStatusBarColor(bool hasLightStatusBar);

        void FaceBookRequestTrackingAuthorization();

    }
}
