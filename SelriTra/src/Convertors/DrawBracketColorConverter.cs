using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// A bracket line leading from a decided match takes the selected colour, others stay grey,
    /// as in MultiBindingDrawBracketColorConverter.
    /// </summary>
    public class DrawBracketColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool hasWinner && hasWinner
                ? (Color)Application.Current.Resources["TabSelectedColor"]
                : (Color)Application.Current.Resources["QUATEZOLightGrey"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
