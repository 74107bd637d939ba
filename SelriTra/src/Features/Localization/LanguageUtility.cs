using SelriTra.Abstractions;
using SelriTra.Extensions;
using SelriTra.Features.Config;
using SelriTra.Models.Enums;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Features.Localization
{
    /// <summary>
    /// Reference: https://learn.microsoft.com/en-us/xamarin/xamarin-forms/app-fundamentals/localization?tabs=windows
    /// </summary>
    public static class LanguageUtility
    {
        public static void SetCulture()
        {
            // By setting Culture, the AppResources files are stitched together in AppResources.resx.cs
            // which respects the PreferredLanguage setting and then fallbacks to Device Locale in the way in which the default AppResources.resx is populated.
            PreferredLanguage preferredLanguage = AppConfig.PreferredLanguage;
            CultureInfo cultureInfo;

            // Attempt to respect the device language, but fallback to English if it is not en or es.
            if (preferredLanguage == PreferredLanguage.SystemDefault)
            {
                var deviceCultureInfo = Plugin.Multilingual.CrossMultilingual.Current.DeviceCultureInfo;
                // The comparison ignores case, and only the two-letter language is checked, so a
                // device culture with any region, such as es-MX, still counts as Spanish.
                if (string.Compare(deviceCultureInfo.TwoLetterISOLanguageName, "en", true) == 0 ||
                    string.Compare(deviceCultureInfo.TwoLetterISOLanguageName, "es", true) == 0)
                {
                    cultureInfo = deviceCultureInfo;
                }
                else
                {
                    // The false argument skips the user's system overrides, so number and date
                    // formatting use the culture's defaults.
                    cultureInfo = new CultureInfo(PreferredLanguage.English.GetStringValue(), false);
                }
            }
            else
            {
                // Just respect AppConfig.
                cultureInfo = new CultureInfo(preferredLanguage.GetStringValue(), false);
            }

            AppResources.Culture = cultureInfo;
            // GetCultureISOName reads this value, so it reports only what the last SetCulture call
            // chose.
            Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = cultureInfo;

            // Locale information is needed when we use this data for creating certain settings/storing device info/or to make backend calls based on locale.
            App.CurrentSettings.CurrentLanguage = cultureInfo.TwoLetterISOLanguageName.ToLower();

            // This sends the same lowercased code that is stored in CurrentSettings.
            DependencyService.Get<IAppSharedService>().AssociateUserWithLanguage(cultureInfo.TwoLetterISOLanguageName.ToLower());
        }

        /// <summary>
        /// Returns the current culture's two-letter language code.
        /// </summary>
        public static string GetCultureISOName()
        {
            return Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo.TwoLetterISOLanguageName;
        }
    }
}
