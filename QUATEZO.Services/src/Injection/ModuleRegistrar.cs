/*
 * Registers this assembly's services with the container. The message bus, popup service and
 * language mapper are transient, while the defaults provider, parameter values provider and
 * preferences repository are singletons.
 */
using QUATEZO.Services.Mappers.Enums;
using QUATEZO.Services.Message;
using QUATEZO.Services.Popup;
using QUATEZO.Services.Providers;
using QUATEZO.Base.Injection;
using QUATEZO.Models.Enums;
using QUATEZO.Services.Repositories;

namespace QUATEZO.Services.Injection
{
    public class ModuleRegistrar : IModuleRegistrar
    {
        /// <summary>
        /// PreferencesRepository's constructor takes an IDefaultsProvider, and that dependency is
        /// satisfied by the DefaultsProvider registration made here.
        /// </summary>
        public void Register(IServiceRegistrar serviceCollection)
        {
            // Message
            serviceCollection.AddTransient<IMessageBus, MessageBus>();

            // Popup
            serviceCollection.AddTransient<IPopupService, PopupService>();

            // Providers
            serviceCollection.AddSingleton<IDefaultsProvider, DefaultsProvider>();
            serviceCollection.AddSingleton<IParamValuesProvider, ParamValuesProvider>();

            // Repositories
            serviceCollection.AddSingleton<IPreferencesRepository, PreferencesRepository>();

            // Mappers
            serviceCollection.AddTransient<IEnumToStringMapper<PreferredLanguage>, PreferredLanguageToStringMapper>();
        }
    }
}
