namespace SelriTra.Framework.IoC
{
    /// <summary>
    /// Holds the app's one container; Initialize creates it once.
    /// </summary>
    public static class ATPX
    {
        public static IoCProvider IoCProvider { get; private set; }

        public static void Initialize()
        {
            if (IoCProvider == null)
                IoCProvider = new IoCProvider();
        }
    }
}
