/*
 * A Xamarin.Forms view that only holds state in bindable properties: an ad unit id, two
 * per-association ad unit strings, a banner size, an association type, a failure flag and an event
 * type. The change callbacks for AdUnitId, Size and IsAdFailed write the new value back through
 * the matching CLR setter, which stores an equal value again. Setting EventType through its CLR
 * setter also moves AssociationType to UC, so the order of the two assignments matters.
 */
using SelriTra.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public class QUATEZOAdMobView : View
    {
        /// <summary>
        /// Defaults to an empty string; TwoWay lets a value set on the view flow back to a bound
        /// source.
        /// </summary>
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create
            (nameof(QUATEZOAdMobView.AdUnitId),
            typeof(string),
            typeof(QUATEZOAdMobView),
            string.Empty, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnAddUnitPropertyChanged);

        /// <summary>
        /// Xamarin.Forms raises no change callback when the stored value is already equal, so
        /// writing newValue back does not recurse. A null new value is skipped, and the null
        /// already stored stays.
        /// </summary>
        private static void OnAddUnitPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if(newValue != null)
            {
                (bindable as QUATEZOAdMobView).AdUnitId = newValue.ToString();
            }
        }

        public string AdUnitId
        {
            get { return (string)GetValue(QUATEZOAdMobView.AdUnitIdProperty); }
            set { SetValue(QUATEZOAdMobView.AdUnitIdProperty, value); }
        }
        /// <summary>
        /// The ad units of the two associations; the slot uses the one of its AssociationType.
        /// </summary>
        public static readonly BindableProperty QUATEZOAdUnitProperty = BindableProperty.Create(nameof(QUATEZOAdUnit), typeof(string), typeof(QUATEZOAdMobView), string.Empty);
        public static readonly BindableProperty LORVOTIXAdUnitProperty = BindableProperty.Create(nameof(LORVOTIXAdUnit), typeof(string), typeof(QUATEZOAdMobView), string.Empty);

        public string QUATEZOAdUnit
        {
            get { return (string)GetValue(QUATEZOAdUnitProperty); }
            set { SetValue(QUATEZOAdUnitProperty, value); }
        }

        public string LORVOTIXAdUnit
        {
            get { return (string)GetValue(LORVOTIXAdUnitProperty); }
            set { SetValue(LORVOTIXAdUnitProperty, value); }
        }

        /// <summary>
        /// Standardbanner is the first member, so it is the enum's zero value.
        /// </summary>
        public enum Sizes
        {
            Standardbanner,
            LargeBanner,
            MediumRectangle,
            SmartBannerPortrait
        }
        public static readonly BindableProperty SizeProperty = BindableProperty.Create
           (nameof(QUATEZOAdMobView.Size),
           typeof(Sizes),
           typeof(QUATEZOAdMobView),
           null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: SizePropertyChanged);

        /// <summary>
        /// Unboxes newValue to Sizes and stores it again; as with AdUnitId, the equal value raises
        /// no further callback.
        /// </summary>
        private static void SizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as QUATEZOAdMobView).Size = (Sizes)newValue;
        }

        public Sizes Size
        {
            get { return (Sizes)GetValue(QUATEZOAdMobView.SizeProperty); }
            set { SetValue(QUATEZOAdMobView.SizeProperty, value); }
        }
        /// <summary>
        /// Stays QUATEZO until EventType is assigned through its setter.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create
           (nameof(QUATEZOAdMobView.AssociationType),
           typeof(AssociationType),
           typeof(QUATEZOAdMobView),
           AssociationType.QUATEZO, defaultBindingMode: BindingMode.OneWay);

        public AssociationType AssociationType
        {
            get { return (AssociationType)GetValue(QUATEZOAdMobView.AssociationTypeProperty); }
            set { SetValue(QUATEZOAdMobView.AssociationTypeProperty, value); }
        }

        /// <summary>
        /// Starts false; TwoWay so a failure flagged on the view can reach a bound source.
        /// </summary>
        public static readonly BindableProperty IsAdFailedProperty = BindableProperty.Create
               (nameof(QUATEZOAdMobView.IsAdFailed),
                typeof(bool),
                typeof(QUATEZOAdMobView),
                false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnAdFailed);
        /// <summary>
        /// Stores the same bool again, which raises no second callback.
        /// </summary>
        private static void OnAdFailed(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as QUATEZOAdMobView).IsAdFailed = (bool)newValue;
        }

        public bool IsAdFailed
        {
            get { return (bool)GetValue(QUATEZOAdMobView.IsAdFailedProperty); }
            set { SetValue(QUATEZOAdMobView.IsAdFailedProperty, value); }
        }

        /// <summary>
        /// OneWay with an empty-string default; on its own this property does not touch
        /// AssociationType.
        /// </summary>
        public static readonly BindableProperty EventTypeProperty = BindableProperty.Create
           (nameof(QUATEZOAdMobView.EventType),
           typeof(string),
           typeof(QUATEZOAdMobView),
           string.Empty, defaultBindingMode: BindingMode.OneWay);

        public string EventType
        {
            get { return (string)GetValue(QUATEZOAdMobView.EventTypeProperty); }
            // Any assignment here, an empty string included, sets AssociationType to UC after
            // storing the value. A binding or a direct SetValue on EventTypeProperty skips this
            // setter and leaves AssociationType unchanged. Nothing in this class sets
            // AssociationType back to QUATEZO.
            set
            {
                SetValue(QUATEZOAdMobView.EventTypeProperty, value);
                this.AssociationType = AssociationType.UC;
            }
        }

    }
}
