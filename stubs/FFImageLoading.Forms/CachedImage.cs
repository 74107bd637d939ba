// Stand-in for FFImageLoading.Forms.CachedImage (FFImageLoading.Forms package).
// It is a Xamarin.Forms Image, so it shows its Source (and Aspect) as an Image does; the loading
// settings (placeholders, priority, cache duration, downsampling, transformations) are kept for a
// renderer, which does the downloading, caching and bitmap work. Nothing here caches images, so
// InvalidateCache has nothing to drop.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));

        public static readonly BindableProperty ErrorPlaceholderProperty =
            BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage));

        public static readonly BindableProperty LoadingPriorityProperty =
            BindableProperty.Create(nameof(LoadingPriority), typeof(LoadingPriority), typeof(CachedImage), LoadingPriority.Normal);

        public static readonly BindableProperty CacheDurationProperty =
            BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage));

        public static readonly BindableProperty DownsampleHeightProperty =
            BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);

        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        // Shown while Source loads.
        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        // Shown when Source cannot be loaded.
        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        // XAML gives it as a name ("Highest") or as a number ("2147483647").
        [TypeConverter(typeof(LoadingPriorityConverter))]
        public LoadingPriority LoadingPriority
        {
            get => (LoadingPriority)GetValue(LoadingPriorityProperty);
            set => SetValue(LoadingPriorityProperty, value);
        }

        // How long a downloaded image stays cached; null keeps the loader's default.
        public TimeSpan? CacheDuration
        {
            get => (TimeSpan?)GetValue(CacheDurationProperty);
            set => SetValue(CacheDurationProperty, value);
        }

        // Decode to this height (layout units); 0 decodes at full size.
        public double DownsampleHeight
        {
            get => (double)GetValue(DownsampleHeightProperty);
            set => SetValue(DownsampleHeightProperty, value);
        }

        // Decode to the size the view is laid out at.
        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        // Applied in order to the loaded image.
        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        public static Task InvalidateCache(ImageSource source, CacheType cacheType, bool removeSimilar = false) => Task.CompletedTask;
    }

    // XamlC takes enum text by member name only; this also takes the number.
    public class LoadingPriorityConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => (LoadingPriority)Enum.Parse(typeof(LoadingPriority), value);
    }
}
