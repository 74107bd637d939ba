/*
 * Kinds of link target: internal, external, pop-up, or none.
 */
namespace SelriTra.Enums.Models
{
    public enum QUATEZOLinkType
    {
        Internal,
        External,
        PopUp,
        None
    }
}
