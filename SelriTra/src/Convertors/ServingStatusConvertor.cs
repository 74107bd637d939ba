/*
 * Shows a grey scores icon when the bound value is true and the empty icon otherwise, with the
 * binding parameter choosing the icon variant.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class ServingStatusConvertor : IValueConverter
    {
        private static readonly FontImageSource BlankImage = (FontImageSource)Xamarin.Forms.Application.Current.Resources["EmptyIcon"];

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value is bool && (bool)value)
            {
                // The key is "ScoresIconGrey" plus the parameter's text; a null parameter leaves
                // just "ScoresIconGrey".
                return (FontImageSource)Xamarin.Forms.Application.Current.Resources[$"ScoresIconGrey{parameter}"];
            }
            return BlankImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
