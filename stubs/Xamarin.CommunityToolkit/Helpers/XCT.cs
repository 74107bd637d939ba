// Stand-in for Xamarin.CommunityToolkit.Helpers.XCT.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        // The real Init makes sure the platform effects and renderers are registered; there is no platform here, so nothing to do.
        public static void Init()
        {
        }
    }
}
