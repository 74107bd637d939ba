/*
 * A Grid-based header that keeps a featured Article in a two-way bindable property and raises
 * OnArticleTapped with that article when its click handler runs.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Models;

namespace SelriTra.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MediaHeaderControl : Grid
	{
		/// <summary>
		/// Defaults to null, so the event can carry null until an article is bound.
		/// </summary>
		public static readonly BindableProperty FeaturedArticleProperty =
            BindableProperty.Create(nameof(FeaturedArticle),
				typeof(Article), typeof(MediaHeaderControl), null, BindingMode.TwoWay);
        public Article FeaturedArticle
		{
			get { return (Article)GetValue(FeaturedArticleProperty); }
			set { SetValue(FeaturedArticleProperty, value); }
		}

      
        public string ButtonTitle
        {
            // Write-only: the value goes straight to the XAML label and nothing reads it back.
            set { ArticleButtonTitle.Text = value; }
        }

        public MediaHeaderControl()
		{
			InitializeComponent();
		}

        public event EventHandler<Article> OnArticleTapped;
        void OnArticleClicked(object sender, EventArgs e)
        {
            // Forwards the original sender, not this control.
            OnArticleTapped?.Invoke(sender, FeaturedArticle);
        }
    }
}
