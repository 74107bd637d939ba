/*
 * Computes a vertical margin for bracket lines from three bound values: a position identifier, the
 * match type and a show-lines flag.
 */
using System;
using System.Linq;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class DrawBracketVerticalMarginMultiConverter : IMultiValueConverter
    {
        public DrawBracketVerticalMarginMultiConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // When values is non-empty it must hold at least three entries, since index 2 is read
            // first.
            if (values != null && values.Any())
            {
                if (values[2] is bool showLines && showLines)
                {
                    if (values[0] is string identifier && values[1] is MatchType matchType)
                    {
                        // Only doubles matches with lines shown are shifted. Top gets -8 above and
                        // Bottom gets -8 below, pulling the element outward by eight units. Every
                        // other case falls through to a zero margin.
                        if (matchType == MatchType.Doubles)
                        {
                            switch (identifier)
                            {
                                case "Top":
                                    return new Thickness(0, -8, 0, 0);
                                case "Bottom":
                                    return new Thickness(0, 0, 0, -8);
                            }
                        }
                    }
                }
            }

            return new Thickness(0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
