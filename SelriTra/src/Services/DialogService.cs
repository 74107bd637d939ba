using System.Threading.Tasks;
using SelriTra.Abstractions;
using SelriTra.Features.Localization;
using Xamarin.Forms;

namespace SelriTra.Services
{
    /// <summary>
    /// Shows the message as an alert over the current page; true when the user accepts.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task<bool> ShowMessage(string title, string message)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, AppResources.OkTitle, AppResources.CancelTitle);
        }
    }
}
