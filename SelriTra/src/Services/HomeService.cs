namespace SelriTra.Services
{
    /// <summary>
    /// The signed-in user's profile. The app has no sign-in, so it stays null until something sets it.
    /// </summary>
    public static class HomeService
    {
        public static UserInfo MyInfo { get; set; }
    }
}
