/*
 * Runs Authorization.CheckUpdateAsync three times, against a Python update server on a free local
 * port or against nothing, and records what NewVersionAvailable raises. Check points the settings
 * and the shared AuthService instance, read by reflection, at that port. It then starts the
 * server, calls the check and pumps messages until the CheckUpdateCompleted counter rises, and
 * kills the server in finally. The test hooks both events first and restores the URLs and handlers
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Scalper.Components;
using Scalper.Properties;
using Scalper.WebServices;
using Authorization = Scalper.Components.Authorization;
using Xunit;

namespace Tests.Program.UI
{
    /// <summary>Authorization.CheckUpdateAsync against the update stand-in (stubs/update-server).</summary>
    public class UpdateCheckTests
    {
        /// <summary>
        /// Passed to the server and expected back in the announced version.
        /// </summary>
        private const string Url = "http://localhost/Scalper-setup.zip";

        /// <summary>
        /// The service instance that Authorization keeps in its private static WS field, so its Url
        /// and completion event can be set here.
        /// </summary>
        private readonly AuthService service = (AuthService)typeof(Authorization)
            .GetField("WS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>
        /// Versions raised by NewVersionAvailable during the current check; cleared at each check.
        /// </summary>
        private readonly List<LastVersion> raised = new List<LastVersion>();
        /// <summary>
        /// Counts CheckUpdateCompleted events; a check is over when it rises past its value before
        /// the call.
        /// </summary>
        private int completed;

        /// <summary>
        /// Runs one check against a stand-in serving the given version (none: no service) and
        /// returns what NewVersionAvailable carried, or null.
        /// </summary>
        private LastVersion Check(string version)
        {
            // Binding to port 0 lets the system pick a free port. It is read and released so the
            // server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Settings.Default.AuthServiceUrl = "http://localhost:" + port + "/AuthService.asmx";
            // Authorization builds its service once, and other tests may have done so already.
            using (var fresh = new AuthService())
                service.Url = fresh.Url;

            Process server = null;
            // With no version no server is started, so the request finds nothing on the port.
            if (version != null)
            {
                // Starts the update script from the repository root with the port, version,
                // download URL and description.
                server = Process.Start(new ProcessStartInfo("python3", string.Format(
                    "stubs/update-server/update_server.py --port {0} --version {1} --url {2} --description Fixes", port, version, Url))
                {
                    WorkingDirectory = QuikStandIn.RepoRoot,
                    UseShellExecute = false,
                    RedirectStandardError = true,
                });
                // Reading stderr asynchronously keeps the child from blocking on a full pipe.
                server.BeginErrorReadLine();
                // Waits until the port accepts connections or the process exits, and fails if it
                // exited.
                Assert.True(QuikStandIn.WaitFor(() => server.HasExited || CanConnect(port)) && !server.HasExited);
            }
            try
            {
                raised.Clear();
                var before = completed;
                // The counter is read before the call, so only this call's completion ends the
                // wait.
                Authorization.CheckUpdateAsync();
                // the reply may be posted to this thread's message queue
                Assert.True(QuikStandIn.WaitFor(() => { Application.DoEvents(); return completed > before; }, 20000));
                // Null when no event was raised; SingleOrDefault throws if more than one was.
                return raised.SingleOrDefault();
            }
            finally
            {
                if (server != null)
                {
                    // Kills and waits for the server, so the next check starts without it.
                    server.Kill();
                    server.WaitForExit();
                    server.Dispose();
                }
            }
        }

        /// <summary>
        /// True if a TCP connection to the port succeeds; the client is closed at once.
        /// </summary>
        private static bool CanConnect(int port)
        {
            try
            {
                using (new TcpClient("localhost", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void ANewerVersionIsAnnouncedAndAStoppedServiceLogged()
        {
            var saved = Settings.Default.AuthServiceUrl;
            var savedUrl = service.Url;
            // Both handlers are kept in variables so the same delegates can be removed in finally.
            EventHandler<NewVersionEventArgs> onNew = (s, e) => raised.Add(e.VersionInfo);
            CheckUpdateCompletedEventHandler onDone = (s, e) => completed++;
            Authorization.NewVersionAvailable += onNew;
            service.CheckUpdateCompleted += onDone;
            try
            {
                var own = typeof(Authorization).Assembly.GetName().Version;
                // One major version above the assembly's own, so it always counts as newer.
                var newer = new Version(own.Major + 1, 0, 0, 0);
                var found = Check(newer.ToString());
                Assert.Equal(newer, found.Version);
                Assert.Equal(Url, found.Url);
                Assert.Equal("Fixes", found.Description);

                // The program's own version raises nothing.
                Assert.Null(Check(own.ToString()));

                var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Errorlog.txt");
                // The log's length before the check, so only text appended by it is read.
                var length = File.Exists(log) ? new FileInfo(log).Length : 0;
                Assert.Null(Check(null));
                // FileShare.ReadWrite allows reading while the log may still be open for writing.
                using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Seek(length, SeekOrigin.Begin);
                    // A failed check must append a warning entry to the log.
                    Assert.Contains("|Warn|", new StreamReader(stream).ReadToEnd());
                }
            }
            finally
            {
                Authorization.NewVersionAvailable -= onNew;
                service.CheckUpdateCompleted -= onDone;
                // Both the setting and the shared service's Url are restored, since the service
                // keeps its own copy.
                Settings.Default.AuthServiceUrl = saved;
                service.Url = savedUrl;
            }
        }
    }
}
