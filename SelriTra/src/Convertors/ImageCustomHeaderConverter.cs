/*
 * Maps a bound image URL string to an ImageSource for Xamarin.Forms bindings. URLs containing the
 * configured base image URL are loaded through the image service resolved at construction. Other
 * non-empty strings are converted directly, and null or empty input keeps the initial source.
 * Converting back is unsupported.
 */
using QUATEZO.Models.Configs;
using SelriTra.Features.ZALTAVANImages;
using SelriTra.Utils;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelriTra.Convertors
{
    public class ImageCustomHeaderConverter : IValueConverter
    {
        private readonly IImageServices _imageServices;

        public ImageCustomHeaderConverter()
        {
            // The service is resolved once per converter instance, so it must be registered before
            // the converter is built.
            _imageServices = ServiceLocator.Instance.Resolve<IImageServices>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var image = (ImageSource)string.Empty;
            // A non-string value makes this cast throw.
            var imgUrl = (string)value;
            if (!string.IsNullOrEmpty(imgUrl))
            {
                // This is a substring test, so the base URL may appear anywhere in the string, not
                // only as a prefix.
                if (imgUrl.Contains(AppStaticConfiguration.CurrentSettings.BaseImageUrl))
                {
                    // Blocks the calling thread until the image service finishes; Task.Run keeps
                    // the awaited work off the caller's context. A failed load leaves the image
                    // empty.
                    try
                    {
                        image = Task.Run(async () => (await _imageServices.LoadQUATEZOImageAsync(imgUrl))).Result;
                    }
                    catch (AggregateException)
                    {
                    }
                }
                else
                {
                    image = imgUrl;
                }
            }
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
