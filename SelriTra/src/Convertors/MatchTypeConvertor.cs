using System;
using System.Globalization;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Gives IsDoubles from a MatchType or from a (nullable) bool flag.
    /// </summary>
    public class MatchTypeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is MatchType matchType ? matchType == MatchType.Doubles : value is bool isDoubles && isDoubles;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
