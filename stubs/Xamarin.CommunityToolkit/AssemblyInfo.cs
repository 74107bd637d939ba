// Stand-in for Xamarin.CommunityToolkit: its XAML namespace and the namespaces the app imports without using a type from them.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

// A `using` of a namespace that holds no type does not compile; one internal type per namespace keeps those imports valid.
namespace Xamarin.CommunityToolkit.Extensions { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Converters { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Effects { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Core { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Behaviors { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Animations { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.UI.Views.Options { internal static class NamespaceMarker { } }
