/*
 * Maps an event category string to the name of a right-arrow resource, with a plain fallback name.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class EventTypeArrowColorConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string strValue)
            {
                // Matching is exact and case-sensitive: "250" gives "ArrowRightEvent250" and "CH"
                // gives "ArrowRightEventCH".
                switch (strValue)
                {
                    case "250":
                        return "ArrowRightEvent250";
                    case "500":
                        return "ArrowRightEvent500";
                    case "1000":
                        return "ArrowRightEvent1000";
                    case "CH":
                        return "ArrowRightEventCH";
                    default:
                        return "ArrowRightEvent";
                }
            }

            // Null and non-string values get the same fallback name as unknown strings.
            return "ArrowRightEvent";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
