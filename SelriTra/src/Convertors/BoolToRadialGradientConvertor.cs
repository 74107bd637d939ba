/*
 * Converts one way only; ConvertBack throws. The gradient is rebuilt on each call from the
 * app-wide resource dictionary, so both fade colours must be defined there as Color values.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// True gives the grey fade the pages draw under their headers, false no background.
    /// </summary>
    public class BoolToRadialGradientConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, a non-bool value or false all fall through to the transparent brush.
            if (!(value is bool hasGradient && hasGradient))
                return Brush.Transparent;

            // A missing key or a non-Color value fails here. The first colour holds up to offset
            // 0.1, then blends into the second by the edge.
            return new RadialGradientBrush(new GradientStopCollection
            {
                new GradientStop((Color)Application.Current.Resources["PrimaryGrayFadeColor"], 0.1f),
                new GradientStop((Color)Application.Current.Resources["SecondaryGrayFadeColor"], 1.0f)
            });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
