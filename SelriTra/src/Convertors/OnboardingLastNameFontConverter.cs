/*
 * Picks a font size resource for an onboarding last name, switching to a smaller size for long
 * names.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class OnboardingLastNameFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var lastName = value as string;
            if (lastName != null)
            {
                var count = lastName.Length;

                var Font = Application.Current.Resources["OnboardingLastNameLargeFontSize"];
                // A length above 10 selects the small size, so an 11-letter name is small and a
                // 10-letter one stays large.
                if (count > 10)
                {
                    Font = Application.Current.Resources["OnboardingLastNameSmallFontSize"];
                }

                return Font;
            }

            // Null or non-string values return null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
