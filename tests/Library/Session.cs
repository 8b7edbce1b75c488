/*
 * Two test helpers. Session subscribes concurrent queues and a counter to QLuaAPI's events before
 * calling Start, so nothing raised during the first connect is missed, and its Dispose stops the
 * API. FakeScript binds a request listener on an even loopback port and a callback listener on the
 * next one, then accepts request connections on a background thread. It serves each connection on
 * its own thread, reading one JSON request per line and writing one JSON answer per line. Tests
 * create the FakeScript first and hand its Port to a Session; queues and Interlocked are used
 * because events and socket threads run off the test thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Connector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuikLuaConnector;

namespace Tests.Library
{
    /// <summary>
    /// A QLuaAPI started on a port, with what it reports: errors (Error and ErrorException),
    /// state changes and callbacks. Dispose stops it.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly QLuaAPI Api = new QLuaAPI();
        /// <summary>
        /// Error messages go in as they are, and exceptions as type name, colon and message, the
        /// form the tests compare with, such as "IOException: ...".
        /// </summary>
        public readonly ConcurrentQueue<string> Errors = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<ConnectorState> States = new ConcurrentQueue<ConnectorState>();
        public readonly ConcurrentQueue<CallbackEventArgs> Callbacks = new ConcurrentQueue<CallbackEventArgs>();
        /// <summary>
        /// A public field so Interlocked.Increment can take it by ref; WaitFor conditions read it
        /// from the test thread.
        /// </summary>
        public int Connects;

        public Session(int port)
        {
            Api.Error += (s, e) => Errors.Enqueue(e.ErrorMessage);
            Api.ErrorException += (s, e) => Errors.Enqueue(e.Exception.GetType().Name + ": " + e.Exception.Message);
            Api.Callback += (s, e) => Callbacks.Enqueue(e);
            // Runs after QLuaAPI's own handler, so a counted connect has passed the version check
            Api.StateChanged += (s, e) =>
            {
                States.Enqueue(e.NewState);
                if (e.NewState == ConnectorState.Connected) Interlocked.Increment(ref Connects);
            };
            // Start comes last so every handler is attached before the first state change.
            Api.Start("localhost", port);
        }

        public static Session Connected(int port)
        {
            var session = new Session(port);
            // Connects > 0 proves a connect passed the version check, and the current State rules
            // out one that has already dropped again.
            if (!QuikStandIn.WaitFor(() => session.Connects > 0 && session.Api.State == ConnectorState.Connected))
                throw new InvalidOperationException("not connected: " + string.Join("; ", session.Errors));
            return session;
        }

        public void Dispose()
        {
            Api.Stop();
        }
    }

    /// <summary>
    /// A fake connector script on a free port pair: answers the version requests with the given
    /// versions, any other RunScript code with [code]; holds "hold" until Release, never answers
    /// "never". Records the codes in arrival order.
    /// </summary>
    public sealed class FakeScript : IDisposable
    {
        /// <summary>
        /// The request port, always even; the callback listener sits on Port + 1.
        /// </summary>
        public readonly int Port;
        /// <summary>
        /// Holds every code across all connections, version requests included.
        /// </summary>
        public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();
        /// <summary>
        /// Manual reset: once set it stays set, so every later "hold" is answered at once.
        /// </summary>
        public readonly ManualResetEvent Release = new ManualResetEvent(false);
        /// <summary>
        /// Incremented once per accepted request connection; a reconnect makes it 2.
        /// </summary>
        public int Connections;
        private readonly string script_version, quik_version;
        private readonly TcpListener requests, callbacks;

        public FakeScript(string script_version = "1.0.0.0", string quik_version = "9.1.0.5")
        {
            this.script_version = script_version;
            this.quik_version = quik_version;
            while (true)
            {
                // bind(0) gives odd ports here: take the even one below it, as QuikStandIn does
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                // Clearing the low bit takes the even port at or below the probe's, e.g. 50001
                // becomes 50000 for requests and 50001 for callbacks; if either port is taken, the
                // loop probes again.
                Port = ((IPEndPoint)probe.LocalEndpoint).Port & ~1;
                probe.Stop();
                requests = new TcpListener(IPAddress.Loopback, Port);
                callbacks = new TcpListener(IPAddress.Loopback, Port + 1);
                try
                {
                    requests.Start();
                    callbacks.Start();
                    break;
                }
                catch (SocketException)
                {
                    // Frees the request port when only the callback port failed, so the next pass
                    // can bind.
                    requests.Stop();
                }
            }
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            try
            {
                // Ends when Dispose stops the listener and AcceptTcpClient throws; the exception
                // is swallowed.
                while (true)
                {
                    var client = requests.AcceptTcpClient();
                    Interlocked.Increment(ref Connections);
                    // One thread per connection, so a reconnect is served even while an older
                    // connection's thread is still blocked on "hold".
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8);
                // UTF8Encoding(false) writes no byte order mark ahead of the first JSON line, and
                // AutoFlush sends each answer as soon as it is written.
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var request = JObject.Parse(line);
                    var code = (string)request["data"]["code"];
                    Received.Enqueue(code);
                    // By default the answer is a one-element array holding the code, which is why
                    // tests read [0] back as the code they sent.
                    JToken data = new JArray(code);
                    // The version requests are recognised by substring. "never" skips the answer,
                    // and "hold" blocks this connection's thread, so later requests on it wait in
                    // the socket.
                    if (code.Contains("SCRIPT_VERSION")) data = new JObject { ["version"] = script_version };
                    else if (code.Contains("getInfoParam(\"VERSION\")")) data = new JObject { ["res"] = quik_version };
                    else if (code == "never") continue;
                    else if (code == "hold") Release.WaitOne();
                    // The request's id is echoed so the API can pair the answer with its request.
                    writer.WriteLine(JsonConvert.SerializeObject(new { id = request["id"], status = "Success", data, error = (string)null }));
                }
            }
            catch (Exception) { }
            client.Close();
        }

        public void Dispose()
        {
            // Release is set first so a thread blocked on "hold" can finish.
            Release.Set();
            requests.Stop();
            callbacks.Stop();
        }
    }
}
