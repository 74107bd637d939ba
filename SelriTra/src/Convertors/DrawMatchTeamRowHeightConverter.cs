using System;
using System.Globalization;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Row height of a draw match team: the doubles height for doubles, else the singles height.
    /// </summary>
    public class DrawMatchTeamRowHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is MatchType matchType && matchType == MatchType.Doubles
                ? Application.Current.Resources["DrawDoublesRowHeight"]
                : Application.Current.Resources["DrawSinglesRowHeight"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
