// Stand-in for Rg.Plugins.Popup.Contracts.IPopupAnimation: the type of PopupPage.Animation (nothing is animated here).
namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupAnimation
    {
    }
}
