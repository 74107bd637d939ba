// Stand-in for the Plugin.Multilingual package (CrossMultilingual).
// It reads and sets the real .NET cultures of the process.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static Multilingual Current { get; } = new Multilingual();
    }

    public class Multilingual
    {
        // The device's language: the UI culture the process started with, taken before the app changes it.
        public CultureInfo DeviceCultureInfo { get; } = CultureInfo.CurrentUICulture;

        // The chosen culture is kept for the whole app, not only for the async flow that set it.
        CultureInfo current;

        public CultureInfo CurrentCultureInfo
        {
            get => current ?? CultureInfo.CurrentUICulture;
            set
            {
                current = value;
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
