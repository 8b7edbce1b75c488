/*
 * Runs the modules of every active instrument on one background worker fed by a bounded event
 * queue. The static constructor subscribes to connector and securities-list events, builds an
 * ActiveSecurity for each instrument with any stop-order flag set, and starts a 100 ms timer.
 * AddMessage wraps connector events as QueueItems and accepts them only while the worker is
 * active; the timer starts the worker once the connector is ready and adds a once-per-second
 * OnTimer. ProcessCallback drains the queue, sending OnStart first and OnStop on disconnect, and
 * ProcessCallbackMessage routes each item to the matching securities, their helpers and modules.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Scalper.Components.Log;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Threading;

namespace Scalper.Modules
{
    internal static class ModulesManager
    {
        /// <summary>
        /// Held in a static field so the timer stays referenced for the life of the class.
        /// </summary>
        private static readonly Timer timer;
        /// <summary>
        /// Written by the threads raising connector events and by the timer; read by the single
        /// consumer in ProcessCallback.
        /// </summary>
        private static readonly ConcurrentQueue<QueueItem> _callbackQueue = new ConcurrentQueue<QueueItem>();
        /// <summary>
        /// Each Set releases one wait in ProcessCallback, after which the event resets itself.
        /// </summary>
        private static readonly AutoResetEvent _callbackSignal = new AutoResetEvent(false);

        /// <summary>
        /// True from StartWorker until OnStop; while it is false, AddMessage drops every message.
        /// </summary>
        private static bool IsWorkerActive = false;

        private static Worker CallbackWorker = new Worker(TaskScheduler.Default);
        private const int maxQueueLength = 1000;
        /// <summary>
        /// Highest queue length seen, counting the item being added; it is never reset.
        /// </summary>
        private static int peakQueueLength = 0;

        private static readonly object lockObject = new object();

        /// <summary>
        /// Instruments with live modules; after the static constructor only ProcessCallbackMessage
        /// changes it, on the worker thread.
        /// </summary>
        private static List<ActiveSecurity> SecuritiesList = new List<ActiveSecurity>();
        /// <summary>
        /// Tick counter of the 100 ms timer, cycling through 0 to 999, from which the 500 ms and 1
        /// s periods are derived.
        /// </summary>
        private static int step = 0;

        static ModulesManager()
        {
            // Fires every 100 ms, the first time after 100 ms.
            timer = new Timer(OnTimedEvent, null, 100, 100);

            ConnectorHelper.Connector.OnOrder += new Order_Handler(Connector_OnOrder);
            ConnectorHelper.Connector.OnStopOrder += new StopOrder_Handler(Connector_OnStopOrder);
            ConnectorHelper.Connector.OnPositionChanged += new Position_Handler(Connector_OnPositionChanged);
            ConnectorHelper.Connector.OnTrade += new Trade_Handler(Connector_OnTrade);
            ConnectorHelper.Connector.OnTransReply += new TransReply_Handler(Connector_OnTransReply);
            ConnectorHelper.Connector.OnPrice += new OnPrice_Handler(Connector_OnPrice);

            SecuritiesHelper.SecuritiesListChanged += new EventHandler<SecuritiesListChangedEventArgs>(SecuritiesHelper_SecuritiesListChanged);

            // Securities are built here but not started; their OnStart comes only when the worker
            // sends its first message.
            ActiveSecurity[] ss = GetActiveSecurities().Select(a => new ActiveSecurity((ISettings)a)).ToArray();
            if (ss.Length != 0)
                SecuritiesList.AddRange(ss);

            // Whether the worker ends normally or with an error, OnStop clears the active flag and
            // the queue, so the timer can start a fresh worker within 500 ms.
            CallbackWorker.Error += a => { OnStop(); };
            CallbackWorker.Succeeded += () => { OnStop(); };
        }

        private static ISecInfo[] GetActiveSecurities(ISecInfo[] SL = null)
        {
            // Without a list, the current securities are read from a new SecuritiesHelper.
            if (SL == null)
            {
                SL = new SecuritiesHelper(false).Securities.ToArray();
            }

            // Keeps instruments with any of the three flags set and, when a class and security
            // code pair appears more than once, only its first entry, so each pair gets at most
            // one ActiveSecurity.
            return SL
                .Where(a => a.AutoStopLossEnabled || a.ChangeStopOrderQuantity || a.KillStopOrdersWithoutQuantity)
                .GroupBy(a => new { a.ClassCode, a.SecCode }).Select(g => g.First())
                .ToArray();
        }

        private static void OnTimedEvent(Object state)
        {
            // step runs 1 to 999 and then wraps to 0; 0 is a multiple of 5 and 10 just as 1000
            // would be, so every fifth tick stays 500 ms apart and every tenth 1 s apart across
            // the wrap.
            step++;
            if (step == 1000) step = 0;
            if (ConnectorHelper.Connector.IsCompleteAdding && ConnectorHelper.Connector.IsTerminalConnected)
            {
                // Signalling right after the start lets the worker's first wait end at once
                // instead of after a second.
                if (!IsWorkerActive && (step % 5) == 0)
                {
                    StartWorker();
                    _callbackSignal.Set();
                }

                // At most one OnTimer waits in the queue, so a slow worker does not pile up timer
                // ticks; while the worker is inactive AddMessage discards it anyway.
                if (!_callbackQueue.Any(a => a.Callback == CallbackName.OnTimer) && (step % 10) == 0)
                    AddMessage(new QueueItem(CallbackName.OnTimer, null));
            }
        }

        private static void OnStop()
        {
            // Shares the lock with StartWorker, so a start cannot fall between clearing the flag
            // and draining the queue.
            lock (lockObject)
            {
                IsWorkerActive = false;
                QueueItem result;
                // Pending events are discarded, not replayed; the next worker starts over with
                // OnStart.
                while (_callbackQueue.TryDequeue(out result)) { }
            }
        }

        public static void StartWorker()
        {
            lock (lockObject)
            {
                // Checking again under the lock keeps concurrent callers from starting two
                // workers.
                if (!IsWorkerActive)
                {
                    IsWorkerActive = true;
                    CallbackWorker.DoWork(() => ProcessCallback());
                }
            }
        }

        private static void AddMessage(QueueItem message)
        {
            // Events that arrive while no worker runs are lost.
            if (IsWorkerActive)
            {
                // Counts the item about to be added, e.g. 999 queued gives 1000.
                int l = _callbackQueue.Count + 1;
                if (peakQueueLength < l) Interlocked.Exchange(ref peakQueueLength, l);
                // Drops the oldest entries so the queue holds at most 1000 after the enqueue
                // below: with 1000 queued, one is dropped and the new item brings it back to 1000.
                // The lock keeps two producers from trimming at once.
                if (_callbackQueue.Count >= maxQueueLength)
                {
                    lock (_callbackQueue)
                    {
                        while (_callbackQueue.Count >= maxQueueLength)
                        {
                            QueueItem message_;
                            _callbackQueue.TryDequeue(out message_);
                        }
                    }
                }

                _callbackQueue.Enqueue(message);
                // Wakes ProcessCallback if it is waiting.
                _callbackSignal.Set();
            }
        }

        private static void ProcessCallback()
        {
            bool IsStarted = false;
            // Runs until the terminal disconnects, then sends OnStop once and returns. The
            // worker's Succeeded handler then resets the manager. The wait ends each second, so a
            // disconnect is seen even when no message comes.
            while (ConnectorHelper.Connector.IsTerminalConnected)
            {
                // Returns after a Set or after one second, whichever comes first.
                _callbackSignal.WaitOne(1000);
                // Drains everything queued before waiting again.
                while (_callbackQueue.Count > 0)
                {
                    QueueItem Message;
                    // The first pass enters even if the dequeue fails, so OnStart is sent before
                    // any event. A message taken on that pass is delivered after OnStart.
                    if (_callbackQueue.TryDequeue(out Message) || !IsStarted)
                    {
                        if (!IsStarted)
                        {
                            if (ConnectorHelper.Connector.IsCompleteAdding)
                            {
                                ProcessCallbackMessage(new QueueItem(CallbackName.OnStart, null));
                                IsStarted = true;
                            }
                        }
                        // Message is null when the dequeue failed on the first pass.
                        if (IsStarted && Message != null)
                            ProcessCallbackMessage(Message);
                    }
                }
            }

            // OnStop passes the connection check in ProcessCallbackMessage even though the
            // terminal is now disconnected.
            ProcessCallbackMessage(new QueueItem(CallbackName.OnStop, null));
        }

        private static void ProcessCallbackMessage(QueueItem Message)
        {
            // Lifecycle and User messages are handled in any connection state; every other
            // callback is dropped unless IsCompleteAdding is set and the terminal is connected.
            if (Message.Callback == CallbackName.OnStop || Message.Callback == CallbackName.OnStart ||
                Message.Callback == CallbackName.User)
            {
            }
            else if (!ConnectorHelper.Connector.IsCompleteAdding || !ConnectorHelper.Connector.IsTerminalConnected)
                return;

            if (Message.Callback == CallbackName.User)
            {
                // Reconciles SecuritiesList with the new list, filtered to active instruments, in
                // three passes keyed by class and security code.
                if (Message.Callback == CallbackName.User && (Message.Params is ISecInfo[]))
                {
                    // Обработка update в инструментах
                    var SL = (Message.Params as ISecInfo[]);
                    // Получить все активные
                    SL = GetActiveSecurities(SL);

                    // Для удаленных инструментов
                    foreach (var S in SecuritiesList.Where(a =>
                        !SL.Any(b => b.ClassCode == a.ClassCode && b.SecCode == a.SecCode)).ToArray())
                    {
                        // Removed securities are stopped in the same order used elsewhere: data
                        // helper, trade helper, then modules; the ToArray above lets the list
                        // change during the loop.
                        SecuritiesList.Remove(S);
                        S.Data.OnStop();
                        S.Trade.OnStop();
                        foreach (var M in S.Modules)
                            M.OnStop();
                    }
                    // Изменение активных
                    foreach (var S in SecuritiesList)
                    {
                        // Remaining securities get the new settings; this pass runs before the
                        // additions, so newly added ones get OnStart only and not also
                        // OnSettingsChanged.
                        var si = SL.FirstOrDefault(a => a.ClassCode == S.ClassCode && a.SecCode == S.SecCode);
                        if (si != null)
                            foreach (var M in S.Modules)
                                M.OnSettingsChanged((ISettings)si);
                    }
                    // Для добавленных
                    foreach (var S in SL.Where(a =>
                        !SecuritiesList.Any(b => b.ClassCode == a.ClassCode && b.SecCode == a.SecCode)).ToArray())
                    {
                        // New securities are started at once, because the worker's own OnStart has
                        // already been delivered by the time any queued message reaches here.
                        var active = new ActiveSecurity((ISettings)S);
                        SecuritiesList.Add(active);
                        active.Data.OnStart();
                        active.Trade.OnStart();
                        foreach (var M in active.Modules)
                            M.OnStart();
                    }
                    return;
                }
            }
            else if (SecuritiesList.Count > 0)
            {
                // Broadcast callbacks reach every security whatever its instrument; OnTransReply
                // carries no codes, so each trade helper and module gets every reply.
                if (Message.Callback == CallbackName.OnStart || Message.Callback == CallbackName.OnStop ||
                    Message.Callback == CallbackName.OnTimer || Message.Callback == CallbackName.OnTransReply)
                {
                    // For each security the data helper goes first, so OnStart loads the position
                    // cache before the trade helper and the modules start.
                    foreach (var S in SecuritiesList.ToArray())
                    {
                        switch (Message.Callback)
                        {
                            // The data helper has no timer or reply hook, so only start and stop
                            // reach it.
                            case CallbackName.OnStart: S.Data.OnStart(); break;
                            case CallbackName.OnStop: S.Data.OnStop(); break;
                        }

                        switch (Message.Callback)
                        {
                            case CallbackName.OnStart: S.Trade.OnStart(); break;
                            case CallbackName.OnStop: S.Trade.OnStop(); break;
                            case CallbackName.OnTimer: S.Trade.OnTimer(); break;
                            case CallbackName.OnTransReply: S.Trade.OnTransReply(Message.Params[0] as ITransactionReply); break;
                        }

                        foreach (var M in S.Modules)
                        {
                            // Module exceptions are logged and skipped so one failing module does
                            // not stop the rest; exceptions from Data or Trade are not caught here
                            // and end ProcessCallback.
                            try
                            {
                                switch (Message.Callback)
                                {
                                    case CallbackName.OnStart: M.OnStart(); break;
                                    case CallbackName.OnStop: M.OnStop(); break;
                                    case CallbackName.OnTimer: M.OnTimer(); break;
                                    case CallbackName.OnTransReply: M.OnTransReply(Message.Params[0] as ITransactionReply); break;
                                }
                            }
                            catch (Exception exception)
                            {
                                LogHelper.WarnException(String.Format("В модуле {0}.{1}(), произошла ошибка: {2},{3}", M.Name, Message.Callback, exception.GetType(), exception.Message), exception);
                            }
                        }
                    }
                }
                else
                {
                    // Per-instrument events without a security code are dropped.
                    if (Message.SecCode != null)
                    {
                        // Нахождение инструмента
                        ActiveSecurity S = null;
                        // Position events carry no class code, so they go to the first security
                        // with that SecCode.
                        if (Message.ClassCode != null)
                            S = SecuritiesList.Where(a => a.ClassCode == Message.ClassCode && a.SecCode == Message.SecCode).FirstOrDefault();
                        else
                            S = SecuritiesList.Where(a => a.SecCode == Message.SecCode).FirstOrDefault();
                        if (S != null)
                        {
                            switch (Message.Callback)
                            {
                                // Params[0] is cast with as, so an object of another type arrives
                                // as null; the is_new flag in Params[1] of order events is not
                                // passed on.
                                case CallbackName.OnOrder: S.Trade.OnOrder(Message.Params[0] as IOrder); break;
                                case CallbackName.OnStopOrder: S.Trade.OnStopOrder(Message.Params[0] as IStopOrder); break;
                                case CallbackName.OnTrade: S.Trade.OnTrade(Message.Params[0] as ITrade); break;
                            }
                            switch (Message.Callback)
                            {
                                case CallbackName.OnPositionChanged: S.Data.OnPositionChanged(Message.Params[0] as IPositionInfo); break;
                            }

                            foreach (var M in S.Modules)
                            {
                                try
                                {
                                    switch (Message.Callback)
                                    {
                                        case CallbackName.OnOrder: M.OnOrder(Message.Params[0] as IOrder); break;
                                        case CallbackName.OnStopOrder: M.OnStopOrder(Message.Params[0] as IStopOrder); break;
                                        case CallbackName.OnPositionChanged: M.OnPositionChanged(Message.Params[0] as IPositionInfo); break;
                                        case CallbackName.OnTrade: M.OnTrade(Message.Params[0] as ITrade); break;
                                        // Price updates go to the modules only, not to the
                                        // helpers.
                                        case CallbackName.OnPrice: M.OnPrice(Message.Params[0] as ILastPriceInfo); break;
                                    }
                                }
                                catch (Exception exception)
                                {
                                    LogHelper.WarnException(String.Format("В модуле {0}.{1}(), произошла ошибка: {2},{3}", M.Name, Message.Callback, exception.GetType(), exception.Message), exception);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void Connector_OnTransReply(ITransactionReply trans_info)
        {
            // Event handlers only enqueue, so the thread raising a connector event never runs
            // module code; the worker delivers each item later in arrival order.
            AddMessage(new QueueItem(CallbackName.OnTransReply, new object[] { trans_info }));
        }

        private static void Connector_OnPrice(ILastPriceInfo price)
        {
            AddMessage(new QueueItem(CallbackName.OnPrice, new object[] { price }, price.ClassCode, price.SecCode));
        }

        private static void Connector_OnTrade(ITrade trade)
        {
            AddMessage(new QueueItem(CallbackName.OnTrade, new object[] { trade }, trade.ClassCode, trade.SecCode));
        }

        private static void Connector_OnPositionChanged(IPositionInfo pos)
        {
            // With no class code, ProcessCallbackMessage matches this event by SecCode alone.
            AddMessage(new QueueItem(CallbackName.OnPositionChanged, new object[] { pos }, null, pos.SecCode));
        }

        private static void Connector_OnStopOrder(IStopOrder order, bool is_new)
        {
            AddMessage(new QueueItem(CallbackName.OnStopOrder, new object[] { order, is_new }, order.ClassCode, order.SecCode));
        }

        private static void Connector_OnOrder(IOrder order, bool is_new)
        {
            AddMessage(new QueueItem(CallbackName.OnOrder, new object[] { order, is_new }, order.ClassCode, order.SecCode));
        }

        static void SecuritiesHelper_SecuritiesListChanged(object sender, SecuritiesListChangedEventArgs e)
        {
            // A securities-list change travels as a User message, so the worker, the only code
            // changing SecuritiesList after startup, applies it in order with other events.
            AddMessage(new QueueItem(CallbackName.User, e.Securities));
        }
    }
}
