/*
 * Picks one of two item templates for a CollectionView by the item's position in its list,
 * alternating even and uneven rows.
 */
using System.Collections.Generic;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class AlternateColorDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EvenTemplate { get; set; }
        public DataTemplate UnevenTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var collectionView = container as CollectionView;

            // The container must be a CollectionView whose ItemsSource is a List<LiveEvent>, or
            // this cast fails.
            var eventsList = (List<LiveEvent>)collectionView.ItemsSource;
            // Indexes 0 and 2 get EvenTemplate, 1 and 3 UnevenTemplate. An item not in the list
            // gives -1, and -1 % 2 is -1, so it gets UnevenTemplate.
            return eventsList.IndexOf(item as LiveEvent) % 2 != 0 ? UnevenTemplate : EvenTemplate;
        }
    }
}
