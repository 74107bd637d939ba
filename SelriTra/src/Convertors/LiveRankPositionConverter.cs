/*
 * Maps a rank movement number to a color string, with one value each for no change, a drop and a
 * rise.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class LiveRankPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be non-null and its text must parse as an int, or int.Parse throws.
            int convertedValue = int.Parse(value.ToString());

            if (convertedValue == 0)
            {
                return "#0000ffff";
            }
            // Zero is handled above, so this branch only sees negative numbers, such as -3.
            if (convertedValue <= 0)
            {
                return "#B03060";
            }

            return "#29E061";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
