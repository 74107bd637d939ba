/*
 * Replaces the Android renderer for every Xamarin.Forms WebView. It configures the native control
 * for zooming, JavaScript and a wide viewport, and attaches a client that hands navigations
 * started by the page to another activity. When a page finishes loading, the client polls the
 * native content height and sizes the Forms element from it, using a divisor chosen by the stored
 * font preference. The renderer's IsDead flag is set on dispose and read by the client, so polling
 * and resizing stop once the renderer is gone.
 */
using System;
using Android.Content;
using QUATEZO.BrandedView;
using QUATEZO.Models.Configs;
using QUATEZO.Services.Repositories;
using Core.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms.Internals;
using ListView = Xamarin.Forms.ListView;
using Android.Webkit;
using SelriTra.Injection;
using Android.Net.Http;
using System.Threading.Tasks;
using QUATEZO.Models.Enums;
using SelriTra.ViewModels;

[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(ExtendedWebViewRenderer))]
namespace Core.Droid
{
    public class ExtendedWebViewRenderer : WebViewRenderer
    {
        Context _context;
        /// <summary>
        /// Set only by Dispose; ExtendedWebViewClient reads it to end its height polling and skip
        /// resizing.
        /// </summary>
        public bool IsDead = false;

        public ExtendedWebViewRenderer(Context context) : base(context)
        {
            _context = context;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // Built-in zoom with DisplayZoomControls off keeps pinch zoom but hides the
                // on-screen zoom buttons.
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = false;
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.Settings.JavaScriptEnabled = true;
                Control.Settings.LoadWithOverviewMode = true;
                Control.Settings.UseWideViewPort = true;
                Control.Settings.SetSupportMultipleWindows(true);
                // Native and Forms heights both start at 100; OnPageFinished later overwrites the
                // Forms HeightRequest.
                Control.SetMinimumHeight(100);

            }
            if (e.NewElement != null)
                e.NewElement.HeightRequest = 100;
            // The client is attached only on the first element assignment, so swapping elements
            // keeps the existing client.
            if (e.OldElement == null)
            {
                Control.SetWebViewClient(new ExtendedWebViewClient(this, _context));
            }
        }

        protected override void Dispose(bool disposing)
        {
            IsDead = true;
            base.Dispose(disposing);
        }
    }
    public class ExtendedWebViewClient : WebViewClient
    {
        private readonly ExtendedWebViewRenderer _renderer;
        Context _context;
        public ExtendedWebViewClient(ExtendedWebViewRenderer renderer, Context context)
        {
            _renderer = renderer;
            _context = context;
        }
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            // Each request goes to whatever activity handles ACTION_VIEW for its URL. Returning
            // true stops the WebView loading it itself, so with no matching activity the link does
            // nothing.
            var intent = new Intent(Intent.ActionView, request.Url);
            try
            {
                _context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
            }
            return true;
        }
        public override async void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            try
            {
                if (_renderer?.Element != null)
                {
                    // Polls up to 10 times, 100 ms apart, while the height is 0. A disposed
                    // renderer yields -1 and ends the loop at once. After ten misses the height
                    // can still be 0 and is used as is.
                    for (int i = 10; GetContentHeight(view) == 0 && i > 0; i--) { await Task.Delay(100); }
                    ApplicationConfiguration configuration = ServiceLocator.Container.Get<IPreferencesRepository>().Get<ApplicationConfiguration>();
                    // Checked again because the renderer may have been disposed during the awaits
                    // above.
                    if (!_renderer.IsDead)
                    {
                        // The divisor depends on the preferred font. A ContentHeight of 1200 gives
                        // 200 for QuatezoSize, 240 for SystemFontMedium and 300 for
                        // SystemFontLarge. Any other value leaves HeightRequest as it was.
                        switch (configuration.PreferredFont)
                        {
                            case PreferredFont.QuatezoSize:
                                _renderer.Element.HeightRequest = view.ContentHeight / 6;
                                break;
                            case PreferredFont.SystemFontMedium:
                                _renderer.Element.HeightRequest = view.ContentHeight / 5;
                                break;
                            case PreferredFont.SystemFontLarge:
                                _renderer.Element.HeightRequest = view.ContentHeight / 4;
                                break;
                        }
                    }
                }
                // Called after resizing and inside the try, so any failure here is also swallowed.
                base.OnPageFinished(view, url);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns -1 rather than 0 once disposed, so the polling condition "== 0" turns false.
        /// </summary>
        int GetContentHeight(Android.Webkit.WebView view)
        {
            if (_renderer.IsDead)
            {
                return -1;
            }
            return view.ContentHeight;
        }
    }
}
