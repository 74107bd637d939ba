/*
 * Marks a winner with the green check icon when the bound value is true, and shows the empty icon
 * for false, null or any non-bool value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class WinnerStatusConvertor : IValueConverter
    {
        /// <summary>
        /// Both icons are read once, when the class is first used, so the application resources
        /// must already hold them by then.
        /// </summary>
        private static readonly FontImageSource BlankImage = (FontImageSource)App.Current.Resources["EmptyIcon"];
        private static readonly FontImageSource WinnerImage = (FontImageSource)App.Current.Resources["CheckIconGreen"];


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            FontImageSource imageSource = BlankImage;

            if (value is bool && (bool)value)
            {
                imageSource = WinnerImage;
            }
            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
