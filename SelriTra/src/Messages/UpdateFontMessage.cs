/*
 * Message carrying the selected font as a string; unlike its siblings, this class is not sealed.
 */
using QUATEZO.Services.Message;

namespace SelriTra.Messages
{
    public class UpdateFontMessage : BaseMessage
    {
        public string SelectedFont { get; }

        public UpdateFontMessage(string selectedFont) : base(selectedFont)
        {
            SelectedFont = selectedFont;
        }
    }
}
