/*
 * Frame subclass that adds a bindable HasShadowEffect flag, which defaults to true and binds
 * two-way. Its constructor turns the built-in HasShadow on only when the runtime platform is
 * Android.
 */
using Xamarin.Forms;
namespace SelriTra.Components
{
    public class QUATEZOCardFrame : Frame
    {
        public static readonly BindableProperty HasShadowEffectProperty = BindableProperty.Create(nameof(HasShadowEffect), typeof(bool), typeof(QUATEZOCardFrame), true, BindingMode.TwoWay);

        public bool HasShadowEffect
        {
            get { return (bool)GetValue(HasShadowEffectProperty); }
            set { SetValue(HasShadowEffectProperty, value); }
        }

        public QUATEZOCardFrame()
        {
            HasShadow = Device.RuntimePlatform == Device.Android;

        }
    }
}
