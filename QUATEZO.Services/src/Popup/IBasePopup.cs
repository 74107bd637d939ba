/*
 * Defines the contract for a popup that can display itself asynchronously.
 */
using System.Threading.Tasks;

namespace QUATEZO.Services.Popup
{
    public interface IBasePopup
    {
        Task ShowPopup();
    }
}
