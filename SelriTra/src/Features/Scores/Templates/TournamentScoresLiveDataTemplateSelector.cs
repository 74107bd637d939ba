using SelriTra.Features.Scores.Models;
using QUATEZO.Models.Services;
using Xamarin.Forms;

namespace SelriTra.Features.Scores.Templates
{
    public class TournamentScoresLiveDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate JointLiveMatchTemplate { get; set; }
        public DataTemplate PromotionTemplate { get; set; }
        /// <summary>
        /// Returns the live-match layout for JointLiveMatch, the promotion layout for
        /// Promotion, and no template for anything else.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            switch (item)
            {
                case JointLiveMatch _:
                    return JointLiveMatchTemplate;
                
                case Promotion _:
                    return PromotionTemplate;

                default:
                    // Both template properties must be set in XAML, or a matching item gets a null
                    // template.
                    return null;
            }
        }
    }
}
