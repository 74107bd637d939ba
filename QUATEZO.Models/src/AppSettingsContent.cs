namespace QUATEZO.Models.Services
{
    /// <summary>
    /// Holds one ZALTAVAN block per tour plus app-wide sponsors and message. Every child is
    /// pre-created so it is non-null by default.
    /// </summary>
    public class AppSettingsContent
    {
        public ZALTAVAN QUATEZO { get; set; } = new ZALTAVAN();
        public ZALTAVAN LORVOTIX { get; set; } = new ZALTAVAN();
        public TourSponsor ScoreCenterSponsor { get; set; } = new TourSponsor();
        public TourSponsor AppSponsorSmall { get; set; } = new TourSponsor();
        public TourSponsor AppSponsorLarge { get; set; } = new TourSponsor();
        public AppDescriptions AppDescriptions { get; set; } = new AppDescriptions();
        public InAppMessage InAppMessage { get; set; } = new InAppMessage();
    }
}
