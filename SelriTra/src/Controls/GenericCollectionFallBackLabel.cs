using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// The label a collection shows in place of its items when it has none.
    /// </summary>
    public class GenericCollectionFallBackLabel : Label
    {
    }
}
