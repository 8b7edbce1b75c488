using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuikLuaConnector;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Connector
{
    /// <summary>
    /// One connection to the lua script: the request socket (port P) with its sender and reader
    /// threads, and the callback socket (port P+1) with its reader thread. Every message is one
    /// JSON object on one UTF-8 line. One request is in flight at a time, so the queue holds the
    /// others while the script is busy and the highest priority leaves next. Closing the
    /// connection, from either side, completes every waiting request with null.
    /// </summary>
    internal class QLuaConnection
    {
        private static readonly Encoding utf8 = new UTF8Encoding(false);

        private readonly TcpClient requests;
        private readonly TcpClient callbacks;
        private readonly Action<string, JObject> onCallback;
        private readonly Action<Exception> onError;
        // Requests not sent yet, highest priority first and FIFO within a priority. The list is
        // also the lock of the connection's state.
        private readonly List<Pending> queue = new List<Pending>();
        private readonly Dictionary<long, Pending> waiting = new Dictionary<long, Pending>();
        // The request sent and not yet answered (nor given up by its caller).
        private Pending in_flight;
        private readonly ManualResetEvent closed = new ManualResetEvent(false);
        private long last_id;
        private bool is_closed;

        private class Pending
        {
            public long Id;
            public float Priority;
            public string Line;
            public IResponseMessage Response;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
        }

        private QLuaConnection(TcpClient requests, TcpClient callbacks, Action<string, JObject> onCallback, Action<Exception> onError)
        {
            this.requests = requests;
            this.callbacks = callbacks;
            this.onCallback = onCallback;
            this.onError = onError;
        }

        /// <summary>
        /// Set once the connection is closed.
        /// </summary>
        public WaitHandle Closed { get { return closed; } }

        /// <summary>
        /// True when the connection was lost (the script went away or a socket failed) rather
        /// than closed by Close.
        /// </summary>
        public bool Lost { get; private set; }

        /// <summary>
        /// Connects to both ports and starts the connection's threads. Throws when either port
        /// does not accept within the timeout.
        /// </summary>
        public static QLuaConnection Open(string host, int port, int timeout, Action<string, JObject> onCallback, Action<Exception> onError)
        {
            var requests = Connect(host, port, timeout);
            TcpClient callbacks;
            try
            {
                callbacks = Connect(host, port + 1, timeout);
            }
            catch
            {
                requests.Close();
                throw;
            }
            var connection = new QLuaConnection(requests, callbacks, onCallback, onError);
            connection.StartThread(connection.SendRequests, "QLuaService requests");
            connection.StartThread(connection.ReadResponses, "QLuaService responses");
            connection.StartThread(connection.ReadCallbacks, "QLuaService callbacks");
            return connection;
        }

        private static TcpClient Connect(string host, int port, int timeout)
        {
            var client = new TcpClient();
            try
            {
                var ar = client.BeginConnect(host, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(timeout))
                    throw new TimeoutException($"Нет ответа от {host}:{port}");
                client.EndConnect(ar);
                client.NoDelay = true;
                return client;
            }
            catch
            {
                client.Close();
                throw;
            }
        }

        private void StartThread(ThreadStart start, string name)
        {
            new Thread(start) { IsBackground = true, Name = name }.Start();
        }

        /// <summary>
        /// Queues the request by its priority and waits for the response with the same id.
        /// Returns null on timeout (timed_out is then true) or when the connection closes first.
        /// </summary>
        public IResponseMessage Send(RequestMessage request, out bool timed_out)
        {
            var p = new Pending { Priority = request.Priority };
            timed_out = false;
            lock (queue)
            {
                if (is_closed) return null;
                p.Id = ++last_id;
                p.Line = JsonConvert.SerializeObject(new { id = p.Id, cmd = request.Command, data = request.Data }, Formatting.None);
                int i = queue.FindIndex(a => a.Priority < p.Priority);
                queue.Insert(i < 0 ? queue.Count : i, p);
                waiting[p.Id] = p;
                Monitor.PulseAll(queue);
            }
            p.Done.WaitOne(request.Timeout);
            lock (queue)
            {
                queue.Remove(p);
                waiting.Remove(p.Id);
                if (in_flight == p)
                {
                    in_flight = null;
                    Monitor.PulseAll(queue);
                }
                timed_out = p.Response == null && !is_closed;
            }
            p.Done.Close();
            return p.Response;
        }

        /// <summary>
        /// Closes both sockets and releases every waiting request. Safe to call more than once.
        /// </summary>
        public void Close()
        {
            lock (queue)
            {
                if (is_closed) return;
                is_closed = true;
                foreach (var p in waiting.Values) p.Done.Set();
                waiting.Clear();
                queue.Clear();
                Monitor.PulseAll(queue);
            }
            foreach (var client in new[] { requests, callbacks })
            {
                // Shutdown wakes a thread blocked in a read before the socket goes away.
                try { client.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                client.Close();
            }
            closed.Set();
        }

        /// <summary>
        /// A failure of a socket thread closes the connection; the first one is reported unless the
        /// connection was already closed on purpose or the process is ending (the runtime aborts
        /// background threads then).
        /// </summary>
        private void Fail(Exception ex)
        {
            bool report;
            lock (queue)
            {
                report = !is_closed && !Lost && (Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) == 0;
                if (report) Lost = true;
            }
            if (report) onError(ex);
            Close();
        }

        private void SendRequests()
        {
            try
            {
                var writer = new StreamWriter(requests.GetStream(), utf8);
                while (true)
                {
                    Pending p;
                    lock (queue)
                    {
                        while (!is_closed && queue.Count == 0) Monitor.Wait(queue);
                        if (is_closed) return;
                        p = queue[0];
                        queue.RemoveAt(0);
                        in_flight = p;
                    }
                    writer.Write(p.Line);
                    writer.Write('\n');
                    writer.Flush();
                    lock (queue)
                    {
                        while (!is_closed && in_flight == p) Monitor.Wait(queue);
                    }
                }
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private void ReadResponses()
        {
            ReadLines(requests, message =>
            {
                var id = (long?)message["id"];
                var status = (string)message["status"] == "Success" ? ResponseStatus.Success : ResponseStatus.Error;
                var response = new ResponseMessage(status, message["data"] as JContainer, (string)message["error"]);
                lock (queue)
                {
                    Pending p;
                    // A response whose request has timed out is dropped.
                    if (id.HasValue && waiting.TryGetValue(id.Value, out p))
                    {
                        p.Response = response;
                        p.Done.Set();
                        if (in_flight == p)
                        {
                            in_flight = null;
                            Monitor.PulseAll(queue);
                        }
                    }
                }
            });
        }

        private void ReadCallbacks()
        {
            ReadLines(callbacks, message => onCallback((string)message["cmd"], message["data"] as JObject ?? new JObject()));
        }

        /// <summary>
        /// Hands each line of the socket, as a JSON object, to the handler until the socket
        /// closes. A line that is not a JSON object is reported and skipped.
        /// </summary>
        private void ReadLines(TcpClient client, Action<JObject> handle)
        {
            try
            {
                var reader = new StreamReader(client.GetStream(), utf8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0) continue;
                    JObject message;
                    try
                    {
                        using (var json = new JsonTextReader(new StringReader(line)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                            message = JObject.Load(json);
                    }
                    catch (JsonException ex)
                    {
                        onError(new InvalidDataException($"Неверное сообщение lua скрипта: {line}", ex));
                        continue;
                    }
                    handle(message);
                }
                Fail(new IOException("Lua скрипт закрыл соединение"));
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }
    }
}
