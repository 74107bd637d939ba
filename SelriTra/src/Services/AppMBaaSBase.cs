using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using SelriTra.Utils;

namespace SelriTra.Services
{
    /// <summary>
    /// Base of the app's services: GETs a path on the gateway or the joint-API client and reads the JSON
    /// body. A non-success status or an empty body gives default(T); network errors reach the caller.
    /// </summary>
    public abstract class AppMBaaSBase
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        protected async Task<T> InvokeAPI<T>(string uri)
        {
            return await GetResponse<T>(await HttpClientFactory.CreateMBaaSClient().GetAsync(uri));
        }

        protected async Task<T> InvokeAPIWTA<T>(string uri)
        {
            return await GetResponse<T>(await HttpClientFactory.CreateZALTAVANClient().GetAsync(uri));
        }

        protected async Task<T> GetResponse<T>(HttpResponseMessage response)
        {
            if (response == null || !response.IsSuccessStatusCode)
                return default;
            var json = await response.Content.ReadAsStringAsync();
            return string.IsNullOrWhiteSpace(json) ? default : JsonSerializer.Deserialize<T>(json, JsonOptions);
        }
    }
}
