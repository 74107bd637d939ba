/*
 * Wraps the Xamarin Community Toolkit's XCT.Init in an instance method, so a caller must create
 * this class and call CallInit.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            XCT.Init();
        }
    }
}
