/*
 * Maps a bool binding to an opacity value, one way only; ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Bracket lines show (opacity 1) only while another round follows.
    /// </summary>
    public class DrawBracketOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returned as doubles to match Opacity; a null or non-bool value counts as false and
            // gives 0.
            return value is bool isNotLastRound && isNotLastRound ? 1d : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
