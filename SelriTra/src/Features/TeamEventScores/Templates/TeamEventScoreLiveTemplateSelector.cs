/*
 * Picks a row template for each list item: live matches get the score template and promotions get
 * the promotion template. Both templates are assigned from outside through the properties.
 */
using SelriTra.Features.Scores.Models;
using QUATEZO.Models.Services;
using Xamarin.Forms;
namespace SelriTra.Features.TeamEventScores.Templates {
    public class TeamEventScoreLiveTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TeamEventScoreLiveTemplate { get; set; }
        public DataTemplate PromotionTemplate { get; set; }

       protected override DataTemplate OnSelectTemplate (object item, BindableObject container)
        {
			if (item is JointLiveMatch) {
                return this.TeamEventScoreLiveTemplate;
            } else if (item is TrackedBoxPromotion)
            {
                return PromotionTemplate;
            }
            // Returned for any other item type, including the group objects.
            return null;
        }
    }
}
