using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// EventBadgeConverter's badge, always in its white variant (for dark backgrounds).
    /// </summary>
    public class EventBadgeWhiteConverter : EventBadgeConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var badge = base.Convert(value, targetType, parameter, culture) as string;
            return badge == null || badge.EndsWith("white") ? badge : badge + "white";
        }
    }
}
