/*
 * Holds the user's settings as plain get/set properties with no logic of their own; a new instance
 * has every flag false, each enum at its first member and LatestCheckUpdateDateTime at
 * DateTime.MinValue.
 */
using System;
using QUATEZO.Models.Enums;

namespace QUATEZO.Models.Configs
{
    /// <summary>
    /// The user's stored preferences, saved as one JSON entry by the preferences repository.
    /// </summary>
    public class ApplicationConfiguration
    {
        public PreferredLanguage PreferredLanguage { get; set; }
        public PreferredFont PreferredFont { get; set; }
        public PreferredTheme PreferredTheme { get; set; }
        public bool IsReaderView { get; set; }
        public bool HasRegisteredForRemoteNotifications { get; set; }
        /// <summary>
        /// Stays at DateTime.MinValue until set, which is earlier than any real check time.
        /// </summary>
        public DateTime LatestCheckUpdateDateTime { get; set; }
        public bool IsPoliciesAccepted { get; set; }
        public bool IsLocalTimeZoneStatus { get; set; }
        public AssociationType CurrectAssociatationType { get; set; }
        public bool IsHighContrastView { get; set; }
        public bool IsBreakingNewsStatus { get; set; }
    }
}
