/*
 * Computes margins that place the winner pointer pieces of a draw bracket, from a focus-player
 * flag, a position identifier and the match type. The identifier picks which edge gets the space,
 * and the flag and match type pick how much.
 */
using System;
using System.Linq;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class DrawWinnerPointerMarginConverter : IMultiValueConverter
    {
        public DrawWinnerPointerMarginConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Any())
            {
                // All three values must have these types, in this order, or the zero margin is
                // returned. An unknown identifier also falls through to zero.
                if (values[0] is bool isFocusPlayer && values[1] is string identifier && values[2] is MatchType matchType)
                {
                    var isDoubles = matchType == MatchType.Doubles;

                    switch (identifier)
                    {
                        case "TopTeam1":
                        {
                            // The first team at the top gets space above. Example: doubles with
                            // the focus player gives a top of 26, and singles without it gives 54.
                            var spaceBelowWinnerIndicator = isDoubles
                                ? isFocusPlayer ? 26 : 52
                                : isFocusPlayer ? 22 : 54;
                            return new Thickness(0, spaceBelowWinnerIndicator, 0, 0);
                        }

                        case "TopTeam2":
                        {
                            // The second team at the top gets space below, using the 29/52 and
                            // 25/57 values that BottomTeam1 repeats on its top edge.
                            var spaceAboveWinnerIndicator = isDoubles
                                ? isFocusPlayer ? 29 : 52
                                : isFocusPlayer ? 25 : 57;
                            return new Thickness(0, 0, 0, spaceAboveWinnerIndicator);
                        }

                        case "BottomTeam1":
                        {
                            var spaceBelowWinnerIndicator = isDoubles
                                ? isFocusPlayer ? 29 : 52
                                : isFocusPlayer ? 25 : 57;
                            return new Thickness(0, spaceBelowWinnerIndicator, 0, 0);
                        }

                        case "BottomTeam2":
                        {
                            var spaceAboveWinnerIndicator = isDoubles
                                ? isFocusPlayer ? 26 : 52
                                : isFocusPlayer ? 22 : 54;
                            return new Thickness(0, 0, 0, spaceAboveWinnerIndicator);
                        }

                        // Thickness(0, n) sets left and right to 0 and both top and bottom to n.
                        // It uses the same values as TopTeam1 and BottomTeam2, so singles with
                        // focus gives 22 above and below.
                        case "VerticalBar":
                        {
                            var spaceAroundverticalBar = isDoubles
                                ? isFocusPlayer ? 26 : 52
                                : isFocusPlayer ? 22 : 54;
                            return new Thickness(0, spaceAroundverticalBar);
                        }
                    }
                }
            }

            return new Thickness(0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
