// Stand-in for Xamarin.CommunityToolkit.ObjectModel.ObservableRangeCollection<T>: the app only adds, inserts and removes single items.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.CommunityToolkit.ObjectModel
{
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
