/*
 * Represents one selectable date; only IsSelected raises change notifications through SetProperty,
 * so bindings see selection changes but not Title or DateItem changes.
 */
using System;
using Xamarin.CommunityToolkit.ObjectModel;

namespace SelriTra.Features.Scores.Models
{
    public class QUATEZODate : ObservableObject
    {
        private bool isSelected;

        public string Title { get; set; }
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                SetProperty(ref isSelected, value);
            }
        }
        public DateTime DateItem { get; set; }
    }
}
