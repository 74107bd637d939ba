/*
 * Passes each call straight through to the plugin's shared PopupNavigation instance, adding only a
 * type constraint and a typed view of the stack.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;

namespace QUATEZO.Services.Popup
{
    public class PopupService : IPopupService
    {
        public async Task PushAsync<T>(T page, bool animate = true) where T : BasePopupPage
        {
            await PopupNavigation.Instance.PushAsync(page, animate);
        }

        public async Task PopAsync(bool animate = true)
        {
            await PopupNavigation.Instance.PopAsync(animate);
        }

        public Task PopAllAsync(bool animate = true)
        {
            return PopupNavigation.Instance.PopAllAsync(animate);
        }

        public Task RemovePageAsync<T>(T page, bool animate = true) where T : BasePopupPage
        {
            return PopupNavigation.Instance.RemovePageAsync(page, animate);
        }

        public List<T> GetPopupStack<T>() where T : BasePopupPage
        {
            // Every open page is cast to T, so the call throws InvalidCastException if any popup
            // on the stack is not a T.
            return PopupNavigation.Instance.PopupStack.ToList().ConvertAll(x => (T)x);
        }
    }
}
