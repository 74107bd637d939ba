// Stand-in for Rg.Plugins.Popup.Animations.ScaleAnimation: holds the settings the pages give it; nothing is animated here.
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }

        public MoveAnimationOptions PositionOut { get; set; }

        public double ScaleIn { get; set; }

        public double ScaleOut { get; set; }

        public uint DurationIn { get; set; }

        public uint DurationOut { get; set; }

        // Set in XAML by name ("SinOut"); Xamarin.Forms' EasingTypeConverter turns it into Easing.SinOut.
        [TypeConverter(typeof(EasingTypeConverter))]
        public Easing EasingIn { get; set; }

        [TypeConverter(typeof(EasingTypeConverter))]
        public Easing EasingOut { get; set; }

        public bool HasBackgroundAnimation { get; set; }
    }
}
