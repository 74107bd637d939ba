/*
 * Shows a personal news feed: write-only properties push articles, feed state and an ad URL
 * straight into named XAML elements, and tap handlers re-raise taps as public events for the host
 * page.
 */
using Xamarin.Forms;
using SelriTra.Features.Localization;
using System.Collections.Generic;
using SelriTra.Models;


namespace SelriTra.Templates
{
	public partial class MyFeedTemplate : ContentView
	{
		public MyFeedTemplate()
		{
			InitializeComponent();
		}


		#region Bindable Properties

		public List<Article> NewsArticles
		{
			set
			{
				BindableLayout.SetItemsSource(NewsSection1List, value);
				
			}
		}

		public bool MyFeedConfigured
        {
			set {
				// Both grids are set together, so exactly one of them is visible.
				MyFeedConfiguredGrid.IsVisible = value;
				MyFeedNotConfiguredGrid.IsVisible = !value;
            }
        }

		public string PrimaryAdImageUrl
        {
            set
            {
                ExtendedWebViewName.Source = value;
            }
        }
		#endregion


		#region EventHandlers

		public event System.EventHandler CustomizeFeedTapped;

		public event System.EventHandler VideoArticleSelectedTapped;

		void OnCustomizeFeedTapped(object sender, System.EventArgs e)
		{
			// Forwards the original sender and args; nothing is raised when no one subscribed.
			CustomizeFeedTapped?.Invoke(sender, e);
		}

		void OnVideoArticleSelectedTapped(object sender, System.EventArgs e)
		{
			VideoArticleSelectedTapped?.Invoke(sender, e);
		}

		
		#endregion
	}
}
