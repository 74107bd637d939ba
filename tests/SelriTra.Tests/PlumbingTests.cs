/*
 * Tests pieces below the screens directly in the test process, with no host: the update check
 * against a small local HTTP server, the IoC container's lifetimes, and the file service's data
 * folder. Two tests change process-wide state, the service base URL in App.CurrentSettings and the
 * ESSENTIALS_DATA_DIR variable, which later code in the same process then sees. Tests in this
 * assembly run one at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using QUATEZO.Base.Injection;
using SelriTra.Abstractions;
using SelriTra.Features.AppHealth;
using SelriTra.Framework.IoC;
using SelriTra.Services;
using Xunit;

namespace SelriTra.Tests
{
    public class PlumbingTests
    {
        [Fact]
        public async Task ServicesGetTheirPathOnTheGatewayAndReadTheJsonOrNothing()
        {
            var listener = new HttpListener();
            var port = new Random().Next(20000, 40000);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            App.CurrentSettings.BaseSelriTraServiceUrl = $"http://127.0.0.1:{port}";
            string asked = null;
            // Served in this order: the first request gets a forced update with its text, and the
            // second gets a 500 with an empty body.
            var answers = new[] { (200, "{\"Data\":{\"IsForcedUpdate\":true,\"OptionalText\":\"Update now\"}}"), (500, "") };
            // The background loop answers exactly two requests, one per CheckForUpdates call, and
            // then ends; the task is not awaited.
            _ = Task.Run(async () =>
            {
                foreach (var (status, body) in answers)
                {
                    var context = await listener.GetContextAsync();
                    // Holds the path and query of the latest request, so it is checked right after
                    // the first call, before the second call overwrites it.
                    asked = context.Request.RawUrl;
                    context.Response.StatusCode = status;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });

            var service = new AppHealthService();
            var forced = await service.CheckForUpdates("Android", "1.0.0");
            Assert.Equal("/api/v2/gateway/globalsettings/appversion?deviceType=Android&version=1.0.0", asked);
            Assert.True(forced.Item2);
            Assert.Equal("Update now", forced.Item1.Message);

            // The 500 answer yields null info and a false flag rather than an exception.
            var failed = await service.CheckForUpdates("Android", "1.0.0");
            Assert.Null(failed.Item1);
            Assert.False(failed.Item2);
            listener.Stop();
        }

        interface IClock { }
        class Clock : IClock { }
        class Alarm { public IClock Clock { get; } public Alarm(IClock clock) { Clock = clock; } }

        [Fact]
        public void ContainerBuildsSingletonsOnceTransientsEachTimeAndRefusesUnknownTypes()
        {
            var container = new IoCProvider();
            var made = 0;
            container.RegisterSingleton<IFileService>(() => { made++; return new FileService(); });
            // The factory has not run at registration; it runs once, on the first resolve.
            Assert.Equal(0, made);
            Assert.Same(container.Resolve<IFileService>(), ((IContainer)container).Get<IFileService>());
            Assert.Equal(1, made);

            container.AddSingleton<IClock, Clock>();
            container.AddTransient<Alarm, Alarm>();
            var first = container.Resolve<Alarm>();
            Assert.NotSame(first, container.Resolve<Alarm>());
            // Each transient Alarm is a new object, but each receives the one Clock registered as
            // the IClock singleton.
            Assert.Same(first.Clock, container.Resolve<Alarm>().Clock);

            // Clock is registered only under IClock, so asking for the concrete type throws.
            Assert.Throws<InvalidOperationException>(() => container.Resolve<Clock>());
        }

        [Fact]
        public void FilesRoundTripInTheDataFolderAndAMissingOneReadsAsNull()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("ESSENTIALS_DATA_DIR", folder);
            var files = new FileService();
            // Before any write the file does not exist, and Read gives null.
            Assert.Null(files.Read("favourites.json"));
            files.Write("favourites.json", "[1,2]");
            Assert.Equal("[1,2]", files.Read("favourites.json"));
            Assert.True(File.Exists(Path.Combine(folder, "favourites.json")));
        }
    }
}
