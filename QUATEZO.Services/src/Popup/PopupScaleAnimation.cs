/*
 * Scale animation subclass that adds nothing to the plugin's ScaleAnimation.
 */
using Rg.Plugins.Popup.Animations;

namespace QUATEZO.Services.Popup
{
    public class PopupScaleAnimation : ScaleAnimation
    {
        public PopupScaleAnimation() : base()
        {
        }
    }
}
