using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuikLuaConnector;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;

namespace Connector
{
    /// <summary>
    /// Связь с lua скриптом QuikLuaConnector: запросы на порт P, колбэки с порта P+1.
    /// Запущенный сервис подключается и переподключается сам, пока его не остановят.
    /// Все его потоки фоновые и не держат процесс.
    /// </summary>
    public abstract class QLuaService
    {
        private const int ConnectTimeout = 2000;
        private const int RetryInterval = 1000;

        private readonly object sync = new object();
        private readonly AutoResetEvent wake = new AutoResetEvent(false);
        private readonly BlockingCollection<CallbackEventArgs> callbacks = new BlockingCollection<CallbackEventArgs>();
        private ConnectorState state = ConnectorState.Disconnected;
        private bool started;
        private string host;
        private int port;
        private Thread worker;
        private Thread dispatcher;
        private QLuaConnection connection;

        /// <summary>
        /// Сериализатор ответов скрипта (числа и даты читаются независимо от культуры).
        /// </summary>
        protected JsonSerializer jsonSerializer = JsonSerializer.Create(new JsonSerializerSettings { Culture = CultureInfo.InvariantCulture });

        /// <summary>
        /// Текущее состояние подключения
        /// </summary>
        public ConnectorState State
        {
            get { lock (sync) return state; }
        }

        /// <summary>
        /// Смена состояния: Disconnected -> Connecting -> Connected -> Disconnecting -> Disconnected;
        /// при обрыве связи Connected -> Disconnected. Пока подключиться не удаётся, состояние
        /// остаётся Connecting. Connected приходит из потока, который может ждать ответов скрипта.
        /// </summary>
        public event EventHandler<ConnectorStateChangedEventArgs> StateChanged;
        public event EventHandler<ErrorEventArgs> Error;
        public event EventHandler<ExceptionEventArgs> ErrorException;
        /// <summary>
        /// Колбэки скрипта в порядке поступления, из одного фонового потока.
        /// </summary>
        public event EventHandler<CallbackEventArgs> Callback;

        /// <summary>
        /// Запускает подключение к скрипту; пока сервис запущен, связь восстанавливается после обрыва.
        /// </summary>
        /// <param name="host">Адрес компьютера с QUIK</param>
        /// <param name="port">Порт запросов P; колбэки идут с порта P+1</param>
        public void Start(string host, int port)
        {
            lock (sync)
            {
                this.host = host;
                this.port = port;
                started = true;
                if (dispatcher == null)
                {
                    dispatcher = new Thread(DispatchCallbacks) { IsBackground = true, Name = "QLuaService dispatcher" };
                    dispatcher.Start();
                }
                if (worker == null)
                {
                    worker = new Thread(Run) { IsBackground = true, Name = "QLuaService" };
                    worker.Start();
                }
            }
            // A stopped or waiting worker goes on at once.
            wake.Set();
        }

        /// <summary>
        /// Разрывает связь со скриптом.
        /// </summary>
        /// <param name="reconnect">true - подключиться снова через некоторое время, false - остаться остановленным</param>
        public void Stop(bool reconnect = false)
        {
            QLuaConnection c;
            lock (sync)
            {
                if (!reconnect) started = false;
                c = connection;
            }
            if (c != null) c.Close();
            if (!reconnect) wake.Set();
        }

        /// <summary>
        /// Отправляет команду скрипту и ждёт ответа не дольше request.Timeout мс.
        /// </summary>
        /// <returns>Ответ скрипта; null по таймауту (о нём сообщает Error) или без подключения</returns>
        public IResponseMessage ProcessCommand(RequestMessage request)
        {
            QLuaConnection c;
            lock (sync)
            {
                if (state != ConnectorState.Connected) return null;
                c = connection;
            }
            if (c == null) return null;
            bool timed_out;
            var response = c.Send(request, out timed_out);
            if (timed_out) RaiseError($"Нет ответа lua скрипта на команду {request.Command} за {request.Timeout} мс");
            return response;
        }

        protected void RaiseError(string message)
        {
            Error?.Invoke(this, new ErrorEventArgs(message));
        }

        protected void RaiseErrorException(Exception ex)
        {
            ErrorException?.Invoke(this, new ExceptionEventArgs(ex));
        }

        /// <summary>
        /// The worker, one for the service's life, so that state changes come in order from one
        /// thread. It connects, raises Connected, waits for the connection to close, and retries
        /// after a pause while the service is started; stopped, it waits for Start. While no
        /// connection can be made the state stays Connecting, and only the first failure of a
        /// series is reported, so a terminal that is not running neither floods the log nor
        /// flickers the state. A connection closed by Stop passes through Disconnecting; a
        /// connection lost goes straight from Connected to Disconnected, the change the program's
        /// SecuritiesHelper clears positions on.
        /// </summary>
        private void Run()
        {
            bool reported = false;
            while (true)
            {
                string h;
                int p;
                bool run;
                lock (sync)
                {
                    run = started;
                    h = host;
                    p = port;
                }
                if (!run)
                {
                    reported = false;
                    SetState(ConnectorState.Disconnected);
                    wake.WaitOne();
                    continue;
                }
                SetState(ConnectorState.Connecting);
                QLuaConnection c;
                try
                {
                    c = QLuaConnection.Open(h, p, ConnectTimeout, OnCallback, ex => RaiseErrorException(ex));
                }
                catch (Exception ex)
                {
                    if (!reported) RaiseErrorException(ex);
                    reported = true;
                    wake.WaitOne(RetryInterval);
                    continue;
                }
                reported = false;
                bool keep;
                lock (sync)
                {
                    keep = started;
                    if (keep)
                    {
                        connection = c;
                        state = ConnectorState.Connected;
                    }
                }
                if (keep)
                {
                    wake.Reset();
                    RaiseStateChanged(ConnectorState.Connecting, ConnectorState.Connected);
                    c.Closed.WaitOne();
                    if (!c.Lost) SetState(ConnectorState.Disconnecting);
                }
                c.Close();
                lock (sync) connection = null;
                SetState(ConnectorState.Disconnected);
                lock (sync)
                {
                    if (!started) continue;
                }
                wake.WaitOne(RetryInterval);
            }
        }

        private void SetState(ConnectorState new_state)
        {
            ConnectorState old_state;
            lock (sync)
            {
                old_state = state;
                if (old_state == new_state) return;
                state = new_state;
            }
            RaiseStateChanged(old_state, new_state);
        }

        /// <summary>
        /// Each handler runs even when an earlier one throws; the exception is reported.
        /// </summary>
        private void RaiseStateChanged(ConnectorState old_state, ConnectorState new_state)
        {
            var handlers = StateChanged;
            if (handlers == null) return;
            var args = new ConnectorStateChangedEventArgs(old_state, new_state);
            foreach (EventHandler<ConnectorStateChangedEventArgs> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(this, args);
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    RaiseErrorException(ex);
                }
            }
        }

        private void OnCallback(string name, JObject data)
        {
            callbacks.Add(new CallbackEventArgs(name, data));
        }

        private void DispatchCallbacks()
        {
            foreach (var args in callbacks.GetConsumingEnumerable())
            {
                try
                {
                    Callback?.Invoke(this, args);
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    RaiseErrorException(ex);
                }
            }
        }
    }
}
