using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the QUIK stand-in (stubs/quik/quik.lua) with the connector script on a free port and
    /// talks to its control port (port + 2).
    /// </summary>
    public sealed class QuikStandIn : IDisposable
    {
        public int Port { get; }
        private readonly Process process;

        /// <summary>The repository's root: the folder above this file's folder.</summary>
        public static string RepoRoot { get { return Path.GetDirectoryName(ThisFolder()); } }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so RepoRoot points at
        /// the folder where the source was when it was built.
        /// </summary>
        private static string ThisFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }

        public QuikStandIn(int port = 0)
        {
            Port = port != 0 ? port : FreePort();
            // The working directory is the repository root so that the relative script path
            // resolves.
            process = Process.Start(new ProcessStartInfo("lua5.4", "stubs/quik/quik.lua --port " + Port)
            {
                WorkingDirectory = RepoRoot,
                UseShellExecute = false,
            });
            var until = DateTime.Now.AddSeconds(10);
            while (!CanConnect(Port + 2))
            {
                // Gives up early if the process has already exited, rather than waiting out the
                // ten seconds.
                if (DateTime.Now > until || process.HasExited)
                    throw new InvalidOperationException("the QUIK stand-in did not start");
                Thread.Sleep(50);
            }
        }

        /// <summary>Sends one control line and returns the stand-in's one-line answer.</summary>
        public string Control(string line)
        {
            using (var client = new TcpClient("localhost", Port + 2))
            using (var stream = client.GetStream())
            {
                var bytes = Encoding.UTF8.GetBytes(line + "\n");
                stream.Write(bytes, 0, bytes.Length);
                var reader = new StreamReader(stream, Encoding.UTF8);
                return reader.ReadLine();
            }
        }

        /// <summary>Waits until the condition holds or the timeout passes.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        private static bool CanConnect(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect("localhost", port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>An even port whose next two ports are free as well.</summary>
        private static int FreePort()
        {
            while (true)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // Clearing the low bit makes the port even, so 50001 becomes 50000.
                var port = ((IPEndPoint)listener.LocalEndpoint).Port & ~1;
                listener.Stop();
                if (port > 1024 && port < 65000 && !CanConnect(port) && !CanConnect(port + 1) && !CanConnect(port + 2))
                    return port;
            }
        }

        public void Dispose()
        {
            // Kill and HasExited can throw InvalidOperationException, for example if the process
            // exits between the check and the kill. The exception is swallowed so that the process
            // handle is still disposed.
            try
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit(2000);
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
