/*
 * Declares one async call that yields a video file as a string.
 */
using System.Threading.Tasks;

namespace SelriTra.Features.Video.FormsVideoLibrary
{
    public interface IVideoPicker
    {
        Task<string> GetVideoFileAsync();
    }
}
