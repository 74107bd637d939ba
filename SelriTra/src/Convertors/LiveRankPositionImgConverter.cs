/*
 * Maps a rank movement number to an image name: nothing for zero, MoveDown for negative and MoveUp
 * for positive.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class LiveRankPositionImgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be non-null and its text must parse as an int, or int.Parse throws.
            int convertedValue = int.Parse(value.ToString());

            if (convertedValue == 0)
            {
                return "";
            }
            if (convertedValue <= 0)
            {
                return "MoveDown";
            }

            // Any positive number, such as 5, reaches this line and gives MoveUp.
            return  "MoveUp";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
