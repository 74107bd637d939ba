using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Fill colour for a headshot by tour. The dark theme, null, empty or unknown values keep
    /// white; otherwise LORVOTIX uses the QUATEZOWhite resource and QUATEZO uses QUATEZOPrimaryColor.
    /// </summary>
    public class HeadshotColorTypeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color headshotColor = Color.White;

            if (value is string organization && !string.IsNullOrEmpty(organization))
            {
                // The theme is checked only after a non-empty organisation, so a null value
                // returns white in either theme.
                if (App.HasDarkTheme)
                {
                    return headshotColor;
                }
                else if (string.Compare(organization, "LORVOTIX", true) == 0)
                {
                    headshotColor = (Color)Xamarin.Forms.Application.Current.Resources["QUATEZOWhite"];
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
