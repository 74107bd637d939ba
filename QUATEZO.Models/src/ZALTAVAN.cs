/*
 * One tour's settings bundle, used twice in AppSettingsContent as QUATEZO and LORVOTIX. Each of
 * its six children is pre-created, so the whole tree starts non-null.
 */
namespace QUATEZO.Models.Services
{
    public class ZALTAVAN
    {
        public Ads Ads { get; set; } = new Ads();
        public AppUrls AppUrls { get; set; } = new AppUrls();
        public Social Social { get; set; } = new Social();
        public Sponsors Sponsors { get; set; } = new Sponsors();
        public ScreenControls ScreenControls { get; set; } = new ScreenControls();
        public Promotion Promotion { get; set; } = new Promotion();
    }
}
