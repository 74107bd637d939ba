namespace SelriTra.Features.Localization
{
    public static class TranslateStringExtensions
    {
        /// <summary>
        /// The text of the resource named by this key, as TranslateExtension.Translate gives it.
        /// </summary>
        public static string Translate(this string text) => TranslateExtension.Translate(text);
    }
}
