using System.Text.Json;
using System.Threading.Tasks;
using SelriTra.Utils;

namespace SelriTra.Services
{
    /// <summary>
    /// Base of the mock services: answers from a JSON file embedded in the app.
    /// </summary>
    public abstract class MockService
    {
        protected Task<T> ReadFile<T>(string resourceName)
        {
            return Task.FromResult(JsonSerializer.Deserialize<T>(EmbeddedResourceManager.Load(resourceName), new JsonSerializerOptions { PropertyNameCaseInsensitive = true }));
        }
    }
}
