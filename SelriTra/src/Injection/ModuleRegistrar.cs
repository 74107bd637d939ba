/*
 * Registers PromotionTracker as the single shared implementation of IPromotionTracker in the
 * service registrar.
 */
using QUATEZO.Base.Injection;
using QUATEZO.Services.Injection;
using SelriTra.Services;
using Plugin.Multilingual;

namespace SelriTra.Injection
{
    public class ModuleRegistrar : IModuleRegistrar
    {
        public void Register(IServiceRegistrar serviceCollection)
        {
            serviceCollection.AddSingleton<IPromotionTracker, PromotionTracker>();
        }
    }
}
