/*
 * Checks for updates by device type and app version, returning a health status and a bool.
 */
using System.Threading.Tasks;

namespace SelriTra.Features.AppHealth
{
    public interface IAppHealthService
    {
        Task<System.Tuple<AppHealthStatus, bool>> CheckForUpdates(string deviceType, string appVersion);
    }
}
