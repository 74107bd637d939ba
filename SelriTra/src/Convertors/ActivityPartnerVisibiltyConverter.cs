/*
 * Turns a bound value into label text. A bool selects either the localized partner label with a
 * colon or nothing, and a string passes through.
 */
using System;
using SelriTra.Features.Localization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class ActivityPartnerVisibiltyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = string.Empty;
            switch (value)
         {
                case bool _:
                    // True gives the label followed by a colon and two spaces, ready to sit before
                    // a name. False gives an empty string.
                    val = (bool) value ? $"{AppResources.PartnerLabel}:  " : "";
                    break;
                // A null value matches neither type pattern, so null and any other type leave val
                // as the empty string.
                case string _:
                {
                    var strValue = (string) value;
                    if (!string.IsNullOrEmpty(strValue))
                        val = strValue;
                    else
                        val = "";
                    break;
                }
            }

            return val;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
