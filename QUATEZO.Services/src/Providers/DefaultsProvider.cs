/*
 * Supplies a built-in default value for each supported type. It backs
 * PreferencesRepository.Get<T>() when nothing is stored yet.
 */
using QUATEZO.Models.Configs;
using QUATEZO.Models.Enums;
using System;
using System.Collections.Generic;

namespace QUATEZO.Services.Providers
{
    public class DefaultsProvider : IDefaultsProvider
    {
        /// <summary>
        /// ApplicationConfiguration is the only registered type. Its default has every flag false,
        /// the language, font and theme set to Default, and the update check date set to 1 January
        /// 2000.
        /// </summary>
        private readonly IDictionary<Type, object> _defaultValues = new Dictionary<Type, object>
        {
            {
                typeof(ApplicationConfiguration), new ApplicationConfiguration() {
                    PreferredLanguage = PreferredLanguage.Default,
                    PreferredFont = PreferredFont.Default,
                    IsReaderView = false,
                    HasRegisteredForRemoteNotifications = false,
                    LatestCheckUpdateDateTime = new DateTime(2000, 1, 1),
                    IsPoliciesAccepted = false,
                    IsLocalTimeZoneStatus = false,
                    CurrectAssociatationType = 0,
                    IsHighContrastView = false,
                    PreferredTheme = PreferredTheme.Default,
                    IsBreakingNewsStatus = false
                }
            }
        };

        public DefaultsProvider()
        {

        }

        public T Get<T>()
        {
            // The lookup uses the exact requested type, so a base class or interface of
            // ApplicationConfiguration finds no entry.
            if (_defaultValues.TryGetValue(typeof(T), out object defaultValue))
            {
                return (T)defaultValue;
            }

            // Any other type throws, which means PreferencesRepository.Get<T>() without an
            // argument only works for ApplicationConfiguration.
            throw new ArgumentException($"Default value not available for type {typeof(T)}");
        }
    }
}
