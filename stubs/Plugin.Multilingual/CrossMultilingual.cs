// Stand-in for the Plugin.Multilingual package (CrossMultilingual / IMultilingual).
// It reads and sets the real .NET cultures of the process.
using System.Globalization;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo CurrentCultureInfo { get; set; }
        CultureInfo DeviceCultureInfo { get; }
    }

    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new Multilingual();
    }

    class Multilingual : IMultilingual
    {
        // The device's language: the UI culture the process started with, taken before the app changes it.
        public CultureInfo DeviceCultureInfo { get; } = CultureInfo.CurrentUICulture;

        public CultureInfo CurrentCultureInfo
        {
            get => CultureInfo.CurrentUICulture;
            set
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
