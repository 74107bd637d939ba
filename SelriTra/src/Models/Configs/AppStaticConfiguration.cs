namespace QUATEZO.Models.Configs
{
    /// <summary>
    /// The app's current settings under the QUATEZO name; the values live in App.
    /// </summary>
    public static class AppStaticConfiguration
    {
        public static SelriTra.Models.AppSettings CurrentSettings => SelriTra.App.CurrentSettings;

        public static SelriTra.Features.Config.AppSettingsContent JointAppSettingsContent => SelriTra.App.JointAppSettingsContent;
    }
}
