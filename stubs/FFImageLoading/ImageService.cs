// Stand-in for the FFImageLoading package (ImageService, CacheType, LoadingPriority, ITransformation).
// Nothing here downloads or decodes images (that is a platform renderer's work), so there is no image
// cache to clear: InvalidateCacheAsync has nothing to drop and completes at once.
using System.Threading.Tasks;
using FFImageLoading.Cache;

namespace FFImageLoading
{
    public interface IImageService
    {
        Task InvalidateCacheAsync(CacheType cacheType);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public Task InvalidateCacheAsync(CacheType cacheType) => Task.CompletedTask;
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All
    }
}

namespace FFImageLoading.Work
{
    // Higher values load first.
    public enum LoadingPriority
    {
        Lowest = -10,
        Low = -5,
        Normal = 0,
        High = 5,
        Highest = 10
    }

    // A change applied to a loaded image; the key tells apart cached results of different settings.
    public interface ITransformation
    {
        string Key { get; }
    }
}
