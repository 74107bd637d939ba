/*
 * Builds a headshot image URL from a multi-binding of id, organisation, focus flag and player
 * type. It formats the id into one of two URL templates from App.CurrentSettings. The organisation
 * picks the template, and for a mixed organisation the focus flag and player type decide it.
 * Reader view, missing or empty inputs and unmatched cases all return an empty string.
 */
using System;
using System.Linq;
using SelriTra.Features.Config;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class OrgToHeadshotConvertor : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = string.Empty;

            // In reader view no URL is built at all.
            if (values != null && values.Any() && !AppConfig.IsReaderView)
            {
                if (values[0] is string id && !string.IsNullOrEmpty(id))
                {
                    if (values[1] is string org && !string.IsNullOrEmpty(org))
                    {
                        // Organisation names compare case-insensitively, so "mixed" also matches.
                        if (string.Compare(org, "Mixed", true) == 0)
                        {
                            // Only the mixed case reads values[3] for the player type and
                            // values[2] for the focus flag. It therefore needs four values, while
                            // other organisations need just two.
                            if (values[3] is string type && !string.IsNullOrEmpty(type))
                            {
                                if (values[2] is bool isFocusPlayer)
                                {
                                    // With the focus player, Player and Opponent use the template
                                    // of the first named organisation below, and both partner
                                    // types use the other template.
                                    if (isFocusPlayer)
                                    {
                                        switch (type)
                                        {
                                            case "Player":
                                            case "Opponent":
                                                // The id is passed as the first format argument to
                                                // the chosen template.
                                                val = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, id);
                                                break;

                                            case "PlayerPartner":
                                            case "OpponentPartner":
                                                val = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, id);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Without focus, only Player and Opponent get URLs, one
                                        // from each template. Partner types stay empty.
                                        switch (type)
                                        {
                                            case "Player":
                                                val = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, id);
                                                break;

                                            case "Opponent":
                                                val = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, id);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (string.Compare(org, "LORVOTIX", true) == 0)
                        {
                            val = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, id);
                        }
                        else if (string.Compare(org, "QUATEZO", true) == 0)
                        {
                            val = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, id);
                        }
                    }
                }
            }

            return val;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
