/*
 * Chooses a social network icon from a network code and an organisation. LORVOTIX gets the regular
 * icon resources and "tour" gets the Dark variants, each looked up from the application resources
 * at call time.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Multi-binding converter: values[0] is a social network code, values[1] an organisation name.
    /// Only "LORVOTIX" and "tour" are matched; any other pair yields the empty icon.
    /// </summary>
    public class OrgToSocialIconConvertor : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The empty icon is read up front so that every fallback path returns the same
            // resource.
            var emptyIcon = (FontImageSource)Xamarin.Forms.Application.Current.Resources["EmptyIcon"];

            if (values == null || !values.Any()) return emptyIcon;

            if (values[0] is string socialNetwork &&
                !string.IsNullOrEmpty(socialNetwork) &&
                values[1] is string org &&
                !string.IsNullOrEmpty(org))
            {
                // The organisation compare ignores case, so "lorvotix" matches here too.
                if (string.Compare(org, "LORVOTIX", true) == 0)
                {
                    // The network code switch is case-sensitive: ("fb", "LORVOTIX") falls to the
                    // default and gives the empty icon, while ("FB", "LORVOTIX") gives
                    // FacebookIcon.
                    switch (socialNetwork)
                    {
                        case "FB":
                            return (FontImageSource)Xamarin.Forms.Application.Current.Resources["FacebookIcon"];
                        case "IG":
                            return (FontImageSource)Xamarin.Forms.Application.Current.Resources["InstagramIcon"];
                        case "TW":
                            return (FontImageSource)Xamarin.Forms.Application.Current.Resources["TwitterIcon"];
                        default:
                            return emptyIcon;
                    }
                }
                else if (string.Compare(org, "tour", true) == 0)
                {
                    // The same codes as above map to the Dark resources; for example ("IG",
                    // "Tour") returns InstagramIconDark.
                    switch (socialNetwork)
                    {
                        case "FB":
                            return (FontImageSource)Xamarin.Forms.Application.Current.Resources["FacebookIconDark"];
                        case "IG":
                            return (FontImageSource)Xamarin.Forms.Application.Current.Resources["InstagramIconDark"];
                        case "TW":
                            return (FontImageSource)Xamarin.Forms.Application.Current.Resources["TwitterIconDark"];
                        default:
                            return emptyIcon;
                    }
                }
            }

            // Reached when either value is not a non-empty string or the organisation matches
            // neither name.
            return emptyIcon;
        }

        /// <summary>
        /// Only one-way multi-bindings are supported; converting back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
