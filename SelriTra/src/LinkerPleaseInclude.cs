/*
 * Through the alias, ModuleRegistrar here means the QUATEZO services registrar, not SelriTra's;
 * IncludeServices calls Register with null when given an instance.
 */
using QUATEZO.Base.Injection;
using QUATEZO.Services.Injection;
using ModuleRegistrar = QUATEZO.Services.Injection.ModuleRegistrar;
using SelriTra.ViewModels;

namespace SelriTra
{
    public static class LinkerPleaseInclude
    {
        public static void IncludeServices(ModuleRegistrar moduleRegistrar)
        {
            moduleRegistrar?.Register(null);
        }
    }
}
