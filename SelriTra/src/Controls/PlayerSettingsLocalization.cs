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
    }
}
