/*
 * Kinds of message; an unset value reads as Info.
 */
namespace QUATEZO.Models.Enums
{
    public enum MessageTypes
    {
        Info,
        Error,
    }
}
