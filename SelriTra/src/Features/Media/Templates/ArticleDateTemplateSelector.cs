/*
 * Picks a Xamarin.Forms template per bound item, choosing between two settable templates by
 * whether an Article has ads.
 */
using SelriTra.Models;
using Xamarin.Forms;

namespace SelriTra.Features.Media.Templates
{
    public class ArticleDateTemplateSelector : DataTemplateSelector
    {
        #region PROPERTIES

        public DataTemplate ArticleViewTemplate { get; set; }
        public DataTemplate ArticleViewAdsTemplate { get; set; }

        #endregion

        #region CONSTRUCTORS

        public ArticleDateTemplateSelector()
        {
        }

        #endregion

        #region OVERRIDE METHODS

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {

            if (item is Article articleItem) {
                // HasAds false yields ArticleViewTemplate; true yields ArticleViewAdsTemplate.
                return (!articleItem.HasAds) ? ArticleViewTemplate : ArticleViewAdsTemplate;                   
            }
            
            // Any item that isn't an Article, null included, gets a fresh empty DataTemplate.
            return new DataTemplate();
        }

        #endregion
    }
}
