/*
 * Holds the rankings page's view templates (a navigation template with its toggle view shown, plus
 * placeholder layouts for empty singles and doubles lists) and opens the full rankings in a
 * browser when the view-rankings button is clicked, then records an app-exit telemetry event.
 */
using System;
using SelriTra.Features.Rankings.Models;
using SelriTra.Features.StateLayout.Template;
using SelriTra.Headers;
using SelriTra.Pages;
using SelriTra.Services;
using Plugin.Multilingual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Rankings
{
    public partial class RankingsPage : ContentBasePage
    {
        readonly ControlTemplate navigationControlTemplate = new ControlTemplate(() => new BasicNavigationControlTemplate
        {
            ShowToggleView = true
        });

        /// <summary>
        /// The singles placeholder stacks two rows, the second flagged as an even row, while the
        /// doubles placeholder below is a single row.
        /// </summary>
        readonly DataTemplate singlesEmptyViewTemplate = new DataTemplate(() =>
        {
            var stack = new StackLayout();
            stack.Children.Add(new EmptyRankingsViewTemplate { IsDoubles = false });
            stack.Children.Add(new EmptyRankingsViewTemplate { IsDoubles = false, IsEvenRow = true });
            return stack;
        });

        readonly DataTemplate doublesEmptyViewTemplate = new DataTemplate(() => new EmptyRankingsViewTemplate
        {
            IsDoubles = true
        });

        async void ViewRankingsBtn_Clicked(System.Object sender, System.EventArgs e)
        {
            var url = FullRankingsUrl;
            // Both colours are cast from application resources, so a missing key or a non-Color
            // value throws before the browser opens.
            await Browser.OpenAsync(url, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]            
            });
            // Tracking runs only after OpenAsync returns, and its label joins associationType and
            // the URL with a slash.
            telemetryService.TrackEvent("appExit", "web", $"{associationType}/{FullRankingsUrl}");
        }
    }
}
