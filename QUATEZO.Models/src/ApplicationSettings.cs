/*
 * Root settings object; both children are pre-created, so Content and Data start non-null.
 */
namespace QUATEZO.Models.Services
{
    public class ApplicationSettings
    {
        public AppSettingsContent Content { get; set; } = new AppSettingsContent();
        public AppSettingsData Data { get; set; } = new AppSettingsData();
    }
}
