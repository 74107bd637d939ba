using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Key moments are written in the highlight blue, other commentary in the theme's text colour.
    /// </summary>
    public class MatchKeyMomentColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isKeyMoment && isKeyMoment
                ? (Color)Application.Current.Resources["QUATEZOElectricBlue"]
                : (Color)Application.Current.Resources["PrimaryTextColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
