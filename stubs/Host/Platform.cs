// Host stand-in: the headless Xamarin.Forms platform that the Android head (Forms.Init in SelriTra.Droid's MainActivity) installs on a phone:
// one UI thread with a work queue and timers, Device.PlatformServices reporting Android, a phone-sized screen, system resources.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    // The UI thread: runs queued work one item at a time; awaits started on it continue on it.
    // Work that timers and animations start (and what it posts in turn) is background: it does not keep a step busy.
    class UiThread : SynchronizationContext
    {
        static readonly AsyncLocal<bool> background = new AsyncLocal<bool>();
        readonly BlockingCollection<(Action Work, bool Background)> queue = new BlockingCollection<(Action, bool)>();
        readonly Thread thread;
        int running;
        long lastWorkTicks = Environment.TickCount64;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((() => d(state), background.Value));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
                d(state);
            else
                Run(() => d(state)).Wait();
        }

        public override SynchronizationContext CreateCopy() => this;

        public void PostBackground(Action action) => queue.Add((() =>
        {
            background.Value = true;
            try { action(); }
            finally { background.Value = false; }
        }, true));

        // Runs the action on the UI thread; the task ends when it has run.
        public Task Run(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            queue.Add((() =>
            {
                try { action(); done.SetResult(true); }
                catch (Exception ex) { done.SetException(ex); }
            }, false));
            return done.Task;
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var item in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref running, item.Background ? 0 : 1);
                try { item.Work(); }
                // On a phone an exception thrown on the UI thread ends the app; here it is shown and the app goes on.
                catch (Exception ex) { Console.WriteLine("[crash] " + ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace); }
                finally
                {
                    if (!item.Background)
                        Interlocked.Exchange(ref lastWorkTicks, Environment.TickCount64);
                    Interlocked.Exchange(ref running, 0);
                }
            }
        }

        // Idle: no app work queued or running, no HTTP request under way, and none of either for quietMs.
        public void WaitIdle(int quietMs = 300, int maxMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < maxMs)
            {
                Thread.Sleep(20);
                if (!queue.Any(i => !i.Background) && running == 0 && HttpWatch.InFlight == 0
                    && Environment.TickCount64 - Math.Max(Interlocked.Read(ref lastWorkTicks), HttpWatch.LastTicks) >= quietMs)
                    return;
            }
        }
    }

    // Counts the app's HTTP requests under way, from the events .NET's HttpClient reports, and when the last one answered.
    class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int inFlight;
        static long lastTicks;
        public static int InFlight => inFlight;
        public static long LastTicks => Interlocked.Read(ref lastTicks);

        public static void Start() => DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
            {
                Interlocked.Exchange(ref lastTicks, Environment.TickCount64);
                Interlocked.Decrement(ref inFlight);
            }
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }

    class PlatformServices : IPlatformServices
    {
        readonly UiThread ui;
        public PlatformServices(UiThread ui) => this.ui = ui;

        public bool IsInvokeRequired => !ui.IsCurrent;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => ui.Post(_ => action(), null);

        // The callback runs on the UI thread after each interval, for as long as it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => ui.PostBackground(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }));
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker() => new UiTicker(ui);

        // With the XAML reader's (its resource loader reads ResourceDictionary Source files), loaded or not yet.
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        // Android's sizes in dp, as its renderers give them.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore();

        public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);

        public void QuitApplication()
        {
            Console.WriteLine("[app] quit");
            Environment.Exit(0);
        }

        // A rough measure of a native view: text at about half its font size per character, wrapped to the width.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var width = double.IsInfinity(widthConstraint) ? Phone.Width : widthConstraint;
            var text = Screen.TextOf(view);
            if (string.IsNullOrEmpty(text))
                return new SizeRequest(new Size(view is ItemsView || view is ListView ? width : Math.Min(width, 40), 40));
            var size = (view as Label)?.FontSize ?? (view as Button)?.FontSize ?? 14;
            var lineWidth = text.Length * size * 0.5;
            var lines = Math.Max(1, Math.Ceiling(lineWidth / width));
            return new SizeRequest(new Size(Math.Min(lineWidth, width), lines * size * 1.3));
        }
    }

    // Drives animations. There is no one to watch them, so the phone has animations switched off: Forms then
    // gives each animation its end value at once.
    class UiTicker : Ticker
    {
        readonly UiThread ui;
        Timer timer;
        public UiTicker(UiThread ui) => this.ui = ui;
        public override bool SystemEnabled => false;
        protected override void EnableTimer() => timer = new Timer(_ => ui.PostBackground(() => SendSignals()), null, 16, 16);
        protected override void DisableTimer() => timer?.Dispose();
    }

    // The screen: 1080x2340 px at density 2.75, held upright.
    class Phone : DeviceInfo
    {
        public const double Width = 1080 / 2.75, Height = 2340 / 2.75;
        public override Size PixelScreenSize => new Size(1080, 2340);
        public override Size ScaledScreenSize => new Size(Width, Height);
        public override double ScalingFactor => 2.75;
    }

    // The styles the platform supplies for Device.Styles keys.
    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            void Add(string key, double size) =>
                resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            Add(Device.Styles.TitleStyleKey, 24);
            Add(Device.Styles.SubtitleStyleKey, 16);
            Add(Device.Styles.BodyStyleKey, 14);
            Add(Device.Styles.CaptionStyleKey, 12);
            Add(Device.Styles.ListItemTextStyleKey, 16);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return resources;
        }
    }

    // AndroidAppLinks: the app's pages register links to themselves with the phone's search index.
    class AppLinks : IAppIndexingProvider, IAppLinks
    {
        public readonly List<IAppLinkEntry> Registered = new List<IAppLinkEntry>();

        IAppLinks IAppIndexingProvider.AppLinks => this;

        public void RegisterLink(IAppLinkEntry link)
        {
            if (link == null)
                return;
            Registered.RemoveAll(l => l.AppLinkUri == link.AppLinkUri);
            Registered.Add(link);
            Console.WriteLine("[applinks] registered " + link.AppLinkUri + " " + link.Title);
        }

        public void DeregisterLink(IAppLinkEntry link) => DeregisterLink(link?.AppLinkUri);

        public void DeregisterLink(Uri uri)
        {
            if (Registered.RemoveAll(l => l.AppLinkUri == uri) > 0)
                Console.WriteLine("[applinks] deregistered " + uri);
        }
    }

    static class Platform
    {
        // What Forms.Init does on the phone, headless; returns the UI thread.
        public static UiThread Init()
        {
            var ui = new UiThread();
            Device.PlatformServices = new PlatformServices(ui);
            Device.Info = new Phone();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(new[] { "CarouselView_Experimental", "IndicatorView_Experimental", "ShellUWPRenderer_Experimental", "SwipeView_Experimental", "UseLegacyRenderers" });
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            HttpWatch.Start();
            return ui;
        }
    }

    // The app's isolated storage (image cache): a folder in the temp directory.
    class FolderStore : IIsolatedStorageFile
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "selritra-host-store");
        string Full(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
