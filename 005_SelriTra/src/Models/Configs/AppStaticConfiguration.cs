namespace QUATEZO.Models.Configs
{
    /// <summary>
    /// The app's current settings under the QUATEZO name; the values live in App.
    /// </summary>
    public static class AppStaticConfiguration
    {
        public static SelriTra.Models.AppSettings CurrentSettings { get => SelriTra.App.CurrentSettings; set => SelriTra.App.CurrentSettings = value; }

        public static SelriTra.Features.Config.AppSettingsContent JointAppSettingsContent { get => SelriTra.App.JointAppSettingsContent; set => SelriTra.App.JointAppSettingsContent = value; }
    }
}
