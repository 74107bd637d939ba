// Stand-in for Xamarin.Essentials.VersionTracking (the served package's netstandard build throws).
// The installed version is the APP_VERSION environment variable, "1.0.0" when unset; it is read on
// each call, so a test or the host can simulate an update by changing it.
using System;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        // The versions launched so far, oldest first, kept in Preferences as "v1|v2|...".
        const string VersionsKey = "Xamarin.Essentials.VersionTracking.Versions";

        public static string CurrentVersion => Environment.GetEnvironmentVariable("APP_VERSION") is string v && v.Length > 0 ? v : "1.0.0";

        public static void Track()
        {
            var versions = Preferences.Get(VersionsKey, string.Empty);
            if (Array.IndexOf(versions.Split('|'), CurrentVersion) < 0)
                Preferences.Set(VersionsKey, versions.Length == 0 ? CurrentVersion : versions + "|" + CurrentVersion);
        }
    }
}
