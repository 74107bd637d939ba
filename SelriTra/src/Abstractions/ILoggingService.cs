/*
 * Declares six log levels, from Trace up to Fatal, each taking a text plus a params array of extra
 * arguments.
 */
namespace SelriTra.Abstractions
{
    public interface ILoggingService
    {
        void Trace(string text, params object[] args);

        void Debug(string text, params object[] args);

        void Info(string text, params object[] args);

        void Warn(string text, params object[] args);

        void Error(string text, params object[] args);

        void Fatal(string text, params object[] args);
    }
}
