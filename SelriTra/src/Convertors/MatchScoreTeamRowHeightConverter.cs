/*
 * Gives the height of a team row in a match score. It uses a fixed 24 outside the homeBar shell
 * route and per-match-type resources on it.
 */
using System;
using SelriTra.Models.Enums;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class MatchScoreTeamRowHeightConverter : IValueConverter
    {
        public MatchScoreTeamRowHeightConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The null-conditional chain makes a missing Shell or item compare as null, which also
            // returns 24.
            if (Shell.Current?.CurrentItem?.CurrentItem?.Route != "homeBar")
                return 24;

            // On homeBar, singles and doubles read their heights from resources, or get null if
            // there is no Application. Any other value returns false.
            if (value is MatchType matchType)
                switch (matchType)
                {
                    case MatchType.Singles:
                        return Application.Current?.Resources["SinglesRowHeight"];
                    case MatchType.Doubles:
                        return Application.Current?.Resources["DoublesRowHeight"];
                }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
