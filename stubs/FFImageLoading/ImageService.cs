// Stand-in for the FFImageLoading package (ImageService, CacheType, LoadingPriority, ITransformation).
// Nothing here downloads or decodes images (that is a platform renderer's work), so there is no image
// cache to clear: InvalidateCacheAsync has nothing to drop and completes at once.
using System.Threading.Tasks;
using FFImageLoading.Cache;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Task InvalidateCacheAsync(CacheType cacheType) => Task.CompletedTask;
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        All
    }
}

namespace FFImageLoading.Work
{
    // Higher values load first.
    public enum LoadingPriority
    {
        Normal = 0,
        Highest = 10
    }

    // A change applied to a loaded image.
    public interface ITransformation
    {
    }
}
