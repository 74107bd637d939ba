/*
 * Title and body text plus a ShowMessage switch, which defaults to false.
 */
namespace QUATEZO.Models.Services
{
    public class InAppMessage
    {
        public bool ShowMessage { get; set; }
        public string MessageTitle { get; set; }
        public string MessageBody { get; set; }

    }
}
