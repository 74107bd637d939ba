namespace QUATEZO.Models.Configs
{
    /// <summary>
    /// Addresses and credentials that HttpClientFactory builds its clients from.
    /// </summary>
    public class ServerConfiguration
    {
        public string BaseSelriTraServiceUrl { get; set; }
        public string BaseWTASelriTraServiceUrl { get; set; }
        public string UserAgent { get; set; }
        public string LORVOTIXApiPassword { get; set; }
        public string LORVOTIXApiKey { get; set; }
    }
}
