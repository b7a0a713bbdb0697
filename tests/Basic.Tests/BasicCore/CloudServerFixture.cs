/*
 * Starts the stub cloud server as a separate `dotnet` process and points the app's settings at it
 * for the lifetime of one fixture instance. The constructor picks a loopback address and a fresh
 * temporary data folder, and launches the server DLL from the matching build folder. It then
 * blocks until the version endpoint answers, and only then rewrites every setting value that
 * contains the shipped base address. `Dispose` undoes this in reverse: it restores the settings,
 * kills the server process tree and deletes the data folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Basic.Core.BusinessLayer.Configuration;

namespace Basic.Tests.BasicCore
{
    /// <summary>
    /// The replacement server (stubs/CloudServer, built with the tests) started on a free loopback port with its own
    /// data folder; the app's settings (MFAppConfig.json, read as MFAppConfiguration.ConfigDictionary) are pointed at it.
    /// </summary>
    public sealed class CloudServerFixture : IDisposable
    {
        /// <summary>
        /// The address the shipped settings use; each occurrence inside any setting value is
        /// replaced with `BaseUri` in the constructor.
        /// </summary>
        private const string ShippedBase = "http://127.0.0.1:5080";
        /// <summary>
        /// A copy of the settings taken once, when the type is first used. Each fixture rewrites
        /// from this copy and restores to it, never from a dictionary that an earlier fixture
        /// already rewrote.
        /// </summary>
        private static readonly IDictionary<string, string> Shipped = new Dictionary<string, string>(MFAppConfiguration.ConfigDictionary);
        // One port for the test run: GoogleDriveConfig reads the settings once (the tests that start a server run one at a time).
        private static readonly int Port = FreePort();
        private readonly Process _server;

        public CloudServerFixture()
        {
            BaseUri = "http://127.0.0.1:" + Port;
            // The GUID makes the folder unique to each fixture, so runs never see each other's
            // server data; `Dispose` deletes it.
            DataDir = Path.Combine(Path.GetTempPath(), "CloudServerTests", Guid.NewGuid().ToString("N"));

            // tests/Basic.Tests/bin/CONFIG/TFM/ -> stubs/CloudServer/bin/CONFIG/TFM/CloudServer.dll
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // The output folder is `TFM`, so five `Parent` steps go up through `CONFIG`, `bin`,
            // `Basic.Tests` and `tests` to the repository root.
            string root = output.Parent.Parent.Parent.Parent.Parent.FullName;
            // Reuses the test build's own configuration and target-framework folder names, so the
            // server is taken from the same kind of build.
            string dll = Path.Combine(root, "stubs", "CloudServer", "bin", output.Parent.Name, output.Name, "CloudServer.dll");
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // `ArgumentList` passes each element as its own argument, so a path containing spaces
            // needs no quoting.
            foreach (string arg in new[] { dll, "--urls", BaseUri, "--data-dir", DataDir })
            {
                start.ArgumentList.Add(arg);
            }
            _server = Process.Start(start);
            // The empty handlers, together with `BeginOutputReadLine` and `BeginErrorReadLine`,
            // keep the redirected pipes drained. Otherwise the server could block once a pipe
            // buffer fills.
            _server.OutputDataReceived += (sender, e) => { };
            _server.ErrorDataReceived += (sender, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();
            // Throws if the server exits or stays silent, so the settings are rewritten only for a
            // server that has answered.
            WaitUntilAnswering();

            MFAppConfiguration.ConfigDictionary = Shipped.ToDictionary(pair => pair.Key, pair => pair.Value.Replace(ShippedBase, BaseUri));
        }

        public string BaseUri { get; }

        public string DataDir { get; }

        public void Dispose()
        {
            // Settings go back first, so they are restored even if killing the process or deleting
            // the folder throws.
            MFAppConfiguration.ConfigDictionary = new Dictionary<string, string>(Shipped);
            // `true` kills the whole process tree started by the `dotnet` host, not just the host
            // itself.
            _server.Kill(true);
            _server.WaitForExit();
            _server.Dispose();
            Directory.Delete(DataDir, true);
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused loopback port. The listener is stopped at
        /// once, so nothing holds the port until the server binds it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void WaitUntilAnswering()
        {
            using (var client = new HttpClient())
            {
                // Polls every 200 ms for at most 60 seconds. The sleep runs after each failed
                // attempt, before the elapsed time is checked again.
                for (var stopwatch = Stopwatch.StartNew(); stopwatch.Elapsed < TimeSpan.FromSeconds(60); Thread.Sleep(200))
                {
                    // A server that already exited fails at once with its exit code, instead of
                    // waiting out the full minute.
                    if (_server.HasExited)
                    {
                        throw new InvalidOperationException("The cloud server stopped with code " + _server.ExitCode);
                    }
                    try
                    {
                        // Blocks on `.Result`. Connection errors and non-success status codes both
                        // throw, are swallowed by the catch, and lead to another poll.
                        client.GetAsync(BaseUri + "/api/version/Basic/1.0").Result.EnsureSuccessStatusCode();
                        return;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            throw new TimeoutException("The cloud server did not answer at " + BaseUri);
        }
    }
}
