/*
 * Picks a background color resource by event category: one resource for the "CH" category and a
 * shared blue resource for everything else.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class EventTypeBackgroundColorConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string strValue)
            {
                return strValue == "CH"
                    ? Application.Current.Resources["ChallengerColor"]
                    : Application.Current.Resources["QUATEZOOfficialBlue"];
            }

            // Null and non-string values also get the blue resource.
            return Application.Current.Resources["QUATEZOOfficialBlue"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
