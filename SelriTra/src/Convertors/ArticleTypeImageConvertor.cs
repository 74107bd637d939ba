/*
 * Maps an article type to a font icon, choosing among three icons loaded from app resources and
 * switching on the app's reader-view setting.
 */
using System;
using SelriTra.Features.Config;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class ArticleTypeImageConvertor : IValueConverter
    {
        /// <summary>
        /// These static fields are read from Application.Current.Resources when the type is first
        /// initialized. The resources must be registered before any binding uses this converter.
        /// </summary>
        private static readonly FontImageSource playIconWhite = (FontImageSource)Application.Current.Resources["PlayIconDark"];
        private static readonly FontImageSource playIcon = (FontImageSource)Application.Current.Resources["PlayIcon"];
        private static readonly FontImageSource newsIcon = (FontImageSource)Application.Current.Resources["NewsIcon"];

        public ArticleTypeImageConvertor()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ArticleType articleType)
            {
                switch (articleType)
                {
                    case ArticleType.Video:
                        // Videos always get a play icon: the PlayIcon resource in reader view, and
                        // the PlayIconDark resource otherwise.
                        return AppConfig.IsReaderView
                            ? (ImageSource)playIcon
                            : (ImageSource)playIconWhite;

                    case ArticleType.News when AppConfig.IsReaderView:
                        return (ImageSource)newsIcon;

                    // News outside reader view, and every other type, yields an empty string
                    // instead of an image source.
                    default:
                        return string.Empty;
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
