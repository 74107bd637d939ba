using System.Collections.ObjectModel;

namespace SelriTra.Controls
{
    /// <summary>
    /// A list of saved favourites together with the texts shown when it is missing or empty.
    /// </summary>
    public class PlayerSettingsLocalization : ObservableCollection<object>
    {
        public string NullMessage { get; set; }

        public string EmptyMessage { get; set; }

        public bool IsFavouriteTabSelected { get; set; } = true;
    }

    /// <summary>
    /// The same list, typed by the kind of favourite it holds.
    /// </summary>
    public class PlayerSettingsLocalization<T> : PlayerSettingsLocalization
    {
    }
}
