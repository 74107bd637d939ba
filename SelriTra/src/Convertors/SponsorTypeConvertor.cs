using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Returns the tour sponsor image path for "LORVOTIX" or "QUATEZO", ignoring case. Null, empty or other
    /// organisations yield an empty string. Reads from App.JointAppSettingsContent, which must be
    /// loaded before binding.
    /// </summary>
    public class SponsorTypeConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string tourImage = string.Empty;

            if (value is string organization && !string.IsNullOrEmpty(organization))
            {
                if (string.Compare(organization, "LORVOTIX", true) == 0)
                {
                    tourImage = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
                }
                else if (string.Compare(organization, "QUATEZO", true) == 0)
                {
                    tourImage = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
                }
                else
                {
                    tourImage = string.Empty;
                }
            }
            return tourImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
