namespace SelriTra.Services
{
    /// <summary>
    /// The user's display preferences, as HomeService.MyInfo holds them.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// "LIGHT" asks for headshots on the light background pair.
        /// </summary>
        public string HeadShotPreferenceText { get; set; }
    }
}
