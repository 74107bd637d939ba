/*
 * Holds a selectable menu entry for data binding. Only IsLastItem and IsSelected go through
 * ObservableObject.SetProperty, which raises PropertyChanged when the value changes; Id, Icon,
 * Key, Title and DateItem are plain properties, so bound views see them only as they were when
 * first read.
 */
using System;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace SelriTra.Models
{
    public class QUATEZOCheckMenuItem : ObservableObject
    {
        #region Fields

        private bool isLastItem;

        private bool isSelected;

        #endregion

        #region Properties

        public int Id { get; set; }

        public string Icon { get; set; }

        public string Key { get; set; }

        public string Title { get; set; }

        public bool IsLastItem 
        {
            get => isLastItem;
            // SetProperty stores the value and raises PropertyChanged only when it differs from
            // the current one.
            set => SetProperty(ref isLastItem, value);
        }

        public bool IsSelected 
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }

        public DateTime DateItem { get; set; }

        #endregion
    }
}
