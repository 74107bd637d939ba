/*
 * Names the two styles a filter popup can take: default centred or coloured.
 */
namespace SelriTra.Controls
{
    public enum FilterPopupTheme
    {
        DefaultCenter,
        Colored
    }
}
