/*
 * Rewrites HTML before it is shown in a web view. ReplaceHtmlTags upgrades "http:" to "https:",
 * adds a viewport meta tag after "<head>", and injects a light or dark stylesheet chosen by
 * App.HasDarkTheme. AddStringAfterString places that stylesheet inside the first existing
 * "<style>" block, or in a new block at the front. It fills the stylesheet's blank body font size
 * with a value from SetFontSizes, which reads AppConfig.PreferredFont. The EmbeddedHtmlStyle
 * extension forwards to the same method.
 */
using SelriTra.Features.Config;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public static class EmbeddedHtmlStyleExtention
    {
        public static string EmbeddedHtmlStyle(this string html)
        {
            return ExtendedWebView.ReplaceHtmlTags(html);
        }
    }

    public class ExtendedWebView : WebView
    {
        /// <summary>
        /// The body font-size is left as a bare "px" so AddStringAfterString can substitute a size
        /// from SetFontSizes.
        /// </summary>
        private const string MetaHtmlString = "body {font-family: Arial, sans-serif !important; font-size: px !important; color:#373737;}" +
                                              "img {width: 100% !important; height: auto !important;}" +
                                              "h1 {font-size: 32px  !important;}" +
                                              "iframe:not([id*=\"twitter\"]) {width: 100% !important; height: auto !important;}" +
                                              "table {border: none; border-bottom: 1px solid #c7c8c8; width: 100% !important}" +
                                              "table tr td {border: none;}" +
                                              "table tbody tr:nth-child(2n) {background-color: #f7f7f7}";

        private const string DarkMetaHtmlString =
            "body {font-family: Arial, sans-serif !important; font-size: px !important; color:#ffffff; " +
            "background-color:#051224;}" +
            "h1 {font-size: 32px  !important;}" +
            "img {width: 100% !important; height: auto !important;}" +
            "iframe:not([id*=\"twitter\"]) {width: 100% !important; height: auto !important;}" +
            "table {border: none; border-bottom: 1px solid #c7c8c8; width: 100% !important}" +
            "table tr td {border: none;}" +
            "table tbody tr:nth-child(2n) {background-color: #1f314b !important;}";

        public static string ReplaceHtmlTags(string htmlString)
        {
            // Null or empty input yields an empty string rather than a bare stylesheet.
            if (string.IsNullOrEmpty(htmlString))
                return string.Empty;

            // Every "http:" in the text is rewritten, and the viewport tag is added only where a
            // literal lowercase "<head>" appears.
            var src = htmlString.Replace("http:", "https:")
                              .Replace("<head>", "<head><meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1' />");

            src = App.HasDarkTheme ? AddStringAfterString(src, "<style>", DarkMetaHtmlString) 
                                   : AddStringAfterString(src, "<style>", MetaHtmlString);
            
            return src;
        }

        private static string AddStringAfterString(string sourceString, string startString, string addedString)
        {
            var containsStartString = sourceString.Contains(startString);

            // Both stylesheets share the same prefix, so fontSizeIndexPart1 is 59 and length is 4.
            // The substring spans indices 59 to 62, giving " px " with its spaces.
            var fontSizeIndexPart1 = addedString.IndexOf("font-size:") + "font-size:".Length;
            var length = 63 - fontSizeIndexPart1;
            var sizes = addedString.Substring(fontSizeIndexPart1, length);

            // Without a "<style>" tag, the CSS goes in a new block at position 0. The size then
            // depends on the platform: on iOS, Default becomes 46px; elsewhere it becomes 16px.
            if (!containsStartString)
            {
                sourceString = sourceString.Insert(0, "<style>" + addedString + "</style>");

                if (Device.RuntimePlatform == "iOS")
                {
                    sourceString = sourceString.Replace(sizes, SetFontSizes(false));
                }
                else
                {
                    sourceString = sourceString.Replace(sizes, SetFontSizes(true));
                }
                return sourceString;
            }

            // With a "<style>" tag present, the size is always taken from the smaller set. The
            // stylesheet is inserted right after the first ordinal match of that tag.
            addedString = addedString.Replace(sizes, SetFontSizes(true));
            var insertPoint = sourceString.IndexOf(startString, System.StringComparison.Ordinal) + startString.Length;
            return sourceString.Insert(insertPoint, addedString);
        }

        public static string SetFontSizes(bool containsStartAndEndString)
        {
            string fontSize=string.Empty;
            switch (AppConfig.PreferredFont)
            {
                case PreferredFont.Default:
                    fontSize = containsStartAndEndString ? "16px" : "46px";
                    break;
                case PreferredFont.Large:
                    fontSize = containsStartAndEndString ? "20px" : "50px";
                    break;
                case PreferredFont.Largest:
                    fontSize = containsStartAndEndString ? "22px" : "52px";
                    break;
                // A PreferredFont value not listed above returns an empty string, which leaves
                // font-size without a value.
                default: break;
            }
            return fontSize;
        }
    }
}
