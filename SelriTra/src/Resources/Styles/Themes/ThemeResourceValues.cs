namespace SelriTra.Resources.Styles.Themes
{
    /// <summary>
    /// Keys of theme resources looked up in code.
    /// </summary>
    public static class ThemeResourceValues
    {
        public const string XCloseWhite = "XCloseWhite";
    }
}
