/*
 * Maps an event badge name to an image height: the listed badges get smaller heights and other
 * names get 32.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class MyFeedEventTypeImageHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string strValue)
            {
                // Names match exactly: Event250 gives 16, EventXXI gives 24, and any unlisted
                // name, such as EventGS, gives 32.
                switch (strValue)
                {
                    case "Event250":
                        return 16;
                    case "Event500":
                        return 16;
                    case "Event1000Masters":
                        return 16;
                    case "EventWC":
                        return 16;
                    case "EventATPC":
                        return 24;
                    case "EventXXI":
                        return 24;
                    case "EventLVR":
                        return 16;
                    default:
                        return 32;
                }
            }

            // Null and non-string values get 24, which differs from the unknown-string height of
            // 32.
            return 24;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
