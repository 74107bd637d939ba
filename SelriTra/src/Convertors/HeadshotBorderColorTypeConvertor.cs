/*
 * Picks a headshot border colour from an organisation name for one-way bindings. LORVOTIX and
 * QUATEZO are matched ignoring case and map to their primary colour resources. The dark theme,
 * null, empty or other names keep white.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class HeadshotBorderColorTypeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color headshotColor = Color.White;

            if (value is string organization && !string.IsNullOrEmpty(organization))
            {
                // The theme check comes before the name checks, so under the dark theme even a
                // known organisation gets white.
                if (App.HasDarkTheme)
                {
                    return headshotColor;
                }
                else if (string.Compare(organization, "LORVOTIX", true) == 0)
                {
                    headshotColor = (Color)Xamarin.Forms.Application.Current.Resources["LORVOTIXPrimaryColor"];
                }
                else if (string.Compare(organization, "QUATEZO", true) == 0)
                {
                    headshotColor = (Color)Xamarin.Forms.Application.Current.Resources["QUATEZOPrimaryColor"];
                }
            }
            return headshotColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
