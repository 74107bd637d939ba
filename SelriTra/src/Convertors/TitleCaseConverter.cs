/*
 * One-way display converter that title-cases the bound text; ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// "CENTRE COURT" becomes "Centre Court".
    /// </summary>
    public class TitleCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Lowercasing first is needed because ToTitleCase leaves all-capital words as they
            // are. The current culture picks the casing rules, not the culture argument, and null
            // stays null.
            return value == null ? null : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToString().ToLower());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
