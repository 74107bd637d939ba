/*
 * Wraps the ATPX.IoCProvider container in a single shared instance. Creating that instance
 * initializes ATPX, so Resolve and RegisterServices can use the container. RegisterServices picks
 * the three service base URLs from an environment variable. It then registers two platform
 * services from Xamarin's DependencyService and the feature services as container singletons.
 * Next, each layer's module registrar adds its own registrations. Finally, the method publishes
 * the container to Injection.ServiceLocator and sets App.AreServicesRegistered.
 */
using System;
using SelriTra.Framework.IoC;
using Xamarin.Forms;
using SelriTra.Models;
using SelriTra.Abstractions;
using SelriTra.Features.Scores.Services;
using SelriTra.Services;
using SelriTra.Features.Favourites;
using SelriTra.Features.Feedback;
using SelriTra.Features.Config;
using SelriTra.Features.Tournament;
using SelriTra.Features.Videos;
using SelriTra.Features.Rankings.Services;
using SelriTra.Features.Player.Service;
using SelriTra.Features.MatchDetails.Services;
using SelriTra.Features.Head2Head.Services;
using SelriTra.Features.AppHealth;
using SelriTra.Features.Partners.Service;
using SelriTra.Features.ChallengerTV;
using SelriTra.Features.Media.Services;
using SelriTra.Features.ZALTAVANImages;

namespace SelriTra.Utils
{
    public class ServiceLocator
    {
        /// <summary>
        /// Built on first access, which runs the protected constructor once.
        /// </summary>
        public static ServiceLocator Instance { get; } = new ServiceLocator();

        protected ServiceLocator()
        {
            // Runs before any Resolve or registration, because both read ATPX.IoCProvider.
            ATPX.Initialize();
        }

        /// <summary>
        /// Generic form for reference types. It gives the same result as Resolve(Type) with
        /// typeof(T).
        /// </summary>
        public T Resolve<T>()
            where T : class
        {
            return ATPX.IoCProvider.Resolve<T>();
        }

        public object Resolve(Type type)
        {
            return ATPX.IoCProvider.Resolve(type);
        }

        /// <summary>
        /// The useMockServices argument is not read anywhere in this method.
        /// </summary>
        public void RegisterServices(bool useMockServices)
        {
            // These addresses must be set before HttpClientFactory first builds a client, because
            // each client reads its base address only once.
            // SELRITRA_SERVER_URL (e.g. http://127.0.0.1:5080) points all three at the server stand-in.
            var server = Environment.GetEnvironmentVariable("SELRITRA_SERVER_URL");
            // When the variable holds some server root S, the three URLs become S/main, S/lorvotix
            // and S/content. When it is unset or empty, the fixed defaults are used.
            App.CurrentSettings.BaseSelriTraServiceUrl = string.IsNullOrEmpty(server) ? "https://app.sports-hub.example" : $"{server}/main";
            App.CurrentSettings.BaseLORVOTIXSelriTraServiceUrl = string.IsNullOrEmpty(server) ? "https://webapi-gateway.sports-hub.example" : $"{server}/lorvotix";
            App.CurrentSettings.BaseLORVOTIXContentServiceUrl = string.IsNullOrEmpty(server) ? "https://content-api.sports-hub.example" : $"{server}/content";

            // These two are fetched from DependencyService now, so the instance that exists at
            // this moment is registered. The feature services below are registered through
            // factories instead.
            ATPX.IoCProvider.RegisterSingleton<INotificationService>(DependencyService.Get<INotificationService>());
            ATPX.IoCProvider.RegisterSingleton<ITelemetryService>(DependencyService.Get<ITelemetryService>());
            // Passed as factory lambdas, so when each service is constructed is left to the
            // container.
            ATPX.IoCProvider.RegisterSingleton<IScoresService>(() => new ScoresService());
            ATPX.IoCProvider.RegisterSingleton<IFileService>(() => new FileService());
            ATPX.IoCProvider.RegisterSingleton<IFavouriteService>(() => new FavouriteService());
            ATPX.IoCProvider.RegisterSingleton<IDialogService>(() => new DialogService());
            ATPX.IoCProvider.RegisterSingleton<IFeedbackService>(() => new FeedbackService());
            ATPX.IoCProvider.RegisterSingleton<IGlobalSettingsService>(() => new GlobalSettingsService());
            ATPX.IoCProvider.RegisterSingleton<ITournamentService>(() => new TournamentService());
            ATPX.IoCProvider.RegisterSingleton<IVideosService>(() => new VideosService());
            ATPX.IoCProvider.RegisterSingleton<IRankingsService>(() => new RankingsService());
            ATPX.IoCProvider.RegisterSingleton<IPlayerService>(() => new PlayerService());
            ATPX.IoCProvider.RegisterSingleton<IMatchDetailsService>(() => new MatchDetailsService());
            ATPX.IoCProvider.RegisterSingleton<IHead2HeadService>(() => new Head2HeadService());
            ATPX.IoCProvider.RegisterSingleton<IAppHealthService>(() => new AppHealthService());
            ATPX.IoCProvider.RegisterSingleton<IPartnerService>(() => new PartnerService());
            ATPX.IoCProvider.RegisterSingleton<IChallengerTvService>(() => new ChallengerTvService());
            ATPX.IoCProvider.RegisterSingleton<IMediaService>(() => new MediaService());
            ATPX.IoCProvider.RegisterSingleton<IImageServices>(() => new ImageServices());
            // The layers' modules register into the same container, which static users read as Injection.ServiceLocator.Container.
            foreach (var module in new QUATEZO.Base.Injection.IModuleRegistrar[] { new QUATEZO.Base.Injection.ModuleRegistrar(), new QUATEZO.Services.Injection.ModuleRegistrar(),
                new QUATEZO.ViewModels.Injection.ModuleRegistrar(), new SelriTra.ViewModels.Injection.ModuleRegistrar(), new Injection.ModuleRegistrar() })
                module.Register(ATPX.IoCProvider);
            // Published only after every module has registered, so static users see the finished
            // container.
            Injection.ServiceLocator.Container = ATPX.IoCProvider;
            // Set last, so it becomes true only if every step above completed without throwing.
            App.AreServicesRegistered = true;
        }
    }
}
