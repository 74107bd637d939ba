/*
 * Starts the built host as a child process, feeds it a script of commands on standard input
 * followed by quit, and returns its standard output with its standard error appended. Environment
 * variables tell the host which server to call, which data folder to keep its saved state in and,
 * when given, which app version to report. Passing the same data folder to two runs lets the
 * second see what the first saved. The server URL is settled once per test process through the
 * Lazy field, either taken from the environment or by starting the built server on a free loopback
 * port. Built assemblies are found from the folder holding SelriTra.sln and the configuration name
 * of the tests' own build.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// Each run drives a whole app and a shared server: one at a time keeps the timing of a small machine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelriTra.Tests
{
    /// <summary>
    /// Runs the app in the host stand-in, as README's start command does, against the server stand-in
    /// ($SELRITRA_SERVER_URL, else one started here), and returns what it printed.
    /// </summary>
    static class HostRun
    {
        /// <summary>
        /// With the tests running from, for example, bin/Debug/net10.0/, the parent folder's name
        /// is Debug, so the host and server are taken from the same configuration's output.
        /// </summary>
        static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        static readonly string Root = FindRoot();
        public static readonly Lazy<string> Server = new Lazy<string>(StartServer);

        public static string Run(string commands, string dataFolder = null, string appVersion = null)
        {
            var start = new ProcessStartInfo("dotnet", Built("Host", "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["SELRITRA_SERVER_URL"] = Server.Value;
            start.Environment["ESSENTIALS_DATA_DIR"] = dataFolder ?? NewDataFolder();
            if (appVersion != null)
                start.Environment["APP_VERSION"] = appVersion;
            using var host = Process.Start(start);
            // Started before the script is written, so error output is drained while the host is
            // still working through its commands.
            var error = host.StandardError.ReadToEndAsync();
            // Carriage returns are dropped so Windows line endings in the test strings do not end
            // up inside commands; the trailing quit ends the session once the script has run.
            host.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
            host.StandardInput.Close();
            var output = host.StandardOutput.ReadToEndAsync();
            // After five minutes the host and its child processes are killed, and the reads then
            // end with whatever was printed up to that point.
            if (!host.WaitForExit(300000))
                host.Kill(true);
            return output.Result + error.Result;
        }

        public static string NewDataFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        static string Built(string project, string file) => Path.Combine(Root, "stubs", project, "bin", Configuration, "net10.0", file);

        static string StartServer()
        {
            var url = Environment.GetEnvironmentVariable("SELRITRA_SERVER_URL");
            if (!string.IsNullOrEmpty(url))
                return url;
            // Port 0 lets the system pick a free loopback port; the listener is stopped at once so
            // the server can bind that port itself.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("dotnet", $"{Built("Server", "SelriTra.Server.dll")} --urls {url}") { RedirectStandardOutput = true });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            // The server's output is read and dropped so that a full pipe never stalls it.
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            // Up to 100 connection attempts 200 ms apart, about 20 seconds in all, before giving
            // up.
            for (var i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", new Uri(url).Port)) return url; }
                catch (SocketException) { Thread.Sleep(200); }
            }
            throw new InvalidOperationException("the server stand-in did not start");
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "SelriTra.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
