/*
 * Base popup page whose ClosePopup removes the topmost popup from the plugin's shared stack. It
 * does nothing when no popup is open.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace QUATEZO.Services.Popup
{
    public abstract class BasePopupPage: PopupPage
    {
        public async Task ClosePopup()
        {
            // The check prevents popping an empty stack, and it pops whatever page is on top, not
            // necessarily this one.
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }
    }
}
