/*
 * Transition kinds numbered from -1 for None; the zero value is Default, not None.
 */
namespace SelriTra.Models.Enums
{
    public enum TransitionType
    {
        None = -1,
        Default = 0,
        Fade = 1,
        Flip = 2,
        Scale = 3,
        SlideFromLeft = 4,
        SlideFromRight = 5,
        SlideFromTop = 6,
        SlideFromBottom = 7,
    }
}
