/*
 * Turns an event classification string into the name of an event badge. It maps short codes to
 * badge keys and adds a suffix for the dark theme.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class EventBadgeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string strValue)
            {
                // Spaces are stripped first, so "Grand Slam" becomes "GrandSlam" and matches its
                // case below.
                strValue = strValue.Replace(" ", "");

                var eventClassification = "";
                switch(strValue)
                {
                    case "ITF":
                        eventClassification = "DC";
                        break;
                    case "GrandSlam":
                        eventClassification = "GS";
                        break;
                    // P5 and PM both map to the same badge key.
                    case "P5":
                        eventClassification = "LORVOTIX1000";
                        break;
                    case "PM":
                        eventClassification = "LORVOTIX1000";
                        break;
                    case "P":
                        eventClassification = "LORVOTIX500";
                        break;
                    case "IS":
                        eventClassification = "LORVOTIX250";
                        break;
                    case "C":
                        eventClassification = "LORVOTIX125";
                        break;
                    // Unknown codes pass through unchanged after space removal.
                    default:
                        eventClassification = strValue;
                        break;
                }
                
                // Example: "Grand Slam" gives "EventGS", or "EventGSwhite" under the dark theme. A
                // non-string value, including null, yields null.
                return App.HasDarkTheme
                    ? $"Event{eventClassification}white"
                    : $"Event{eventClassification}";
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
