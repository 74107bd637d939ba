/*
 * Message carrying the selected theme as a string, passed to the base and exposed read-only.
 */
using QUATEZO.Services.Message;

namespace SelriTra.Messages
{
    public sealed class UpdateThemeMessage : BaseMessage
    {
        public string SelectedTheme { get; }

        public UpdateThemeMessage(string selectedTheme) : base(selectedTheme)
        {
            SelectedTheme = selectedTheme;
        }
    }
}
