/*
 * The association choice kept in ApplicationConfiguration's CurrectAssociatationType.
 */
namespace QUATEZO.Models.Enums
{
    public enum AssociationType
    {
        QUATEZO,
        LORVOTIX,
    }
}
