/*
 * Two update flags carried as the Data payload of AppVersionResponse.
 */
namespace QUATEZO.Models.Services
{
    public class AppHealthStatus
    {
        public bool IsUpdateForApp { get; set; }
        public bool IsForcedUpdate { get; set; }
    }
}
