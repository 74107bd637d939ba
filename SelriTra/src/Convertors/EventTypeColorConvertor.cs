/*
 * Maps an event category string to a color resource. The three tour tiers get their own colors,
 * and everything else gets grey.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class EventTypeColorConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string strValue)
            {
                // "GS" and any unlisted string share the grey resource. Only "250", "500" and
                // "1000" get tier colors.
                switch (strValue)
                {
                    case "250":
                        return Application.Current.Resources["Tour250Color"];
                    case "500":
                        return Application.Current.Resources["Tour500Color"];
                    case "1000":
                        return Application.Current.Resources["Tour1000Color"];
                    case "GS":
                        return Application.Current.Resources["QUATEZOGrey"];
                    default:
                        return Application.Current.Resources["QUATEZOGrey"];
                }
            }

            // A null or non-string value gets Color.Black directly instead of a resource, unlike
            // any string.
            return Color.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
