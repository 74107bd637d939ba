// Stand-in for Xamarin.CommunityToolkit.UI.Views.LayoutState: the states a StateLayout can show (None shows the layout's own children).
namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum LayoutState
    {
        None,
        Loading,
        Success,
        Error,
        Custom
    }
}
