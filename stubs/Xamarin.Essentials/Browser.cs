// Stand-in for Xamarin.Essentials.Browser, Launcher and Share (the served package's netstandard build throws).
// There is no phone screen to hand the link to, so each prints what the phone would open, one line on stdout:
//   [browser] URL   [launcher] URI   [share] TITLE: SUBJECT TEXT URI
// Launcher knows the apps of a stock phone (web browser, store, mail, phone, sms, maps); opening a URI
// no app handles fails, as it does on the phone.
// Failures (a malformed URI, no app) fault the returned task, as an awaited open would fail on the phone.
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, null);
        public static async Task OpenAsync(string uri, BrowserLaunchOptions options) => await OpenAsync(new Uri(uri), options);

        public static async Task OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            Console.Out.WriteLine("[browser] " + uri.OriginalString);
        }
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public Color PreferredToolbarColor { get; set; }
        public Color PreferredControlColor { get; set; }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public enum BrowserTitleMode
    {
        Show
    }

    public static class Launcher
    {
        static readonly string[] phoneSchemes = { "http", "https", "market", "mailto", "tel", "sms", "geo" };

        public static async Task<bool> CanOpenAsync(string uri) => CanOpen(new Uri(uri));

        public static async Task OpenAsync(string uri) => await OpenAsync(new Uri(uri));

        public static async Task OpenAsync(Uri uri)
        {
            if (!CanOpen(uri))
                throw new InvalidOperationException($"No app on this phone opens {uri.Scheme}: links.");
            Console.Out.WriteLine("[launcher] " + uri.OriginalString);
        }

        static bool CanOpen(Uri uri) => phoneSchemes.Contains(uri.Scheme, StringComparer.OrdinalIgnoreCase);
    }

    public static class Share
    {
        public static async Task RequestAsync(ShareTextRequest request)
        {
            var content = new[] { request.Subject, request.Text, request.Uri }.Where(s => !string.IsNullOrEmpty(s));
            Console.Out.WriteLine($"[share] {request.Title}: {string.Join(" ", content)}");
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }
}
