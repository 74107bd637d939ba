using Xamarin.CommunityToolkit.UI.Views;

namespace SelriTra.Controls
{
    /// <summary>
    /// The app's expander, as ChallengerTvDetailPage's ExpanderControlStyle names it.
    /// </summary>
    public class ExpanderControl : Expander
    {
    }
}
