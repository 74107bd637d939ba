// Stand-in for Rg.Plugins.Popup.Enums.MoveAnimationOptions: where a popup animates in from and out to.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Bottom
    }
}
