/*
 * Looks up localized strings in this assembly's AppResources resource set, using the culture
 * reported by CrossMultilingual, for XAML through ProvideValue and for code through Translate.
 * Both share one lazily created ResourceManager and fall back to the key itself when no entry
 * exists.
 */
using System.Reflection;
using System.Resources;
using Plugin.Multilingual;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Localization
{
    /// <summary>
    /// Lets the markup's unnamed argument set Text.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        private const string ResourceId = "SelriTra.Features.Localization.AppResources";

        // Lazy singleton
        private static readonly Lazy<ResourceManager> Resmgr = new Lazy<ResourceManager>(() =>
            new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        public string? Text { get; set; }
        public IValueConverter? Converter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text is null)
                return string.Empty;

            var cultureInfo = CrossMultilingual.Current.CurrentCultureInfo;
            // A missing key yields null, so the key itself is shown; an empty resource value is
            // kept here, unlike in Translate.
            var translation = Resmgr.Value.GetString(Text, cultureInfo) ?? Text;

            // The converter receives CultureInfo.CurrentCulture, which may differ from the culture
            // used for the lookup.
            if (Converter != null)
                translation = Converter.Convert(translation, typeof(string), null, CultureInfo.CurrentCulture)?.ToString() ?? translation;

            return translation;
        }

        // Direct method for use in code (e.g. label.Text = TranslateExtension.Translate("Key"))
        public static string Translate(string? text)
        {
            if (text is null)
                return string.Empty;

            var cultureInfo = CrossMultilingual.Current.CurrentCultureInfo;
            var translation = Resmgr.Value.GetString(text, cultureInfo);

            if (string.IsNullOrEmpty(translation))
                translation = text;

            return translation;
        }
    }
}
