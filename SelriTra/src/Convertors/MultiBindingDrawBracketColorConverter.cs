/*
 * Chooses bracket line colors from a multi-binding whose first value either names the
 * MatchWinnerPointer case or is the focus-player flag. Every Convert result is one of three color
 * resources: transparent, light grey or the selected-tab color.
 */
using System;
using System.Linq;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class MultiBindingDrawBracketColorConverter : IMultiValueConverter
    {
        public MultiBindingDrawBracketColorConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Any())
            {
                // A bool in values[0] makes the as-cast give null, so it goes to the default
                // branch.
                switch (values[0] as string)
                {
                    case "MatchWinnerPointer":
                    {
                        // For the winner pointer, values[1] is the focus-match flag and values[2]
                        // is the has-winner flag. Either of the wrong type gives transparent.
                        if (!(values[1] is bool isFocusMatch) || !(values[2] is bool hasWinner))
                            return (Color)Application.Current.Resources["Transparent"];

                        // The result is grey only when there is neither focus nor a winner. For
                        // example, focus true with no winner still gives the selected color.
                        return !isFocusMatch && !hasWinner ? (Color)Application.Current.Resources["QUATEZOLightGrey"] : (Color)Application.Current.Resources["TabSelectedColor"];
                    }

                    default:
                        // Here values[0] is the focus-player flag and values[1] is the
                        // player-involved flag. If either is null, the code breaks out to
                        // transparent.
                        if (values[0] != null && values[1] != null)
                        {
                            // A non-focus player gets grey. A focus player gets the selected color
                            // only when involved, and transparent otherwise.
                            if (!(values[0] is bool isFocusPlayer) || !isFocusPlayer)
                                return (Color)Application.Current.Resources["QUATEZOLightGrey"];

                            return !(values[1] is bool isPlayerInvolved)
                                ? (Color)Application.Current.Resources["Transparent"]
                                : !isPlayerInvolved
                                    ? (Color)Application.Current.Resources["Transparent"]
                                    : (Color)Application.Current.Resources["TabSelectedColor"];
                        }

                        break;
                }
            }

            return (Color)Application.Current.Resources["Transparent"];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return targetTypes;
        }
    }
}
