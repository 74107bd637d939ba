/*
 * Asks the gateway for the app version status and reports whether an update applies.
 * CheckForUpdates puts the device type and version into the query, calls InvokeAPI, and maps the
 * returned Data object into a result tuple.
 */
using System;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using SelriTra.Services;

namespace SelriTra.Features.AppHealth
{
    public class AppHealthService : AppMBaaSBase, IAppHealthService
    {
        private const string CheckForUpdatesUri = "/api/v2/gateway/globalsettings/appversion?deviceType={0}&version={1}";

        public async Task<Tuple<AppHealthStatus, bool>> CheckForUpdates(string deviceType, string appVersion)
        {
            // The default (null, false) is returned when the response or its Data is missing.
            var status = new Tuple<AppHealthStatus, bool>(null, false);

            var url = String.Format(CheckForUpdatesUri, deviceType, appVersion);

            var response = await InvokeAPI<AppVersionResponse>(url);
            if (response != null && response.Status != null)
            {
                // The second item is true when either flag is set. For example, IsForcedUpdate
                // false and IsUpdateForApp true gives true.
                status = new Tuple<AppHealthStatus, bool>(response.Status,
                    response.Status.IsForcedUpdate || response.Status.IsUpdateForApp);
            }

            return status;
        }
    }

    public class AppVersionResponse
    {
        [JsonPropertyName("Data")]
        public AppHealthStatus Status { get; set; }
    }

    public class AppHealthStatus
    {
        public bool IsUpdateForApp { get; set; }
        public bool IsForcedUpdate { get; set; }

        [JsonPropertyName("OptionalText")]
        public string Message { get; set; }
    }
}
