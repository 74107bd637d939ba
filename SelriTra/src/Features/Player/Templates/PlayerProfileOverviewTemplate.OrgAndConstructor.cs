/*
 * Adds a bindable string property, Org, to a profile overview view and builds the view's XAML
 * layout in the constructor.
 */
using SelriTra.Controls;
using Device = Xamarin.Essentials.DeviceInfo;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Multilingual;
using Image = Xamarin.Forms.Image;

namespace SelriTra.Features.Player.Templates
{
    public partial class PlayerProfileOverviewTemplate : ContentView
    {
        /// <summary>
        /// Org starts as null and binds two-way by default, so a value set on the view flows back
        /// to the bound source.
        /// </summary>
        public static readonly BindableProperty OrgProperty = BindableProperty.Create(
            "Org", typeof(string), typeof(PlayerProfileOverviewTemplate), null, BindingMode.TwoWay);

        public string Org
        {
            get => (string)GetValue(OrgProperty);
            set => SetValue(OrgProperty, value);
        }

        public PlayerProfileOverviewTemplate()
        {
            // Builds the visual tree declared in XAML; named elements are not available before
            // this call.
            InitializeComponent();
        }
    }
}
