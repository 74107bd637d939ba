namespace SelriTra.Resources.Styles.Themes
{
    /// <summary>
    /// LORVOTIX header gradient colours: the primary colour and the shade of its separators.
    /// </summary>
    public static class JointLORVOTIXThemeResources
    {
        public const string PlayerSelectionGradientColorTop = "#7915FF";
        public const string PlayerSelectionGradientColorBottom = "#7f1fff";
    }
}
