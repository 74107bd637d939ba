namespace SelriTra.Resources.Styles.Themes
{
    /// <summary>
    /// QUATEZO header gradient colours: the primary colour and the shade of its separators.
    /// </summary>
    public static class JointQUATEZOThemeResources
    {
        public const string GradientColorHigh = "#051224";
        public const string GradientColorMiddle = "#122f42";
    }
}
