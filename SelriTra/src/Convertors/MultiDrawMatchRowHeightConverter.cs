/*
 * Chooses the row height of a draw match from a has-headers flag and the match type, falling back
 * to fixed numbers.
 */
using System;
using System.Linq;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class MultiDrawMatchRowHeightConverter : IMultiValueConverter
    {
        public MultiDrawMatchRowHeightConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Any())
            {
                // Only with headers and a singles or doubles type does a resource height apply.
                // When headers is true, values must hold a second entry.
                if (values[0] is bool hasHeaders && hasHeaders)
                {
                    if (values[1] is MatchType matchType)
                    {
                        switch (matchType)
                        {
                            case MatchType.Singles:
                                return Application.Current.Resources["DrawSinglesRowHeight"];
                            case MatchType.Doubles:
                                return Application.Current.Resources["DrawDoublesRowHeight"];
                        }
                    }
                }

                // Every other non-empty input, such as headers false or an unlisted match type,
                // gives 64. Null or empty values give 0.
                return (object)64;
            }

            return (object)0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
