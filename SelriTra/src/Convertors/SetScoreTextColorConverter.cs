/*
 * Colours a score by comparing it with the opposing score, both parsed as integers from their
 * text. A non-null converter parameter switches to a white-versus-CoolBlue90 pair.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class SetScoreTextColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If either score is null, no comparison is made and PrimaryTextColor is returned.
            if (values[0] != null && values[1] != null)
            {
                if (parameter != null)
                {
                    return int.Parse(values[0].ToString()) > int.Parse(values[1].ToString()) ?
                        Color.White : (Color)Xamarin.Forms.Application.Current.Resources["CoolBlue90"];
                }
                else
                {
                    // Only a strictly higher score counts: 6 against 4 gives PrimaryTextColor,
                    // while 5 against 5 gives SecondaryTextColor.
                    return int.Parse(values[0].ToString()) > int.Parse(values[1].ToString()) ?
                        (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"] :
                        (Color)Xamarin.Forms.Application.Current.Resources["SecondaryTextColor"];
                }
            }
            else
                return Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
