/*
 * Controls the shell's flyout and back button: the flyout opens only at five-segment routes, and
 * back presses return the user to the scores tab.
 */
namespace SelriTra.Features.Shell;

using System;
using System.Linq;
using Xamarin.Forms;
using Features.Scores;
using Features.More;
using Features.Media;
using Features.Rankings;
using Features.Tournament;

public partial class AppShell : Xamarin.Forms.Shell
{
    public AppShell()
    {
        InitializeComponent();
    }

    protected override void OnNavigated(ShellNavigatedEventArgs args)
    {
        base.OnNavigated(args);

        // "//main/scoresBar/page" splits into five parts (two empty) and enables the flyout;
        // "//main/scoresBar" gives four and disables it.
        if (args.Current.Location.OriginalString.Split("/").Length == 5)
        {
            FlyoutBehavior = FlyoutBehavior.Flyout;
        }
        else
        {
            FlyoutBehavior = FlyoutBehavior.Disabled;
        }
    }

    protected override bool OnBackButtonPressed()
    {
        try
        {
            // Any page on the navigation stack consumes the press without popping it.
            if (Application.Current.MainPage.Navigation?.NavigationStack?
                    .LastOrDefault() is not null)
            {
                return true;
            }

            // Other tabs jump to scoresBar; only scoresBar gets default handling.
            if (Xamarin.Forms.Shell.Current.CurrentItem.CurrentItem.Route != "scoresBar")
            {
                Xamarin.Forms.Shell.Current.GoToAsync("//main/scoresBar");
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
        catch (Exception)
        {
            // ignored
        }

        // Reached after navigating or on an exception, so the press is consumed.
        return true;
    }
}
