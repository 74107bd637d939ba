using System;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A SearchControl showing only its Placeholder; a tap raises SearchFocusTapped so the page can
    /// open its search field.
    /// </summary>
    public class QUATEZOPlayerSearchControl : SearchControl
    {
        public event EventHandler SearchFocusTapped;

        public QUATEZOPlayerSearchControl()
        {
            SearchEnabled = false;
            SearchTapCommand = new Command(() => SearchFocusTapped?.Invoke(this, EventArgs.Empty));
        }

        public string Placeholder
        {
            get => SearchPlaceholder;
            set => SearchPlaceholder = value;
        }
    }
}
