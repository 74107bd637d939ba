/*
 * Message wrapping page tab event arguments from the templates layer, passed to the base message
 * and exposed read-only as PageTabEventArgs.
 */
using QUATEZO.Services.Message;
using SelriTra.Templates;

namespace SelriTra.Messages
{
    public sealed class UpdateAssociationTypeMessage : BaseMessage
    {
        public PageTabEventArgs PageTabEventArgs { get; }

        public UpdateAssociationTypeMessage(PageTabEventArgs pageTabEventArgs) : base(pageTabEventArgs)
        {
            PageTabEventArgs = pageTabEventArgs;
        }
    }
}
