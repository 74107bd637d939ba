/*
 * Configures NLog when constructed and then hands out loggers named after the calling source file.
 * Every logger writes Trace and above to the console, and Warn and above to Log.txt in the
 * MyDocuments folder.
 */
using SelriTra.Abstractions;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace SelriTra.Droid
{
    public class NLogManager : ILoggingManager
    {
        public NLogManager()
        {
            var config = new LoggingConfiguration();
            var consoleTarget = new ConsoleTarget();

            config.AddTarget("console", consoleTarget);

            var consoleRule = new LoggingRule("*", LogLevel.Trace, consoleTarget);
            config.LoggingRules.Add(consoleRule);

            var fileTarget = new FileTarget();
            var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

            fileTarget.FileName = System.IO.Path.Combine(documentsPath, "Log.txt");

            config.AddTarget("file", fileTarget);

            var fileRule = new LoggingRule("*", LogLevel.Warn, fileTarget);
            config.LoggingRules.Add(fileRule);

            // Assigning the whole configuration replaces any earlier one, so it comes after both
            // targets and rules are set up.
            NLog.LogManager.Configuration = config;
        }

        /// <summary>
        /// The compiler fills callerFilePath at each call site, so callers normally pass nothing.
        /// </summary>
        public ILoggingService GetLog([System.Runtime.CompilerServices.CallerFilePath]string callerFilePath = "")
        {
            var name = callerFilePath;
            // Only the part after the last forward slash is kept: "/src/App/MainPage.cs" becomes
            // "MainPage.cs". A path with only backslashes keeps its full text as the logger name.
            if (name.Contains("/"))
            {
                name = name.Substring(name.LastIndexOf("/", System.StringComparison.CurrentCultureIgnoreCase) + 1);
            }
            return new NLogLogger(LogManager.GetLogger(name));
        }
    }
}
