using System;
using System.Globalization;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// An ad slot shows when the app settings of its association turn ads on, as the pages decide
    /// for their own ad rows.
    /// </summary>
    public class AdMobVisibilityConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var settings = value is AssociationType associationType && associationType == AssociationType.QUATEZO
                ? App.JointAppSettingsContent?.QUATEZO
                : App.JointAppSettingsContent?.LORVOTIX;
            return settings?.Ads?.ShowAds == true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
