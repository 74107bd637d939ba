/*
 * Message carrying the chosen PreferredLanguage enum value, passed to the base message and exposed
 * read-only as SelectedLanguage.
 */
using QUATEZO.Models.Enums;
using QUATEZO.Services.Message;

namespace SelriTra.Messages
{
    public sealed class UpdateLanguageMessage : BaseMessage
    {
        public PreferredLanguage SelectedLanguage { get; }

        public UpdateLanguageMessage(PreferredLanguage selectedLanguage) : base(selectedLanguage)
        {
            SelectedLanguage = selectedLanguage;
        }
    }
}
