/*
 * Static, settable holder for the service container that other classes resolve services from.
 */
using QUATEZO.Base.Injection;

namespace SelriTra.Injection
{
    public class ServiceLocator
    {
        public static IContainer Container { get; set; }
    }
}
