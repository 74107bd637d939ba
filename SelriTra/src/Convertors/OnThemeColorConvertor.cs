using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// The parameter holds two resource keys, the light theme's first and the dark theme's second;
    /// the colour of the current theme is returned, or the bound value when the key is missing.
    /// </summary>
    public class OnThemeColorConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is object[] keys && keys.Length > 1
                && Application.Current.Resources.TryGetValue(keys[App.HasDarkTheme ? 1 : 0]?.ToString() ?? "", out var color))
                return color;

            return value is Color ? value : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
