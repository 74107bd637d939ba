// Stand-in for Rg.Plugins.Popup: its XAML namespace and the namespaces the app imports without using a type from them.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]

// A `using` of a namespace that holds no type does not compile; one internal type per namespace keeps those imports valid.
namespace Rg.Plugins.Popup.Extensions { internal static class NamespaceMarker { } }
namespace Rg.Plugins.Popup.Converters.TypeConverters { internal static class NamespaceMarker { } }
