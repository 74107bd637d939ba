/*
 * Provides two interchangeable IGlobalSettingsService implementations that return
 * ApplicationSettings: one requests a fixed relative gateway path through InvokeAPI from
 * AppMBaaSBase, and the other reads a named JSON file through ReadFile from MockService.
 */
using System.Threading.Tasks;
using SelriTra.Services;

namespace SelriTra.Features.Config
{
    public class GlobalSettingsService : AppMBaaSBase, IGlobalSettingsService
    {
        private const string GlobalSettingUri = "/api/v2/gateway/jointappglobalsettings";

        public async Task<ApplicationSettings> GetAppSettingsAsync()
        {
            ApplicationSettings response = await InvokeAPI<ApplicationSettings>(GlobalSettingUri);

            return response;
        }
    }

    public class MockGlobalSettingsService : MockService, IGlobalSettingsService
    {
        /// <summary>
        /// This string is not derived from the namespace or the file name, so renaming either means
        /// updating it by hand.
        /// </summary>
        private const string MockGlobalSettingsDataName = "SelriTra.Features.Config.MockGlobalSettings.json";

        public async Task<ApplicationSettings> GetAppSettingsAsync()
        {
            ApplicationSettings response = await ReadFile<ApplicationSettings>(MockGlobalSettingsDataName);

            return response;
        }
    }
}
