/*
 * Splits a leaderboard nation list into teams still in contention and qualified teams, binds each
 * to its own frame, and makes each frame and its label visible only when its list has items. The
 * standings and FAQ buttons show when either list does. Their tap handlers open configured URLs in
 * the system browser, coloured from app resources. Pull-to-refresh is passed on to the host
 * through the Refreshing event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelriTra.Features.Rankings.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Rankings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixRankingsTemplate : ContentView
    {
        public JaltaNixRankingsTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list must not be null, since Where throws on a null source. Frames and labels are
        /// only ever switched on here, so an empty list leaves them as they already were.
        /// </summary>
        public void SetCountriesData(List<TeamCupLeaderboardNation> teamCupLeaderboardNations)
        {
            JaltaNixCountriesContentionFrame.CountriesItemSource = teamCupLeaderboardNations.Where(k => k.IsTeamQualified == false).ToList();

            // Becomes true if either list is non-empty; for example, 0 in contention and 3
            // qualified still shows the buttons.
            bool showCountryResults = false;

            // only SHOW the Controller if JaltaNixCountriesContentionCollectionView list items are GREATER THAN 0, otherwise dont show it
            if (JaltaNixCountriesContentionFrame.CountriesItemSource?.Count > 0)
            {
                // show the Label only if CountriesCollectionView items are more than 0
                CountriesInContentionLbl.IsVisible = true;

                // show the Controller if its more than 0 
                JaltaNixCountriesContentionFrame.IsVisible = true;

                showCountryResults = true;
            }

            JaltaNixQualifiedCountryFrame.QualifiedCountriesItemSource = teamCupLeaderboardNations.Where(k => k.IsTeamQualified == true).ToList();

            if (JaltaNixQualifiedCountryFrame.QualifiedCountriesItemSource?.Count > 0)
            {
                // show the Label only if JaltaNixQualifiedCountryCollectionView items are more than 0
                QualifiedCountryLbl.IsVisible = true;
                
                // show the Controller if its more than 0 
                JaltaNixQualifiedCountryFrame.IsVisible = true;

                showCountryResults = true;
            }

            // Unlike the frames, the buttons are set on every call, so they can also be hidden
            // again.
            FAQBtn.IsVisible = FullStandingsBtn.IsVisible = showCountryResults;
        }

        void OnFullStandingsSelectedTapped(object sender, EventArgs e)
        {
            var url = App.CurrentSettings.FullStandingsUrl;

            // The casts throw if a resource key is missing or isn't a Color.
            var options = new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = (Color)Xamarin.Forms.Application.Current.Resources["PageBackgroundColor"],
                PreferredControlColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
            };

            // The task isn't awaited, so the handler returns before the browser opens.
            Browser.OpenAsync(url, options);
        }

        void OnFAQSelectedTapped(object sender, EventArgs e)
        {
            var url = App.CurrentSettings.FaqUrl;

            var options = new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = (Color)Xamarin.Forms.Application.Current.Resources["PageBackgroundColor"],
                PreferredControlColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
            };

            Browser.OpenAsync(url, options);
        }

        public event EventHandler Refreshing;

        void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // The sender passed on is the RefreshView, not this template; with no subscribers
            // nothing happens.
            Refreshing?.Invoke(sender, e);
        }
    }
}
