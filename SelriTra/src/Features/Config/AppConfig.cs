/*
 * Persists user and device settings as device-local key/value pairs through
 * Xamarin.Essentials.Preferences, with one static property per setting. Every get and set goes
 * straight to the store with no caching, so values survive app restarts. Each key is the
 * property's own name via nameof, so renaming a property makes it read its default again and
 * leaves the old value under the old key. Enums are stored either by member name or by integer
 * value, as noted on each of those properties.
 */
using System;
using SelriTra.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Config
{
    public class AppConfig
    {
        public static int OnboardingStatus
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(OnboardingStatus), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(OnboardingStatus), value);
        }

        public static bool HasRegisteredForRemoteNotifications
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(HasRegisteredForRemoteNotifications), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(HasRegisteredForRemoteNotifications), value);
        }

        public static int MyFeedStatus
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(MyFeedStatus), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(MyFeedStatus), value);
        }

        public static bool IsReaderView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsReaderView), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsReaderView), value);
        }

        public static bool IsHighContrastView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsHighContrastView), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsHighContrastView), value);
        }

        public static bool IsBreakingNewsStatus
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsBreakingNewsStatus), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsBreakingNewsStatus), value);
        }

        public static bool IsLocalTimeZoneStatus
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsLocalTimeZoneStatus), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsLocalTimeZoneStatus), value);
        }

        public static int CurrectAssociatationType
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(CurrectAssociatationType), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(CurrectAssociatationType), value);
        }

        /// <summary>
        /// Stored as the member name string rather than an integer, so reordering or renumbering
        /// the enum does not change what is read back.
        /// </summary>
        public static PreferredLanguage PreferredLanguage
        {
            get
            {
                // With no stored key the read falls back to the name of SystemDefault; if the
                // stored text names no member, TryParse fails, its result is ignored and
                // selectedtheme stays at the enum's zero value.
                Enum.TryParse(Xamarin.Essentials.Preferences.Get(nameof(PreferredLanguage), PreferredLanguage.SystemDefault.ToString()), out PreferredLanguage selectedtheme);

                return selectedtheme;
            }

            set => Xamarin.Essentials.Preferences.Set(nameof(PreferredLanguage), value.ToString());
        }

        public static PreferredTheme PreferredTheme
        {
            // Stored as the underlying int, so a missing key yields the member whose value is 0,
            // and renumbering PreferredTheme would change what an existing stored value maps to.
            get => (PreferredTheme)Xamarin.Essentials.Preferences.Get(nameof(PreferredTheme), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(PreferredTheme), (int)value);
        }

        public static PreferredFont PreferredFont
        {
            get => (PreferredFont)Xamarin.Essentials.Preferences.Get(nameof(PreferredFont), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(PreferredFont), (int)value);
        }

        public static bool IsAcceptPolicies
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsAcceptPolicies), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsAcceptPolicies), value);
        }

        public static bool ClearAppCache2
        {
            // Unlike the other flags this one reads true when never set, so a fresh install reads
            // true until false is stored.
            get => Xamarin.Essentials.Preferences.Get(nameof(ClearAppCache2), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(ClearAppCache2), value);
        }

        public static DateTime LatestCheckUpdateDateTime
        {
            // With no stored value the getter returns a fixed DateTime built here, not
            // DateTime.MinValue.
            get => Xamarin.Essentials.Preferences.Get(nameof(LatestCheckUpdateDateTime), new DateTime(2000, 1, 1, 0, 0, 0));
            set => Xamarin.Essentials.Preferences.Set(nameof(LatestCheckUpdateDateTime), value);
        }

        public static bool IsASmallDevice
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsASmallDevice), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsASmallDevice), value);
        }
    }
}
