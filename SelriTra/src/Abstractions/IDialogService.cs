/*
 * Declares one awaitable dialog that shows a title and a message and returns a bool.
 */
using System.Threading.Tasks;

namespace SelriTra.Abstractions
{
    public interface IDialogService
    {
        Task<bool> ShowMessage(string title, string message);
    }
}
