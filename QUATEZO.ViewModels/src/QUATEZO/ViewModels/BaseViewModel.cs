/*
 * Base for view models whose three layout-state fields become change-notifying properties through
 * the toolkit's generator, which is why the class is partial.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Xamarin.CommunityToolkit.UI.Views;

namespace QUATEZO.ViewModels
{
    public abstract partial class BaseViewModel : ObservableObject
    {
        [ObservableProperty]
        LayoutState _currentState;

        [ObservableProperty]
        LayoutState _mainState;

        [ObservableProperty]
        string _customState = string.Empty;
    }
}
