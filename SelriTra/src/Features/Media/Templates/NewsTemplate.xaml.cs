/*
 * Displays a news page. SetNewsData puts the first featured article in the header and binds the
 * section's articles to the list. It also shows or collapses a sponsor web view, depending on the
 * association's sponsor string. Article taps and load-more clicks are re-raised as this view's own
 * events. ResetNewsArticles clears the bound data so that a later SetNewsData call can refill it.
 */
using SelriTra.Controls;
using SelriTra.Features.Media.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using System;
using Xamarin.Forms;



namespace SelriTra.Features.Media.Templates
{
	public partial class NewsTemplate : ContentView
	{
		/// <summary>
		/// Defaults to QUATEZO and binds two-way, but SetNewsData takes its association as an
		/// argument and never reads this property.
		/// </summary>
		public static readonly BindableProperty AssociationTypeProperty =
		   BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(NewsTemplate), AssociationType.QUATEZO, BindingMode.TwoWay);

		public NewsTemplate()
		{
			InitializeComponent();
		}

		public void SetNewsData(NewsArticleResponse newsArticleResponse, AssociationType associationType)
		{
			// Only the first featured article is used; with none, the header keeps whatever
			// article it already held.
			if(newsArticleResponse.NewsResponse.FeaturedArticles.Count > 0)
			{
				MediaHeaderControlName.FeaturedArticle = newsArticleResponse.NewsResponse.FeaturedArticles[0];
			}
			BindableLayout.SetItemsSource(NewsSectionList, newsArticleResponse.NewsResponse.NewsSection.Articles);

			// Only the QUATEZO and LORVOTIX sponsor settings exist, so any association other than QUATEZO falls
			// through to the LORVOTIX time sponsor.
			var sourceString = associationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TimeSponsor.AppTimeSponsor : 
				App.JointAppSettingsContent.LORVOTIX.Sponsors.TimeSponsor.AppTimeSponsor;

			if (!string.IsNullOrEmpty(sourceString))
			{
				ExtendedWebViewName.Source = sourceString;
				ExtendedWebViewName.IsVisible = true;
				// The chained assignment gives the web view and its layout slot the same height of
				// 60, and the else branch sets both to 0 so a hidden view leaves no gap.
				ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 60;
			}
			else
			{
				ExtendedWebViewName.IsVisible = false;
                ExtendedWebViewCol.Height = ExtendedWebViewName.HeightRequest = 0;
			}
			NewsGridName.IsVisible = true;

			ArticleButtonTitle.Style = associationType is AssociationType.QUATEZO ? 
				(Style)Application.Current.Resources["ButtonDarkStyle"] : (Style)Application.Current.Resources["ButtonStyle"];
		}

		public AssociationType AssociationType
		{
			get => (AssociationType)GetValue(AssociationTypeProperty);
			set => SetValue(AssociationTypeProperty, value);
		}

		public bool ResetNewsArticles
		{
			set
			{
				// Setting false does nothing, and visibility and heights from the last SetNewsData
				// remain unchanged.
				if (value)
				{
					BindableLayout.SetItemsSource(NewsSectionList, null);
					MediaHeaderControlName.FeaturedArticle = null;
					ExtendedWebViewName.Source = null;					
				}
			}
		}
		public event EventHandler<Article> OnArticleButtonTapped;

		void OnArticleTapped(object sender, Article article)
		{
			OnArticleButtonTapped?.Invoke(sender, article);
		}

		private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			if (e is TappedEventArgs tappedEventArg && tappedEventArg.Parameter is Article article)
			{
				OnArticleButtonTapped?.Invoke(sender, article);
			}
		}

		public event EventHandler OnLoadMoreTapped;
		private void OnLoadMoreClicked(object sender, EventArgs e)
		{
			OnLoadMoreTapped?.Invoke(sender, e);
		}
	}
}
