/*
 * Lists three header frame looks: white, coloured and stacked.
 */
namespace SelriTra.Controls
{
    public enum HeaderFrameTheme
    {
        White,
        Colored,
        Stacked
    }
}
