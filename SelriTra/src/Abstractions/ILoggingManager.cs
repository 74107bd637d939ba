/*
 * Returns a logging service for the caller; C# fills callerFilePath with the calling source file's
 * path when the argument is omitted.
 */
using System.Runtime.CompilerServices;

namespace SelriTra.Abstractions
{
    public interface ILoggingManager
    {
        ILoggingService GetLog([CallerFilePath] string callerFilePath = "");
    }
}
