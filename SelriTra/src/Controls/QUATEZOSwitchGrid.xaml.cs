/*
 * A Grid-based switch row whose setter-only properties adjust named child elements from the XAML:
 * the menu icon, info icon, info label and bottom border. SwitchState is a two-way bindable
 * property. It is copied from a QUATEZOSwitch binding context when that context is set, and
 * written back to the item when the switch toggles. Tapping the info icon opens the shell flyout
 * and shows or hides the item's info message.
 */
using SelriTra.Features.Shell;
using SelriTra.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QUATEZOSwitchGrid : Grid
    {
        /// <summary>
        /// Two-way binding mode by default, so a bound source receives changes made by the switch;
        /// the default is false.
        /// </summary>
        public static readonly BindableProperty SwitchStateProperty = BindableProperty.Create(nameof(SwitchState), typeof(bool), typeof(QUATEZOSwitchGrid), false, BindingMode.TwoWay);

        public QUATEZOSwitchGrid()
        {
            InitializeComponent();
        }

        public bool HasMenuIcon
        {
            set
            {
                // Only false has an effect: the icon is collapsed to zero width and the grid is
                // pulled 6 units left.
                if (!value)
                {
                    this.MenuIconImg.WidthRequest = 0;
                    this.MenuIconImg.Margin = 0;
                    this.Margin = new Thickness(-6, 0, 0, 0);
                }
            }
        }

        public bool HasWhiteTheme
        {
            set
            {
                this.InfoLable.TextColor = Color.White;
                this.InfoIconImg.Source = (FontImageSource)Application.Current.Resources["InfoIconWhite"];
            }
        }

        public bool HasInfoIcon
        {
            set
            {
                this.InfoIconImg.IsVisible = value;
            }
        }

        public bool IsExpanded
        {
            get
            {
                // Expanded means the info label is visible, so InfoImg_Tapped also changes this
                // value.
                return this.InfoLable.IsVisible;
            }
            set
            {
                this.InfoLable.IsVisible = value;
            }
        }

        public bool HasBottomBorder
        {
            set
            {
                this.BottomBoxView.IsVisible = value;
            }
        }

        public Color BottomBorderColor
        {
            set
            {
                this.BottomBoxView.BackgroundColor = value;
            }
        }

        public bool SwitchState
        {
            get { return (bool)GetValue(SwitchStateProperty); }
            set { SetValue(SwitchStateProperty, value); }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                if (BindingContext is QUATEZOSwitch quatezoSwitchItem)
                {
                    // The item's state is copied once per context change, so the switch starts in
                    // step with the item.
                    this.SwitchState = quatezoSwitchItem.SwitchState;
                }
            }
        }

        public event EventHandler<EventArgs> SwitchToggled;

        private void Switch_Toggled(object sender, EventArgs e)
        {
            if (BindingContext is QUATEZOSwitch quatezoSwitchItem)
            {
                // The bound item is updated and the event raised only when the context is an
                // QUATEZOSwitch; otherwise a toggle changes only this control.
                quatezoSwitchItem.SwitchState = this.SwitchState;
                // The original sender and arguments are forwarded unchanged.
                SwitchToggled?.Invoke(sender, e);
            }
        }

        private void InfoImg_Tapped(object sender, EventArgs e)
        {
            // The flyout opens only when the main page is an AppShell.
            if (Application.Current.MainPage is AppShell shell)
            {
                shell.FlyoutIsPresented = true;
            }

            if (BindingContext is QUATEZOSwitch quatezoItem)
            {
                this.InfoLable.Text = quatezoItem.InfoMsg;
                // The text is refreshed before each toggle, so it shows the current InfoMsg
                // whenever it becomes visible.
                this.InfoLable.IsVisible = !this.InfoLable.IsVisible;
            }
        }
    }
}
