/*
 * Extends Article with a subtitle and author, and turns the inherited BodyContent into an HTML
 * source for a web view.
 */
using System.Text.Json.Serialization;
using SelriTra.Controls;
using SelriTra.Models;
using Xamarin.Forms;

namespace SelriTra.Features.Media.Models
{
	public class ArticleDetails : Article
	{
		public string Subtitle { get; set; }
		public string Author { get; set; }

		public HtmlWebViewSource BodyHtml
        {
			get
            {
				// A new source is built on every read of the property.
				var htmlSource = new HtmlWebViewSource();
				htmlSource.Html = BodyContent.EmbeddedHtmlStyle();
				return htmlSource;
			}
		}	
		
		public ArticleDetails() { }
	}
}
