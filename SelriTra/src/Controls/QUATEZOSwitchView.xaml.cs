/*
 * A toggle switch drawn as a card frame, whose bindable bool decides the track colour and the
 * thumb's position. A change to SwitchState runs OnSwitchStateChanged, which calls SetToggleStates
 * to recolour the frame and move the thumb to the end (on) or the start (off). The tap and swipe
 * handlers set the state, then raise SwitchToggled with the named frame as sender.
 */
using System;
using SelriTra.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QUATEZOSwitchView : QUATEZOCardFrame
    {
        public QUATEZOSwitchView()
        {
            InitializeComponent();
            // Needed because propertyChanged does not fire for the default false value, so the off
            // look must be applied here.
            SetToggleStates();
        }
        #region Public Properties
        /// <summary>
        /// TwoWay by default, so state set by a tap or swipe flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty SwitchStateProperty = BindableProperty.Create("SwitchState", typeof(bool), typeof(QUATEZOSwitchView), false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnSwitchStateChanged);

        static void OnSwitchStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (QUATEZOSwitchView)bindable;
            control.SwitchState = (bool)newValue;
            control.SetToggleStates();
        }

        public bool SwitchState
        {
            get { return (bool)GetValue(SwitchStateProperty); }
            set { SetValue(SwitchStateProperty, value); }
        }
        #endregion

        #region Public Methods
        public void SetToggleStates()
        {
            if (SwitchState)
            {
                QUATEZOSwitchViewName.SetDynamicResource(BackgroundColorProperty, "ToggleBaseColor");
                Toggle.BackgroundColor = Color.White;
                Toggle.HorizontalOptions = LayoutOptions.End;
            }
            else
            {
                QUATEZOSwitchViewName.SetDynamicResource(BackgroundColorProperty, "ToggleOffColor");
                Toggle.SetDynamicResource(BackgroundColorProperty, "ThumbColor");
                Toggle.HorizontalOptions = LayoutOptions.Start;
            }
        }
        public event EventHandler<EventArgs> SwitchToggled;

        #endregion

        #region Events
        void Control_Tapped(object sender, EventArgs e)
        {
            // The thumb's position, not SwitchState, decides the new value: a thumb at Start gives
            // true.
            if (Toggle.HorizontalOptions.Equals(LayoutOptions.Start))
            {
                SwitchState = true;
            }
            else
            {
                SwitchState = false;
            }
            SwitchToggled?.Invoke(QUATEZOSwitchViewName, e);
        }

        void On_Swiped(object sender, SwipedEventArgs e)
        {
            // Up or Down swipes change nothing, but SwitchToggled is still raised below.
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    SwitchState = true;
                    // Sets the thumb even when SwitchState was already true, since setting an
                    // equal value raises no change callback.
                    Toggle.HorizontalOptions = LayoutOptions.End;
                    break;

                case SwipeDirection.Left:
                    SwitchState = false;
                    Toggle.HorizontalOptions = LayoutOptions.Start;
                    break;
            }
            SwitchToggled?.Invoke(QUATEZOSwitchViewName, e);
        }
        #endregion Events
    }
}
