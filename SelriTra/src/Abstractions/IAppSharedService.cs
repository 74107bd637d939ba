/*
 * Declares platform actions: open a store page by URI, close the app, and link the user to a
 * language code.
 */
namespace SelriTra.Abstractions
{
    public interface IAppSharedService
    {
        void OpenAppStore(string uri);
        void CloseApp();
        void AssociateUserWithLanguage(string languageISO);
    }
}
