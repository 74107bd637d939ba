/*
 * Loads the application settings asynchronously in a single call that takes no arguments.
 */
using System.Threading.Tasks;

namespace SelriTra.Features.Config
{
    public interface IGlobalSettingsService
    {
        Task<ApplicationSettings> GetAppSettingsAsync();
    }

}
