/*
 * Shows a list of nations as a card, binding them through the countryList layout; both properties
 * read and write that element directly, so they need InitializeComponent to have run first.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Components;
using SelriTra.Features.Rankings.Models;

namespace SelriTra.Features.Rankings.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class JaltaNixCountriesContentionFrame : QUATEZOCardFrame
	{
		public List<TeamCupLeaderboardNation> CountriesItemSource
		{
			// The cast throws if the layout's source was set to something other than a List.
			get => (List<TeamCupLeaderboardNation>)BindableLayout.GetItemsSource(countryList);
			set => BindableLayout.SetItemsSource(countryList, value);
		}

		public bool ShowCountries
		{
			get => countryList.IsVisible;
			set => countryList.IsVisible = value;
		}

		public JaltaNixCountriesContentionFrame()
		{
			InitializeComponent();
			
		}
	}
}
