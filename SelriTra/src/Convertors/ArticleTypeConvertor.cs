using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Shows the article type icon only when ArticleTypeImageConvertor has an icon for the type.
    /// </summary>
    public class ArticleTypeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new ArticleTypeImageConvertor().Convert(value, typeof(ImageSource), parameter, culture) is ImageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
