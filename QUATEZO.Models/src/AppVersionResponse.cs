/*
 * Wrapper whose Data property holds the update flags; Data is null unless assigned.
 */
namespace QUATEZO.Models.Services
{
    public class AppVersionResponse
    {
        public AppHealthStatus Data { get; set; }
    }
}
