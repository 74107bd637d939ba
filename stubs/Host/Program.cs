// Host stand-in for the phone: does for the shared code what SelriTra.Droid's MainActivity does (start the app, hand it links,
// pushes and the back key, sleep and resume it), shows the screen as text after each step and takes the user's
// hands from stdin, one command a line:
//   tap TEXT | tap outside (a popup's background) | look TEXT (its font size and colours) | type TEXT | pull | back | link URL | push JSON | sleep | resume | wait SECONDS | show | quit
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Host
{
    static partial class Program
    {
        // Set by AppWiring.cs, which names the app's own types: how MainActivity creates the app (after registering
        // the platform services), hands it an intent's link or push payload, and tells the top page of the back key.
        static Func<Application> createApp;
        static Action<string> openLink, receivePush;
        static Action<Page> pageBack;

        static partial void Wire();

        static UiThread ui;
        static readonly System.Reflection.PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        static Page shown;

        static int Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            ui = Platform.Init();
            Wire();
            // The platform shows Page.DisplayAlert's dialog; Screen prints it and a tap on a button answers it.
            MessagingCenter.Subscribe<Page, Xamarin.Forms.Internals.AlertArguments>(ui, Page.AlertSignalName, (page, alert) => Screen.Alert = alert);
            if (createApp == null)
            {
                Console.Error.WriteLine("[host] no app: AppWiring.cs is not compiled in (see Host.csproj)");
                return 1;
            }
            // LoadApplication shows the main page; then the activity starts.
            Step(() =>
            {
                var app = createApp();
                app.SetAppIndexingProvider(new AppLinks());
                app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) ui.Post(_ => Settle(), null); };
                Settle();
                app.SendStart();
            });
            string line;
            while ((line = Console.ReadLine()?.Trim()) != null)
            {
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                var space = line.IndexOf(' ');
                var verb = space < 0 ? line : line.Substring(0, space);
                var arg = space < 0 ? "" : line.Substring(space + 1).Trim();
                if (verb == "quit")
                    break;
                if (verb == "wait" && double.TryParse(arg, out var seconds))
                    Thread.Sleep(TimeSpan.FromSeconds(seconds));
                Step(() => Do(verb, arg));
            }
            return 0;
        }

        // Runs one step on the UI thread, lets the app settle, then prints the screen.
        static void Step(Action action)
        {
            try
            {
                ui.Run(action).Wait();
            }
            catch (AggregateException ex)
            {
                Console.WriteLine("[crash] " + ex.InnerException);
            }
            var changed = true;
            for (var round = 0; changed && round < 10; round++)
            {
                ui.WaitIdle();
                ui.Run(() => changed = Settle()).Wait();
            }
            // The rows drawn raise their appearing events first, as on the phone, before the screen is printed.
            ui.Run(() => Screen.Read()).Wait();
            ui.WaitIdle();
            ui.Run(() => Console.Write(Screen.Render(Screen.Read()))).Wait();
        }

        // What the renderers do when the app changes the screen: the new main page appears (the old one disappears),
        // the Shell's current tab gets its page, and pages are laid out on the phone's screen.
        static bool Settle()
        {
            var changed = false;
            var main = Application.Current?.MainPage;
            if (main != shown)
            {
                shown?.SendDisappearing();
                shown = main;
                main?.SendAppearing();
                changed = true;
            }
            if (main is Shell shell && shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content && content.Page == null)
            {
                content.GetOrCreateContent();
                changed = true;
            }
            foreach (var page in PopupNavigation.Instance.PopupStack.Prepend(Screen.CurrentPage))
                if (page != null && page.Bounds.Size != new Size(Phone.Width, Phone.Height))
                    page.Layout(new Rectangle(0, 0, Phone.Width, Phone.Height));
            // A shown page has its renderer: what it put off until then (an alert) happens now.
            foreach (var page in PopupNavigation.Instance.PopupStack.Prepend(Screen.CurrentPage).Prepend(main))
                if (page != null && !(bool)platformEnabled.GetValue(page))
                    platformEnabled.SetValue(page, true);
            // The lists are drawn: a first row that comes into view is told to the list.
            Screen.RowAppeared = false;
            Screen.Read();
            return changed || Screen.RowAppeared;
        }

        static void Do(string verb, string arg)
        {
            var app = Application.Current;
            switch (verb)
            {
                case "tap" when arg == "outside" && PopupNavigation.Instance.PopupStack.Count > 0:
                    PopupNavigation.Instance.PopupStack.Last().SendBackgroundClick();
                    break;
                case "tap":
                    var lines = Screen.Read();
                    var target = Screen.Find(lines, arg);
                    var action = target == null ? null : Screen.ActionOf(target);
                    if (action == null)
                        Console.WriteLine(target == null ? $"[host] nothing on the screen reads \"{arg}\"" : $"[host] \"{target.Text}\" does not react to a tap");
                    else
                        action();
                    break;
                case "look":
                    var seen = Screen.Find(Screen.Read(), arg)?.Element as VisualElement;
                    Console.WriteLine(seen == null ? $"[host] nothing on the screen reads \"{arg}\"" : $"[look] {arg}: " + Screen.Look(seen));
                    break;
                case "type":
                    Type(arg);
                    break;
                case "pull":
                    Pull(Screen.CurrentPage);
                    break;
                case "back":
                    Back();
                    break;
                case "link":
                    openLink(arg);
                    break;
                case "push":
                    receivePush(arg);
                    break;
                case "sleep":
                    app.SendSleep();
                    break;
                case "resume":
                    app.SendResume();
                    break;
                case "show":
                case "wait":
                    break;
                default:
                    Console.WriteLine("[host] commands: tap TEXT, tap outside, look TEXT, type TEXT, pull, back, link URL, push JSON, sleep, resume, wait SECONDS, show, quit");
                    break;
            }
        }

        // Into the focused text box, else the first one shown; then the keyboard's done/search key.
        static void Type(string text)
        {
            var inputs = Screen.Read().Select(l => l.Element).Where(e => e is InputView).ToList();
            var input = inputs.Contains(Screen.Focused) ? Screen.Focused : inputs.FirstOrDefault();
            switch (input)
            {
                case SearchBar search:
                    search.Text = text;
                    search.OnSearchButtonPressed();
                    break;
                case Entry entry:
                    entry.Text = text;
                    entry.SendCompleted();
                    break;
                case Editor editor:
                    editor.Text = text;
                    editor.SendCompleted();
                    break;
                default:
                    Console.WriteLine("[host] no text box on the screen");
                    break;
            }
        }

        // A pull down on the first shown list that refreshes (RefreshView, or ListView with pull-to-refresh), as its renderer reports it.
        static bool Pull(Element e)
        {
            if (e is VisualElement ve && (!ve.IsVisible || !ve.IsEnabled))
                return false;
            if (e is RefreshView rv)
            {
                ((IElementController)rv).SetValueFromRenderer(RefreshView.IsRefreshingProperty, true);
                return true;
            }
            if (e is ListView lv && lv.IsPullToRefreshEnabled)
            {
                ((IListViewController)lv).SendRefreshing();
                return true;
            }
            return ((IElementController)e)?.LogicalChildren.Any(Pull) == true;
        }

        // MainActivity.OnBackPressed: an alert is cancelled; else the top popup gets the key and is popped unless it handles it; with no popup,
        // Forms gives it to the main page (unhandled, the activity finishes and the app goes to the background),
        // and the top page of the main page's navigation stack is told.
        static void Back()
        {
            if (Screen.Alert is Xamarin.Forms.Internals.AlertArguments alert)
            {
                Screen.Alert = null;
                alert.SetResult(false);
                return;
            }
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (!popups.Last().SendBackButtonPressed())
                    PopupNavigation.Instance.PopAsync();
                return;
            }
            var app = Application.Current;
            if (app.MainPage?.SendBackButtonPressed() == false)
            {
                Console.WriteLine("[os] back: the app goes to the background");
                app.SendSleep();
            }
            pageBack(app.MainPage?.Navigation?.NavigationStack?.LastOrDefault());
        }
    }
}
