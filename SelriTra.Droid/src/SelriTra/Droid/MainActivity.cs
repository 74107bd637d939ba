/*
 * Hosts the Forms application on Android. OnCreate initializes Sentry, styles the window, runs
 * base creation, then sets up popups, Firebase, Essentials, Forms flags and Forms, the image
 * loaders and app links before loading App. Push payloads and deep links arrive through
 * OnNewIntent, which OnCreate also calls for a launch intent with extras; any failure there goes
 * to the registered logger. The static Current instance and PickImageTaskCompletionSource link
 * image-pick requests to OnActivityResult. Back presses go first to the popup stack and then to
 * the top page. AttachBaseContext pins the font scale to 1, and OnBeforeSend drops app-hang,
 * network and auth errors before they are sent.
 */
using System;
using QUATEZO.Base.Logs;
using QUATEZO.BrandedView;
using Android.OS;
using Android.Runtime;
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using Com.Symetec.Android;
using Android.Gms.Ads;
using Org.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SelriTra.Droid;
using FFImageLoading.Forms.Platform;
using Xamarin.Forms.Platform.Android.AppLinks;
using QUATEZO.Models;
using Newtonsoft.Json;
using SelriTra.Models;
using Rg.Plugins.Popup;
using System.Threading.Tasks;
using Firebase;
using QUATEZO.Videos;
using Kumulos;
using SelriTra.Handlers;
using Sentry;
using System.Linq;
using Xamarin.Essentials.Interfaces;
using SelriTra.Injection;

