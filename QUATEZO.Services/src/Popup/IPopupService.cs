/*
 * Defines popup navigation: push, pop, pop all and remove a BasePopupPage, and read the open
 * popups cast to one page type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QUATEZO.Services.Popup
{
    public interface IPopupService
    {
        Task PushAsync<T>(T page, bool animate = true) where T : BasePopupPage;
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync<T>(T page, bool animate = true) where T : BasePopupPage;
        List<T> GetPopupStack<T>() where T : BasePopupPage;
    }
}
