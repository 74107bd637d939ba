/*
 * Wraps an ad banner control declared in XAML as a Grid that exposes bindable properties for two
 * ad unit strings, an association type and an event type. The association type and event type are
 * copied onto the inner banner control, while the two ad unit strings are only stored here, with
 * empty strings as defaults.
 */
using SelriTra.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QUATEZOAdGrid : Grid
    {
        public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(QUATEZOAdGrid), null, BindingMode.TwoWay);
        public static readonly BindableProperty QUATEZOAdUnitProperty= BindableProperty.Create(nameof(QUATEZOAdUnit), typeof(string), typeof(QUATEZOAdGrid), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty LORVOTIXAdUnitProperty= BindableProperty.Create(nameof(LORVOTIXAdUnit), typeof(string), typeof(QUATEZOAdGrid), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty EventTypeProperty = BindableProperty.Create(nameof(EventType), typeof(string), typeof(QUATEZOAdMobView), string.Empty, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((QUATEZOAdGrid)bindable).AdMobViewControl.EventType = (string)newValue);

        public QUATEZOAdGrid()
        {
            // Creates AdMobViewControl from the XAML. The AssociationType and EventType setters
            // and the EventType callback dereference it, so they rely on this having run first.
            InitializeComponent();
        }
        public AssociationType AssociationType
        {
            get => (AssociationType)GetValue(AssociationTypeProperty);
            set
            {
                SetValue(AssociationTypeProperty, value);
                // Only assignments through this setter reach the banner: AssociationTypeProperty
                // has no change callback, so a value set by a binding is stored but not passed on.
                AdMobViewControl.AssociationType = value;
            }
        }

        public string QUATEZOAdUnit
        {
            get => (string)GetValue(QUATEZOAdUnitProperty);
            set => SetValue(QUATEZOAdUnitProperty, value);
        }
        
        public string LORVOTIXAdUnit
        {
            get => (string)GetValue(LORVOTIXAdUnitProperty);
            set => SetValue(LORVOTIXAdUnitProperty, value);
        }

        public string EventType
        {
            get => (string) GetValue(EventTypeProperty);
            set
            {
                SetValue(EventTypeProperty, value);
                // EventType is not bound in the XAML. The property-changed callback passes it to
                // the banner when it is set by a binding as well.
                AdMobViewControl.EventType = value;
            }
        }
        
    }
}
