/*
 * Forwards app telemetry to Firebase Analytics (events and screen views) and to App Center Crashes
 * (errors). Each public tracking call queues its work with Task.Run and returns at once, so
 * callers never wait on the SDKs and do not see exceptions thrown inside the queued work. The
 * Firebase calls take MainActivity.Current as their context, so they depend on it being set when
 * the task runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using SelriTra.Abstractions;
using Firebase.Analytics;
using Microsoft.AppCenter.Crashes;


namespace SelriTra.Droid.Services
{
    public class TelemetryService : ITelemetryService
    {
        public void TrackEvent(string eventId, string paramName, string value)
        {
            // Wraps the single name/value pair so both overloads share one path to Firebase.
            TrackEvent(eventId, new Dictionary<string, string>() {{paramName, value}});
        }
        
        public void TrackEvent(string eventId, IDictionary<string, string> parameters)
        {
           Task.Run((() =>
            {
                var analytics = FirebaseAnalytics.GetInstance(MainActivity.Current);

                // With no parameters, the event is logged with a null bundle rather than an empty
                // one.
                if (parameters == null)
                {
                    analytics.LogEvent(eventId, null);
                    return;
                }

                var paramsBundle = new Bundle();
                // Each value is stored as a string parameter under its own key.
                foreach (var param in parameters)
                {
                    paramsBundle.PutString(param.Key, param.Value);
                }
                analytics.LogEvent(eventId, paramsBundle);
            }));
        }

        public void TrackException(Exception ex)
        {
            Task.Run((() =>
            {
                // The stack trace goes along as a text attachment named ErrorLog.txt alongside the
                // error report.
                var attach = ErrorAttachmentLog.AttachmentWithText(ex.StackTrace, "ErrorLog.txt");
                Crashes.TrackError(ex, null, attach);
            }));
        }

        public void TrackException(Exception ex, IDictionary<string, string> parameters)
        {
            Task.Run((() =>
            {
                // This overload sends the parameters as report properties but adds no attachment.
                Crashes.TrackError(ex, parameters);
            }));
        }

        public void TrackScreen(string screenName, string className)
        {
            Task.Run((() =>
            {
                var analytics = FirebaseAnalytics.GetInstance(MainActivity.Current);
                var screenBundle = new Bundle();
                // The screen view is logged as Firebase's ScreenView event, with the screen name
                // and class as its parameters.
                screenBundle.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
                screenBundle.PutString(FirebaseAnalytics.Param.ScreenClass, className);
                analytics.LogEvent(FirebaseAnalytics.Event.ScreenView, screenBundle);
            }));
        }

        public void SetStatusBarColor(bool hasLightStatusBar)
        {
        }

        public void FaceBookRequestTrackingAuthorization()
        {
        }
    }
}