[assembly: Dependency(typeof(SelriTra.Droid.DeviceOrientation))]
namespace SelriTra.Droid
{
    /// <summary>
    /// SingleTask sends later launches to OnNewIntent of the existing instance. The filters route
    /// the custom scheme and the two web hosts here as ACTION_VIEW intents, which OnNewIntent
    /// handles in its deep-link branch.
    /// </summary>
    [Activity(Label = "QUATEZO LORVOTIX Live", Icon = "@drawable/AppIcons", Theme = "@style/MainTheme", Exported = false, MainLauncher = false, LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new [] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "selritra", DataHost = "scores")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "http", DataHost = "www.tennisscores.example", DataPathPrefix = "/", AutoVerify = true)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "https", DataHost = "links.tennisscores.example", AutoVerify = true, Label = "deepLabel")]
    public class MainActivity : FormsAppCompatActivity
    {
        App _app;
        // Only results that carry this request code complete PickImageTaskCompletionSource.
        public static readonly int PickImageId = 1000;
        // Assigned before base.OnCreate and before the Firebase initialization that uses it.
        public static MainActivity Current { private set; get; }
        // The caller assigns this before starting the picker. It completes with the picked URI
        // text, or with null when the result is not Ok or has no data.
        public TaskCompletionSource<string> PickImageTaskCompletionSource { set; get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs before anything else in OnCreate, including base.OnCreate.
            SetupCrashlytics();
            Current = this;

            // Forms reads these layouts during base.OnCreate, so they must be set first.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            // Set status bar color to transparent
            Window.SetStatusBarColor(Color.Transparent.ToAndroid());
            // Change status bar icons color
            WindowInsetsControllerCompat windowInsetsController = ViewCompat.GetWindowInsetsController(Window.DecorView);
            if (windowInsetsController != null)
            {
                windowInsetsController.AppearanceLightStatusBars = true;
            }

            base.OnCreate(savedInstanceState);

            Popup.Init(this);
            FirebaseApp.InitializeApp(Current);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            // Flags take effect only if they are set before Forms.Init below.
            Forms.SetFlags("CarouselView_Experimental", "IndicatorView_Experimental", "ShellUWPRenderer_Experimental", "SwipeView_Experimental");
            Forms.SetFlags("UseLegacyRenderers");
            Forms.Init(this, savedInstanceState);
            Android.Glide.Forms.Init(this);
            CachedImageRenderer.Init(false);
            AndroidAppLinks.Init(this);

            _app = new App();
            LoadApplication(_app);
            // handling intents when the app is in the background
            if (Intent?.Extras != null && Xamarin.Forms.Application.Current.MainPage != null)
            {
                // Runs only when the launch intent has extras and App has set a main page.
                // Otherwise this launch intent is not handled here.
                OnNewIntent(Intent);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == PickImageId)
            {
                // A cancelled pick and a missing intent are treated the same: the result is null.
                if ((resultCode == Result.Ok) && (data != null))
                {
                    PickImageTaskCompletionSource.SetResult(data.DataString);
                }
                else
                {
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Essentials needs this forwarding to finish its own pending permission requests.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnNewIntent(Intent intent)
        {
            try
            {
                // An intent without this extra gives null, which sends control to the deep-link
                // branch.
                PushMessage message = (PushMessage)intent.GetParcelableExtra("com.kumulos.push.message");

                JSONObject data = message?.Data;

                if (data != null)
                {
                    var json = data.ToString();

                    QUATEZOPushData notification = JsonConvert.DeserializeObject<QUATEZOPushData>(json);

                    if (Xamarin.Forms.Application.Current != null)
                    {
                        NotificationsConfiguration.HandleNotifications(notification);
                    }
                }
                else
                {
                    // Push data takes precedence; the intent URI is used only when there is no
                    // push payload.
                    if (intent.Data != null)
                    {
                        DeepLinkingConfiguration.HandleDeepLink(intent.Data.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures such as a bad cast or bad JSON are logged through the service locator
                // and then swallowed.
                ILogger logService = ServiceLocator.Container.Get<ILogger>();
                logService.TrackException(ex);
            }
        }
        
        public async override void OnBackPressed()
        {
            // The popup library gets the press first, with the default handler as its fallback.
            if (Popup.SendBackPressed(() => base.OnBackPressed()))
            {
                // SendBackPressed has already handled the top popup.
                return;
            }
            else
            {
                // Only a top page derived from ContentBasePage is notified; any other page gets
                // nothing here.
                var stack = Xamarin.Forms.Application.Current.MainPage.Navigation?.NavigationStack?.LastOrDefault();
                (stack as SelriTra.Pages.ContentBasePage)?.OnBackPress();
            }
        }

        protected override void AttachBaseContext(Context @base)
        {
            // Copies the current configuration but forces FontScale to 1, so the system font-size
            // setting does not enlarge sp text.
            Android.Content.Res.Configuration overrideConfiguration = new Android.Content.Res.Configuration(@base.Resources.Configuration)
            {
                FontScale = 1f
            };

            // The context is built from the application context, not from @base.
            Context context = Android.App.Application.Context.CreateConfigurationContext(overrideConfiguration);

            base.AttachBaseContext(context);
        }

        // Configures Sentry, despite the method's name. Debug is off, and a traces sample rate of
        // 0.5 means roughly one transaction in two is traced. Each error event passes through
        // OnBeforeSend.
        void SetupCrashlytics()
        {
            bool crashlyticsDebug = false; //Set true for Crashlytics debug
            double crashlyticsSampleRate = 0.5;
            SentryXamarin.Init(configureOptions =>
            {
                configureOptions.Dsn = AppSettings.SentryDsn;
                configureOptions.Debug = crashlyticsDebug;
                configureOptions.TracesSampleRate = crashlyticsSampleRate;
                configureOptions.AddXamarinFormsIntegration();
                configureOptions.SetBeforeSend(OnBeforeSend);
            });
        }

        // Returning null discards an event; otherwise the event is returned unchanged. If the
        // filter itself throws, the event is still sent.
        SentryEvent OnBeforeSend(SentryEvent sentryEvent)
        {
            try
            {
                if (sentryEvent?.SentryExceptions != null)
                {
                    // Only the first entry of SentryExceptions is compared against AppHanging.
                    if (sentryEvent.SentryExceptions.FirstOrDefault()?.Type == Constants.AppHanging)
                    {
                        return null;
                    }
                }

                if (sentryEvent != null)
                {
                    if (sentryEvent.Exception?.Message != null)
                    {
                        // Case-sensitive substring checks. A message that contains any of these
                        // markers anywhere is dropped.
                        if (sentryEvent.Exception.Message.Contains(Constants.NoHost)
                            || sentryEvent.Exception.Message.Contains(Constants.OperationCanceled)
                            || sentryEvent.Exception.Message.Contains(Constants.InternetOffline)
                            || sentryEvent.Exception.Message.Contains(Constants.UnreachNetwork)
                            || sentryEvent.Exception.Message.Contains(Constants.NetworkDown)
                            || sentryEvent.Exception.Message.Contains(Constants.NoRoute)
                            || sentryEvent.Exception.Message.Contains(Constants.NoServerConnection)
                            || sentryEvent.Exception.Message.Contains(Constants.AuthFailed))
                        {
                            return null;
                        }
                    }


                }

                if (sentryEvent != null)
                {
                    if (sentryEvent.Exception?.InnerException?.Message != null)
                    {
                        // The same markers are checked on the inner exception. For example, an
                        // outer message without a marker is still dropped if its inner message
                        // contains NoHost.
                        if (sentryEvent.Exception.InnerException.Message.Contains(Constants.NoHost)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.OperationCanceled)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.InternetOffline)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.UnreachNetwork)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.NetworkDown)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.NoRoute)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.NoServerConnection)
                            || sentryEvent.Exception.InnerException.Message.Contains(Constants.AuthFailed))
                        {
                            return null;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                return sentryEvent;
            }
            return sentryEvent;
        }
    }
}
