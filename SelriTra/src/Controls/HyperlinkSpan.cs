/*
 * An underlined span whose tap opens Url through Xamarin.Essentials' Browser; Url is read at tap
 * time, so a later change to it applies to the next tap.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A span of text that opens its Url in the browser when tapped.
    /// </summary>
    public class HyperlinkSpan : Span
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(HyperlinkSpan), null);

        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }

        public HyperlinkSpan()
        {
            TextDecorations = TextDecorations.Underline;
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    // A null or empty Url makes the tap do nothing.
                    if (!string.IsNullOrEmpty(Url))
                        await Browser.OpenAsync(Url);
                })
            });
        }
    }
}
