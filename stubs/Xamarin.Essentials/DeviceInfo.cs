// Stand-in for Xamarin.Essentials.DeviceInfo and DeviceDisplay (the served package's netstandard build throws).
// It describes the phone the host stand-in plays: an Android phone with a 1080x2340 px screen at density 2.75
// (about 393x851 logical units), held upright, in the light system theme (AppInfo).
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => new DevicePlatform("Android");
        public static DeviceIdiom Idiom => new DeviceIdiom("Phone");
        public static string Manufacturer => "Google";
        public static string Model => "Pixel 5";
        public static string VersionString => "13";
    }

    public static class AppInfo
    {
        public static AppTheme RequestedTheme => AppTheme.Light;
    }

    public enum AppTheme { Unspecified, Light, Dark }

    public readonly struct DevicePlatform
    {
        readonly string name;

        internal DevicePlatform(string name) => this.name = name;

        public override string ToString() => name ?? string.Empty;
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;

        internal DeviceIdiom(string name) => this.name = name;

        public override string ToString() => name ?? string.Empty;
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 2340, 2.75);
    }

    public readonly struct DisplayInfo
    {
        internal DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        // Pixels, as the screen reports them; divide by Density for layout units.
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }
}
