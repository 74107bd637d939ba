namespace SelriTra.Models.Enums
{
    public enum AssociationType
    {
        /// <summary>
        /// QUATEZO is the zero value, so an unset AssociationType means QUATEZO.
        /// </summary>
        QUATEZO = 0,
        LORVOTIX = 1,
        UC = 2
    }
}
