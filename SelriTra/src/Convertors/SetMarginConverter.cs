/*
 * Gives a left indent of 8 to any bound value that is present, and no margin when it is null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class SetMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty string is not null, so it also reaches the second branch and gets the
            // indent of 8.
            if (value is string && !string.IsNullOrEmpty((string)value))
                return new Thickness(8, 0, 0, 0);
            else if (value != null)
                return new Thickness(8, 0, 0, 0);
            else
                return new Thickness(0, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
