/*
 * Card frame that passes a list of leaderboard nations and a show/hide flag straight through to
 * the countryList layout declared in its markup.
 */
using System.Collections.Generic;
using SelriTra.Components;
using SelriTra.Features.Rankings.Models;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Templates
{
    public partial class JaltaNixQualifiedCountryFrame : QUATEZOCardFrame
    {
        public JaltaNixQualifiedCountryFrame()
        {
            // This call creates countryList, so it must run before either property below is used.
            InitializeComponent();
        }

        public List<TeamCupLeaderboardNation> QualifiedCountriesItemSource
        {
            get => (List<TeamCupLeaderboardNation>)countryList.GetValue(BindableLayout.ItemsSourceProperty);
            set => countryList.SetValue(BindableLayout.ItemsSourceProperty, value);
        }

        public bool ShowQualifiedCountries
        {
            get => countryList.IsVisible;
            // This hides only the list, not the card itself.
            set => countryList.IsVisible = value;
        }
    }
}
