/*
 * Returns a row height for a player slot, taller when the bound JointPlayerInfo has a PlayerId.
 * The platform and the preferred font setting set the base size.
 */
using SelriTra.Features.Config;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class SinglesDoublesRowHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The non-default font branch adds 10 to each height: an Android row with a player is
            // 46 here and 56 there.
            if (AppConfig.PreferredFont == SelriTra.Models.Enums.PreferredFont.Default)
            {
                // A null value or an empty PlayerId means no player, which gives the shorter row.
                if (value == null || string.IsNullOrEmpty((value as SelriTra.Features.Scores.Models.JointPlayerInfo).PlayerId))
                    return DeviceInfo.Platform.ToString() == "Android" ? 30.5 : 29d;
                else
                    return DeviceInfo.Platform.ToString() == "Android" ? 46 : 43;
            }
            else
            {
                if (value == null || string.IsNullOrEmpty((value as SelriTra.Features.Scores.Models.JointPlayerInfo).PlayerId))
                    return DeviceInfo.Platform.ToString() == "Android" ? 40.5 : 39d;
                else
                    return DeviceInfo.Platform.ToString() == "Android" ? 56 : 53;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
