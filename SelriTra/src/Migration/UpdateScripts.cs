/*
 * Migrates stored settings. MigrateConfigurations runs its single step, which moves a language
 * code kept under a standalone preferences key into the repository-held ApplicationConfiguration.
 */
using QUATEZO.Models.Configs;
using QUATEZO.Models.Enums;
using QUATEZO.Services.Repositories;
using SelriTra.Injection;
using Xamarin.Essentials;

namespace SelriTra.Migration
{
    public static class UpdateScripts
    {
        public static void MigrateConfigurations()
        {
            MigratePreferredLanguageConfiguration();
        }

        /// <summary>
        /// We migrate the data from the old PreferredLanguage key
        /// </summary>
        private static void MigratePreferredLanguageConfiguration()
        {
            var oldPreferredLanguage = "PreferredLanguage";

            if (Preferences.ContainsKey(oldPreferredLanguage))
            {
                var oldValue = Preferences.Get(oldPreferredLanguage, "Default");

                // Example: "es-ES" maps to Spanish; any unlisted string, such as "fr-FR", falls to
                // Default just as "Default" does.
                var newValue = oldValue switch
                {
                    "en-US" => PreferredLanguage.English,
                    "es-ES" => PreferredLanguage.Spanish,
                    "Default" => PreferredLanguage.Default,
                    _ => PreferredLanguage.Default,
                };

                // Resolving here requires ServiceLocator.Container to be set before migration
                // runs.
                IPreferencesRepository preferencesRepository = ServiceLocator.Container.Get<IPreferencesRepository>();
                var app = preferencesRepository.Get<ApplicationConfiguration>();

                // Writes only when the value differs, so an already matching configuration is not
                // saved again.
                if (app.PreferredLanguage.Equals(newValue) == false)
                {
                    app.PreferredLanguage = newValue;

                    preferencesRepository.Set(app);
                }

                // The old key is removed whether or not anything was saved, so later calls find no
                // key and do nothing.
                Preferences.Remove(oldPreferredLanguage);
            }
        }
    }
}
