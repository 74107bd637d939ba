/*
 * Numeric settings held as ApplicationSettings.Data; both are short, so neither can hold values
 * above 32767.
 */
namespace QUATEZO.Models.Services
{
    public class AppSettingsData
    {
        public short CurrentEventYear { get; set; }
        public short LiveMatchesPollingIntervalSeconds { get; set; }
    }
}
