/*
 * Connects to a QUIK terminal through a QLuaAPI script link and keeps local copies of orders, stop
 * orders, trades, money limits, depo limits and futures holdings. When the link reports Connected,
 * Load refills every table on a background task and raises CompleteAdding. From then on, script
 * callbacks update the tables one row at a time and raise typed events. Callers that ask for a
 * position through getPosition register it, and later limit or holding callbacks recompute the
 * registered positions and raise OnPositionChanged when one changes. Outgoing transactions get
 * increasing TRANS_IDs under transLock, are recorded as Pending replies and are sent one after
 * another on a chained background task.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using QuikLuaConnector;
using Scalper.Components;
using Scalper.Components.Log;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Connector.DataStructures;
using Scalper.Connector.QuikConnector;
using Q = QuikLuaConnector.DataStructures;
using Operation = Scalper.Connector.Operation;

namespace Connector
{
    /// <summary>
    /// Коннектор к QUIK через QLuaAPI: хранит таблицы заявок, стоп-заявок, сделок и лимитов,
    /// обновляет их по колбэкам скрипта, переводит данные библиотеки в классы программы и
    /// поднимает события.
    /// </summary>
    public class QuikConnector
    {
        /// <summary>
        /// Source name written with every transaction and transaction reply in the log.
        /// </summary>
        private const string Name = "QUIK";

        /// <summary>
        /// One link object for the connector's whole lifetime; the constructor subscribes to its
        /// events once.
        /// </summary>
        protected QLuaAPI API { get; } = new QLuaAPI();

        /// <summary>
        /// Rows match on OrderNum, both in Load and in the OnOrder callback, so a repeated callback
        /// replaces the row instead of adding a second one.
        /// </summary>
        private readonly ThreadSafeCollection<Order> Orders = new ThreadSafeCollection<Order>();
        private readonly ThreadSafeCollection<StopOrder> StopOrders = new ThreadSafeCollection<StopOrder>();
        /// <summary>
        /// Trades match on TradeNum. CalcPosition also reads this table to find the last trade
        /// number for an account and security.
        /// </summary>
        private readonly ThreadSafeCollection<Trade> Trades = new ThreadSafeCollection<Trade>();
        /// <summary>
        /// Protected so that derived connectors can read the money limits. Rows are matched by
        /// firm, client, tag, currency and limit kind (see SameLimit).
        /// </summary>
        protected ThreadSafeCollection<MoneyLimit> MoneyLimits { get; } = new ThreadSafeCollection<MoneyLimit>();
        private readonly ThreadSafeCollection<DepoLimit> DepoLimits = new ThreadSafeCollection<DepoLimit>();
        /// <summary>
        /// Holds only rows whose QUIK type field is 0; both Load and the OnFuturesClientHolding
        /// callback drop every other type.
        /// </summary>
        private readonly ThreadSafeCollection<FuturesClientHolding> FuturesHoldings = new ThreadSafeCollection<FuturesClientHolding>();

        /// <summary>
        /// Keyed by TRANS_ID. An entry is added when the transaction is sent, or when the first
        /// reply arrives for an id this connector did not send. Entries are never removed.
        /// </summary>
        private readonly ConcurrentDictionary<long, TransactionReply> Transactions = new ConcurrentDictionary<long, TransactionReply>();
        /// <summary>
        /// Security descriptions keyed as "class|sec". An entry is cached on first successful
        /// lookup and is never refreshed. Failed lookups are not cached, so the API is asked again
        /// next time.
        /// </summary>
        private readonly ConcurrentDictionary<string, SecurityInfo> SecuritiesCache = new ConcurrentDictionary<string, SecurityInfo>();
        /// <summary>
        /// Trade account descriptions keyed by account code. The caching rules are the same as for
        /// SecuritiesCache.
        /// </summary>
        private readonly ConcurrentDictionary<string, TradeAccountInfo> AccountsCache = new ConcurrentDictionary<string, TradeAccountInfo>();
        /// <summary>
        /// Последние известные позиции, по которым поднимается OnPositionChanged
        /// </summary>
        private readonly ConcurrentDictionary<string, PositionInfo> Positions = new ConcurrentDictionary<string, PositionInfo>();

        /// <summary>
        /// Guards nextTransId and the append to sendQueue, so ids are handed out and queued in the
        /// same order.
        /// </summary>
        private readonly object transLock = new object();
        /// <summary>
        /// The starting id is derived from the time of day: the cast applies to TotalSeconds before
        /// the multiply. At 10:00:00 that is 36000 * 1000 = 36,000,000. The largest value,
        /// 86,399,000, fits in an int. Load raises it past ids the terminal already knows.
        /// </summary>
        private int nextTransId = (int)DateTime.Now.TimeOfDay.TotalSeconds * 1000;
        /// <summary>
        /// The tail of the send chain. Each new transaction is appended with ContinueWith, so sends
        /// never overlap and run in the order they were queued.
        /// </summary>
        private Task sendQueue = Task.FromResult(0);

        /// <summary>
        /// QUIK transaction prices are written here with a comma as the decimal separator.
        /// </summary>
        private static readonly NumberFormatInfo PriceFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };

        public event EventHandler<ConnectorStateChangedEventArgs> StateChanged;
        public event EventHandler<ErrorEventArgs> Error;
        public event EventHandler<ExceptionEventArgs> ErrorException;
        public event CompleteAdding_Handler CompleteAdding;
        public event TerminalConnectionState_Handler TerminalConnectionStateChanged;
        public event Quote_Handler OnQuote;
        public event Order_Handler OnOrder;
        public event StopOrder_Handler OnStopOrder;
        public event Trade_Handler OnTrade;
        public event TransReply_Handler OnTransReply;
        public event Position_Handler OnPositionChanged;
        public event OnPrice_Handler OnPrice;

        /// <summary>
        /// The state of the script link, not of the terminal's connection to the server; that
        /// second state is IsTerminalConnected.
        /// </summary>
        public ConnectorState ConnectorState { get { return API.State; } }
        /// <summary>
        /// Терминал подключен к серверу QUIK
        /// </summary>
        public bool IsTerminalConnected { get; private set; }
        /// <summary>
        /// Таблицы загружены после подключения
        /// </summary>
        public bool IsCompleteAdding { get; private set; }

        /// <summary>
        /// Номер следующей транзакции
        /// </summary>
        public int TransId
        {
            // Reads the id that the next Send will assign. The read is taken under the same lock
            // that allocates ids.
            get { lock (transLock) return nextTransId; }
        }

        /// <summary>
        /// Forwards link errors with this connector as sender. The order and holding tables start
        /// empty until the link reports Connected.
        /// </summary>
        public QuikConnector()
        {
            API.StateChanged += API_StateChanged;
            API.Error += (s, e) => Error?.Invoke(this, e);
            API.ErrorException += (s, e) => ErrorException?.Invoke(this, e);
            API.Callback += API_Callback;
            // Lets a port change made in the settings take effect while the link is running.
            Scalper.Properties.Settings.Default.PropertyChanged += Settings_PropertyChanged;
        }

        /// <summary>
        /// Подключение к скрипту QuikLuaConnector на этом компьютере, порт из настроек
        /// </summary>
        public void Start()
        {
            API.Start("localhost", Scalper.Properties.Settings.Default.QuikLuaConnectorPort);
        }

        /// <summary>
        /// Новый порт из окна настроек применяется сразу: переподключение к скрипту на этом порту
        /// </summary>
        private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Acts only for the port property, and only when the link is not already disconnected.
            if (e.PropertyName == "QuikLuaConnectorPort" && API.State != ConnectorState.Disconnected)
            {
                Start();
                API.Stop(true);
            }
        }

        #region Сообщения
        /// <summary>
        /// The ShowIcon argument is not used here; every info message is logged without an icon.
        /// </summary>
        protected virtual void InfoMessage(string Мessage, bool ShowIcon = false)
        {
            LogHelper.Add(EventType.Connector, Мessage);
        }

        protected virtual void WarningMessage(string Мessage)
        {
            LogHelper.Add(EventType.Connector, Мessage, LogIcon.Warning);
        }

        /// <summary>
        /// Errors are raised as the Error event rather than written to the log.
        /// </summary>
        protected virtual void ErrorMessage(string Мessage)
        {
            Error?.Invoke(this, new ErrorEventArgs(Мessage));
        }
        #endregion

        #region Подключение и загрузка таблиц
        private void API_StateChanged(object sender, ConnectorStateChangedEventArgs e)
        {
            // On connect, loading runs on the thread pool so the link's state handler returns at
            // once. Load raises TerminalConnectionStateChanged and CompleteAdding itself.
            if (e.NewState == ConnectorState.Connected)
            {
                Task.Run(() => Load());
            }
            else if (IsCompleteAdding || IsTerminalConnected)
            {
                IsCompleteAdding = false;
                IsTerminalConnected = false;
                TerminalConnectionStateChanged?.Invoke();
            }
            // StateChanged is raised in every case, after the flags have been updated.
            StateChanged?.Invoke(this, e);
        }

        private void Load()
        {
            try
            {
                // Terminal-to-server connectivity is read first and announced even if the link
                // drops right afterwards.
                IsTerminalConnected = API.ServiceFunctions.isConnected();
                TerminalConnectionStateChanged?.Invoke();
                if (API.State != ConnectorState.Connected)
                    return;

                // Tables are reloaded in a fixed order. CalcPosition reads limits, holdings and
                // trades, so CheckPositions below only runs once all of them are filled.
                Reload(Orders, API.Orders.getOrders(), a => new Order(a), (a, b) => a.OrderNum == b.OrderNum);
                Reload(StopOrders, API.StopOrders.getStopOrders(), a => new StopOrder(a), (a, b) => a.OrderNum == b.OrderNum);
                Reload(Trades, API.Trades.getTrades(), a => new Trade(a), (a, b) => a.TradeNum == b.TradeNum);
                Reload(MoneyLimits, API.getMoneyLimits(), a => new MoneyLimit(a), SameLimit);
                Reload(DepoLimits, API.getDepoLimits(), a => new DepoLimit(a), SameLimit);
                // A null answer stays null through ?. and becomes an empty reload. Holdings whose
                // type is not 0 are dropped here as in the callback.
                Reload(FuturesHoldings, API.getFuturesClientHoldings()?.Where(a => a.type == 0).ToArray(), a => new FuturesClientHolding(a), SameLimit);

                // номера транзакций продолжают номера, уже известные терминалу
                var last_id = Orders.ToArray().Select(a => a.TransID).Concat(StopOrders.ToArray().Select(a => a.TransId)).DefaultIfEmpty(0).Max();
                // Example: if the largest known TransID is 36,000,123 and nextTransId is
                // 36,000,000, the next id becomes 36,000,124. Values at or above int.MaxValue are
                // skipped, because the cast and the +1 would overflow.
                lock (transLock)
                {
                    if (last_id >= nextTransId && last_id < int.MaxValue) nextTransId = (int)last_id + 1;
                }

                // The link may have dropped during loading. In that case CompleteAdding is not
                // announced and API_StateChanged has already cleared the flags.
                if (API.State != ConnectorState.Connected)
                    return;
                IsCompleteAdding = true;
                CompleteAdding?.Invoke();
                // Positions registered before a reconnect are recomputed against the fresh tables,
                // and any difference is raised.
                CheckPositions();
            }
            catch (Exception ex)
            {
                // Any failure while loading is reported as an exception event; IsCompleteAdding
                // stays false.
                ErrorException?.Invoke(this, new ExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// Empties the table and then inserts every converted row. The "same" predicate collapses
        /// duplicates within rows, so the last row with a given key wins. A null rows array leaves
        /// the table empty.
        /// </summary>
        private static void Reload<TRow, T>(ThreadSafeCollection<T> table, TRow[] rows, Func<TRow, T> convert, Func<T, T, bool> same)
        {
            table.Clear();
            foreach (var row in rows ?? new TRow[0])
            {
                var item = convert(row);
                table.AddOrUpdate(item, a => same(a, item));
            }
        }

        /// <summary>
        /// Identity key of a money limit row: firm, client, tag, currency and limit kind.
        /// </summary>
        private static bool SameLimit(MoneyLimit a, MoneyLimit b)
        {
            return a.FirmId == b.FirmId && a.ClientCode == b.ClientCode && a.Tag == b.Tag && a.CurrCode == b.CurrCode && a.LimitKind == b.LimitKind;
        }

        /// <summary>
        /// Identity key of a depo limit row: firm, client, trade account, security and limit kind.
        /// </summary>
        private static bool SameLimit(DepoLimit a, DepoLimit b)
        {
            return a.FirmId == b.FirmId && a.ClientCode == b.ClientCode && a.TrdAccId == b.TrdAccId && a.SecCode == b.SecCode && a.LimitKind == b.LimitKind;
        }

        /// <summary>
        /// Identity key of a futures holding: firm, trade account and security. The client code is
        /// not part of it.
        /// </summary>
        private static bool SameLimit(FuturesClientHolding a, FuturesClientHolding b)
        {
            return a.FirmId == b.FirmId && a.TrdAccId == b.TrdAccId && a.SecCode == b.SecCode;
        }
        #endregion

        #region Колбэки скрипта
        /// <summary>
        /// Runs for every script callback. Names not listed below are ignored. Each table is
        /// updated before its event is raised, so handlers can already see the new row through the
        /// getters.
        /// </summary>
        private void API_Callback(object sender, CallbackEventArgs e)
        {
            var data = e.Data;
            switch (e.Name)
            {
                case "OnConnected":
                case "OnDisconnected":
                    // Only OnConnected sets the flag; OnDisconnected clears it.
                    IsTerminalConnected = e.Name == "OnConnected";
                    TerminalConnectionStateChanged?.Invoke();
                    break;
                case "OnQuote":
                    OnQuote?.Invoke(new QuoteL2((string)data["class_code"], (string)data["sec_code"], data.ToObject<Q.QuoteLevel2>()));
                    break;
                case "OnParam":
                    decimal last;
                    // LAST is parsed with the invariant culture and a dot separator. If it is
                    // missing or cannot be parsed, no OnPrice event is raised.
                    if (decimal.TryParse((string)data["LAST"], NumberStyles.Float, CultureInfo.InvariantCulture, out last))
                        OnPrice?.Invoke(new LastPriceInfo((string)data["class_code"], (string)data["sec_code"], last));
                    break;
                case "OnOrder":
                    {
                        var order = new Order(data.ToObject<Q.Order>());
                        Orders.AddOrUpdate(order, out Order old, a => a.OrderNum == order.OrderNum);
                        // The second argument is true when no order with this OrderNum existed
                        // before, so the event marks new orders separately from updates.
                        OnOrder?.Invoke(order, old == null);
                    }
                    break;
                case "OnStopOrder":
                    {
                        var order = new StopOrder(data.ToObject<Q.StopOrder>());
                        StopOrders.AddOrUpdate(order, out StopOrder old, a => a.OrderNum == order.OrderNum);
                        // As for orders: the boolean tells whether the stop order is new.
                        OnStopOrder?.Invoke(order, old == null);
                    }
                    break;
                case "OnTrade":
                    {
                        var trade = new Trade(data.ToObject<Q.Trade>());
                        // Trades in class QJSIM use limit kind 0; all others use the LimitKind
                        // from settings.
                        var limit_kind = trade.ClassCode != "QJSIM" ? Scalper.Properties.Settings.Default.LimitKind : 0;
                        // позиция по инструменту сделки отслеживается с этого момента
                        getPosition(trade.ClientCode, trade.Account, trade.ClassCode, trade.SecCode, limit_kind);
                        // The trade is stored after the position is registered, so the registered
                        // baseline already reflects the limits as they were when the trade
                        // callback arrived.
                        Trades.AddOrUpdate(trade, a => a.TradeNum == trade.TradeNum);
                        OnTrade?.Invoke(trade);
                    }
                    break;
                case "OnTransReply":
                    TransReply(data.ToObject<Q.TransReply>());
                    break;
                case "OnFuturesClientHolding":
                    {
                        var row = data.ToObject<Q.FuturesClientHolding>();
                        // Only type 0 rows are tracked; every other type is ignored, with no table
                        // update and no position check.
                        if (row.type != 0)
                            break;
                        var holding = new FuturesClientHolding(row);
                        FuturesHoldings.AddOrUpdate(holding, a => SameLimit(a, holding));
                        CheckPositions();
                    }
                    break;
                case "OnDepoLimit":
                    {
                        var depo = new DepoLimit(data.ToObject<Q.DepoLimit>());
                        DepoLimits.AddOrUpdate(depo, a => SameLimit(a, depo));
                        // Each limit or holding change recomputes every registered position,
                        // because any of them may depend on the changed row.
                        CheckPositions();
                    }
                    break;
                case "OnMoneyLimit":
                    {
                        var money = new MoneyLimit(data.ToObject<Q.MoneyLimit>());
                        MoneyLimits.AddOrUpdate(money, a => SameLimit(a, money));
                        CheckPositions();
                    }
                    break;
            }
        }

        /// <summary>
        /// Merges a terminal reply into the record made at send time. A reply for an id this
        /// connector never sent creates a new record with owner Unknown and local time now.
        /// </summary>
        private void TransReply(Q.TransReply r)
        {
            var reply = Transactions.GetOrAdd(r.trans_id, id => new TransactionReply
            {
                TransID = id,
                Owner = TransOwner.Unknown,
                Account = r.account,
                ClientCode = r.client_code,
                ClassCode = r.class_code,
                SecCode = r.sec_code,
                Quantity = (int)r.quantity,
                DateTime = DateTime.Now
            });
            // Status and message are overwritten on every reply, so the record always shows the
            // latest terminal answer.
            reply.Status = Scalper.Connector.QuikConnector.TransactionReply.ToStatus(r.status);
            reply.ResultMsg = r.result_msg;
            // A reply with order_num 0 keeps any order number set by an earlier reply.
            if (r.order_num != 0)
                reply.OrderNum = r.order_num;
            // The logged time is milliseconds since the transaction was sent, or since the first
            // reply for an unknown id.
            LogHelper.AddTransactionReply(Name, (DateTime.Now - reply.DateTime).TotalMilliseconds, reply.Owner, reply);
            OnTransReply?.Invoke(reply);
        }

        /// <summary>
        /// Пересчитывает отслеживаемые позиции и поднимает OnPositionChanged для изменившихся
        /// </summary>
        private void CheckPositions()
        {
            // Works on a snapshot, so getPosition can register new keys from another thread while
            // this loop runs.
            foreach (var item in Positions.ToArray())
            {
                var old = item.Value;
                var pos = CalcPosition(old.ClientCode, old.Account, old.ClassCode, old.SecCode, old.LimitKind);
                // A change only in LastTradeNum does not count as a change; only quantity, firm or
                // code differences replace the stored value and raise the event.
                if (!pos.PublicInstancePropertiesEqual(old, nameof(PositionInfo.LastTradeNum)))
                {
                    Positions[item.Key] = pos;
                    OnPositionChanged?.Invoke(pos);
                }
            }
        }
        #endregion

        #region Заявки, стоп-заявки, сделки, транзакции
        /// <summary>
        /// Совпадение кодов строки таблицы с запрошенными; на FORTS код клиента не сравнивается
        /// </summary>
        private static bool Match(string row_client, string row_account, string row_class, string row_sec, string client_code, string account, string class_code, string sec_code)
        {
            // An empty or null client_code matches every client. On FORTS the client is ignored
            // entirely, while account, class and security must always match exactly.
            return row_account == account && row_class == class_code && row_sec == sec_code
                && (string.IsNullOrEmpty(client_code) || row_client == client_code || ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS);
        }

        public IOrder[] getOrders(ISecInfo sec_info)
        {
            return getOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Filters a snapshot of the order table; the returned array does not follow later
            // callbacks.
            return Orders.Where(a => Match(a.ClientCode, a.Account, a.ClassCode, a.SecCode, client_code, account, class_code, sec_code)).ToArray();
        }

        public IOrder[] getActiveOrders(ISecInfo sec_info)
        {
            return getActiveOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Uses the same account and security filter as getOrders and keeps only orders in
            // state Active.
            return getOrders(client_code, account, class_code, sec_code).Where(a => a.State == OrderState.Active).ToArray();
        }

        public IStopOrder[] getStopOrders(ISecInfo sec_info)
        {
            return getStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return StopOrders.Where(a => Match(a.ClientCode, a.Account, a.ClassCode, a.SecCode, client_code, account, class_code, sec_code)).ToArray();
        }

        public IStopOrder[] getActiveStopOrders(ISecInfo sec_info)
        {
            return getActiveStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Filters by state the same way as getActiveOrders.
            return getStopOrders(client_code, account, class_code, sec_code).Where(a => a.State == OrderState.Active).ToArray();
        }

        public ITrade[] getTrades(ISecInfo sec_info)
        {
            return getTrades(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            return Trades.Where(a => Match(a.ClientCode, a.Account, a.ClassCode, a.SecCode, client_code, account, class_code, sec_code)).ToArray();
        }

        public ITransactionReply getTransaction(string account, long TransID)
        {
            TransactionReply reply;
            // A null account skips the account check; otherwise the account must match. Returns
            // null when the id is unknown.
            if (Transactions.TryGetValue(TransID, out reply) && (account == null || reply.Account == account))
                return reply;
            return null;
        }

        public ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code)
        {
            // Sorted by TransID, which is also the order in which Send handed them out.
            return Transactions.Values.Where(a => Match(a.ClientCode, a.Account, a.ClassCode, a.SecCode, client_code, account, class_code, sec_code))
                .OrderBy(a => a.TransID).ToArray();
        }

        public ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds)
        {
            // Keeps transactions whose recorded local time is within the last last_seconds
            // seconds. For example, 60 keeps those sent or first answered during the last minute.
            var from = DateTime.Now.AddSeconds(-last_seconds);
            return getTransactions(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode)
                .Where(a => ((TransactionReply)a).DateTime >= from).ToArray();
        }
        #endregion

        #region Позиции и лимиты
        public IPositionInfo getPosition(ISecInfo sec_info)
        {
            return getPosition(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, sec_info.LimitKind);
        }

        /// <summary>
        /// Computes the position now and, the first time this key is seen, stores it as the
        /// baseline that CheckPositions compares against. Later calls return fresh values but do
        /// not move the baseline.
        /// </summary>
        public IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            var pos = CalcPosition(client_code, account, class_code, sec_code, limit_kind);
            // первое значение становится точкой отсчёта для OnPositionChanged; позиция FORTS не
            // зависит от кода клиента
            var client = ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS ? string.Empty : client_code;
            // Example key: "C1|ACC|CLS|SEC|2". On FORTS the client part is empty, so calls with
            // different client codes share one entry.
            Positions.TryAdd(string.Join("|", client, account, class_code, sec_code, limit_kind), pos);
            return pos;
        }

        /// <summary>
        /// Позиция в лотах: FORTS - чистая позиция по срочному рынку, валюта - денежный лимит в
        /// валюте первых трёх букв кода, прочие - лимит по бумагам (в штуках при LimitsInPieces)
        /// </summary>
        private PositionInfo CalcPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            // A position with no matching row stays at quantity 0.
            decimal quantity = 0;
            string firm_id = null;
            var exchange = ConnectorHelper.GetExchange(class_code);
            if (exchange == ExchangeType.FORTS)
            {
                // Matched by account and security only. The first holding found is used, and
                // TotalNet is already a net count in contracts.
                var holding = FuturesHoldings.Where(a => a.TrdAccId == account && a.SecCode == sec_code).FirstOrDefault();
                if (holding != null)
                {
                    quantity = holding.TotalNet;
                    firm_id = holding.FirmId;
                }
            }
            else if (exchange == ExchangeType.CURRENCY)
            {
                // The currency is taken from the first three letters of the security code. For
                // example, a code starting with ABC matches money limits in ABC for the same
                // client and limit kind. Codes shorter than three characters never match.
                var money = MoneyLimits.Where(a => a.ClientCode == client_code && a.LimitKind == limit_kind
                    && sec_code != null && sec_code.Length >= 3 && a.CurrCode == sec_code.Substring(0, 3)).FirstOrDefault();
                var lot_size = getSecurityInfo(class_code, sec_code)?.LotSize ?? 0;
                if (money != null)
                {
                    // Example: a balance of 5000 with lot size 1000 gives 5 lots. With no lot
                    // size, the raw balance is used.
                    quantity = lot_size > 0 ? money.CurrentBal / lot_size : money.CurrentBal;
                    firm_id = money.FirmId;
                }
            }
            else
            {
                var depo = DepoLimits.Where(a => a.ClientCode == client_code && a.TrdAccId == account && a.SecCode == sec_code && a.LimitKind == limit_kind).FirstOrDefault();
                if (depo != null)
                {
                    quantity = depo.CurrentBal;
                    firm_id = depo.FirmId;
                    var lot_size = getSecurityInfo(class_code, sec_code)?.LotSize ?? 0;
                    // Example: with LimitsInPieces set, 150 pieces and lot size 10 give 15 lots.
                    // Without the setting, the balance is taken as already counted in lots.
                    if (Scalper.Properties.Settings.Default.LimitsInPieces && lot_size > 0)
                        quantity = quantity / lot_size;
                }
            }
            if (firm_id == null)
                firm_id = getTradeAccount(account)?.FirmId;
            // The highest trade number for this account and security, or 0 when there is none. It
            // is carried in the result but ignored when positions are compared.
            var last_trade = Trades.Where(a => a.Account == account && a.SecCode == sec_code).Select(a => a.TradeNum).DefaultIfEmpty(0).Max();
            // The cast truncates toward zero, so a 2.5-lot currency balance is reported as 2.
            return new PositionInfo(client_code, account, class_code, sec_code, limit_kind, firm_id, (int)quantity, last_trade);
        }

        public IFuturesClientHolding getFuturesHolding(ISecInfo sec_info)
        {
            // A null firm matches any firm, so the first holding for the account and security is
            // returned.
            return getFuturesHolding(null, sec_info.Account, sec_info.SecCode);
        }

        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            // A null or empty firmid matches any firm. Returns null when nothing matches.
            return FuturesHoldings.Where(a => (string.IsNullOrEmpty(firmid) || a.FirmId == firmid) && a.TrdAccId == account && a.SecCode == sec_code).FirstOrDefault();
        }

        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            // Asked from the terminal on every call; futures limits are not stored locally.
            var limit = API.getFuturesLimit(firmid, account, limit_type, currcode);
            return limit == null ? null : new Scalper.Connector.QuikConnector.FuturesLimit(limit);
        }

        public IDepoLimit getDepoEx(ISecInfo sec_info)
        {
            // The firm is passed as null, so any firm matches.
            return getDepoEx(sec_info.ClientCode, sec_info.Account, null, sec_info.LimitKind, sec_info.SecCode);
        }

        public IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            return DepoLimits.Where(a => a.ClientCode == client_code && a.TrdAccId == account && (string.IsNullOrEmpty(firmid) || a.FirmId == firmid)
                && a.LimitKind == limit_kind && a.SecCode == sec_code).FirstOrDefault();
        }

        public IMoneyLimit[] getMoney(string firm_id)
        {
            return MoneyLimits.Where(a => a.FirmId == firm_id).ToArray();
        }

        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            return MoneyLimits.Where(a => a.FirmId == firm_id && a.ClientCode == client_code && a.Tag == tag && a.CurrCode == curr_code && a.LimitKind == limit_kind).FirstOrDefault();
        }

        public IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind)
        {
            // The terminal's answer is used only to check whether the portfolio exists. The
            // returned object is built from the arguments.
            return API.getPortfolioInfoEx(firm_id, client_code, limit_kind) == null ? null : new PortfolioInfoEx(firm_id, client_code, limit_kind);
        }

        public ITradeAccountInfo[] getTradeAccounts(TradeMode mode)
        {
            return API.getTradeAccounts().Select(a => (ITradeAccountInfo)new TradeAccountInfo(a)).ToArray();
        }

        public ITradeAccountInfo getTradeAccount(string account)
        {
            TradeAccountInfo info;
            // A null account is answered with null before the cache is used.
            if (account == null)
                return null;
            if (!AccountsCache.TryGetValue(account, out info))
            {
                var row = API.getTradeAccount(account);
                if (row == null)
                    return null;
                // If another thread cached the same account first, GetOrAdd returns its instance
                // and the new one is discarded.
                info = AccountsCache.GetOrAdd(account, new TradeAccountInfo(row));
            }
            return info;
        }

        public IMaxBuySell CalcBuySell(ISecInfo sec_info, decimal price, Operation operation, bool is_market)
        {
            // The connector's Buy and Sell are mapped onto the library's own Operation enum.
            var res = API.CalcBuySell(sec_info.ClassCode, sec_info.SecCode, sec_info.ClientCode, sec_info.Account, price,
                operation == Operation.Buy ? QuikLuaConnector.Operation.Buy : QuikLuaConnector.Operation.Sell, is_market);
            // The quantity is cast to int, which drops any fraction. Returns null when the
            // terminal gives no answer.
            return res == null ? null : new Scalper.Connector.DataStructures.MaxBuySell((int)res.qty, res.comiss);
        }
        #endregion

        #region Инструменты и параметры
        public string[] getClassesList(TradeMode mode)
        {
            return API.Securities.getClassesList();
        }

        public string[] getClassSecurities(TradeMode mode, string class_code)
        {
            return API.Securities.getClassSecurities(class_code);
        }

        public ISecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            SecurityInfo info;
            // The key joins class and security with "|", so each pair is cached once.
            var key = class_code + "|" + sec_code;
            if (!SecuritiesCache.TryGetValue(key, out info))
            {
                var row = API.Securities.getSecurityInfo(class_code, sec_code);
                if (row == null)
                    return null;
                info = SecuritiesCache.GetOrAdd(key, new SecurityInfo(row));
            }
            return info;
        }

        /// <summary>
        /// Значение параметра таблицы текущих торгов; default(T), если его нет
        /// </summary>
        public T getParam<T>(string class_code, string sec_code, SecurityParams param_name)
        {
            var p = API.Params.getParamEx(class_code, sec_code, param_name.ToString());
            // A missing parameter, result "0" or an empty value all give default(T). For example,
            // 0 is returned for a decimal.
            if (p == null || p.result == "0" || string.IsNullOrEmpty(p.param_value))
                return default(T);
            try
            {
                if (typeof(T) == typeof(string))
                    return (T)(object)p.param_value;
                // Numbers are parsed with a dot separator, then converted to T. For example,
                // "123.45" read as int is rounded by Convert to 123.
                var value = decimal.Parse(p.param_value, NumberStyles.Float, CultureInfo.InvariantCulture);
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                // Unparsable text or an unsupported T also gives default(T) instead of an
                // exception.
                return default(T);
            }
        }

        public IPriceInfo getPrices(string class_code, string sec_code)
        {
            // Each price is a separate getParam call; a missing one comes back as 0.
            return new PriceInfo(class_code, sec_code,
                getParam<decimal>(class_code, sec_code, SecurityParams.LAST),
                getParam<decimal>(class_code, sec_code, SecurityParams.BID),
                getParam<decimal>(class_code, sec_code, SecurityParams.OFFER));
        }

        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code)
        {
            // Asked from the terminal on demand. Returns null when the terminal has no order book
            // for the pair.
            var q = API.DepthOfMarket.GetQuoteLevel2(class_code, sec_code);
            return q == null ? null : new QuoteL2(class_code, sec_code, q);
        }

        /// <summary>
        /// Время сервера (TRADEDATE и SERVERTIME терминала), при их отсутствии - местное
        /// </summary>
        public DateTime ServerDateTime
        {
            get
            {
                DateTime result;
                // TRADEDATE and SERVERTIME are joined with a space and parsed as day.month.year
                // followed by an hour of one or two digits, then minutes and seconds.
                var text = API.ServiceFunctions.getInfoParam("TRADEDATE") + " " + API.ServiceFunctions.getInfoParam("SERVERTIME");
                if (DateTime.TryParseExact(text, "dd.MM.yyyy H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    return result;
                // If the text does not parse, for example when the values are empty, the local
                // clock is used.
                return DateTime.Now;
            }
        }
        #endregion

        #region Графики
        /// <summary>
        /// Линии графика с идентификатором IndicatorID, последние Count свечей
        /// </summary>
        private Q.Candle[][] GetChart(string IndicatorID, out string Error)
        {
            Error = null;
            var count = API.ChartFunctions.getNumCandles(IndicatorID);
            var lines = API.ChartFunctions.getLinesCount(IndicatorID);
            // A chart with no candles or no lines is treated as not found; the caller gets null
            // and a message.
            if (count <= 0 || lines <= 0)
            {
                Error = string.Format("График с идентификатором {0} не найден", IndicatorID);
                return null;
            }
            // One candle array per chart line, all read from index 0 over count candles.
            var result = new Q.Candle[lines][];
            for (int line = 0; line < lines; line++)
            {
                // getCandlesByIndex gives an empty array when it fails; the chart has count candles
                result[line] = API.ChartFunctions.getCandlesByIndex(IndicatorID, line, 0, count);
                // Any line that comes back empty aborts the whole read with a message.
                if (result[line].Length == 0)
                {
                    Error = string.Format("Не удалось получить линию {0} графика {1}", line, IndicatorID);
                    return null;
                }
            }
            return result;
        }

        public IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            var chart = GetChart(IndicatorID, out Error);
            if (chart == null)
                return new IIndicatorValueEx[0];
            // Only indexes present on every line are used. Times come from the first line.
            var length = chart.Min(a => a.Length);
            // Example: with 100 candles and Count 30, indexes 70 to 99 are returned. With Count
            // 150, indexes 0 to 99 are returned.
            return Enumerable.Range(Math.Max(0, length - Count), Math.Min(length, Count))
                .Select(i => (IIndicatorValueEx)new IndicatorValue(QuikFlags.ToDateTime(chart[0][i].datetime),
                    chart.Select(line => (ICurveValue)new CurveValue(line[i].close, line[i].doesExist != 0)).ToArray()))
                .ToArray();
        }

        private ICandleInfo[] getPriceCandles(string IndicatorID, out string Error)
        {
            var chart = GetChart(IndicatorID, out Error);
            if (chart == null)
                return new ICandleInfo[0];
            return chart[0].Select(a => (ICandleInfo)new CandleInfo(QuikFlags.ToDateTime(a.datetime), a.open, a.high, a.low, a.close, a.volume)).ToArray();
        }

        public ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error)
        {
            var candles = getPriceCandles(IndicatorID, out Error);
            // Keeps the last Count candles. For example, 100 candles with Count 30 skips 70, and
            // Count 0 returns an empty array.
            return candles.Skip(Math.Max(0, candles.Length - Count)).ToArray();
        }

        public ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error)
        {
            // Both bounds are inclusive and are compared with the candle times converted by
            // QuikFlags.
            return getPriceCandles(IndicatorID, out Error).Where(a => a.DateTime >= From && a.DateTime <= To).ToArray();
        }
        #endregion

        #region Подписки
        /// <summary>
        /// The subscription calls below pass straight to the library and return its answer. Order
        /// book data then arrives through the OnQuote callback, and price data through OnParam.
        /// </summary>
        public bool SubscribeL2Quotes(string class_code, string sec_code)
        {
            return API.DepthOfMarket.Subscribe(class_code, sec_code);
        }

        public bool UnSubscribeL2Quotes(string class_code, string sec_code)
        {
            return API.DepthOfMarket.UnSubscribe(class_code, sec_code);
        }

        public bool IsSubscribedL2Quotes(string class_code, string sec_code)
        {
            return API.DepthOfMarket.IsSubscribed(class_code, sec_code);
        }

        public bool SubscribeOnPrice(string class_code, string sec_code)
        {
            return API.Params.SubscribeOnPrice(class_code, sec_code);
        }

        public bool UnSubscribeOnPrice(string class_code, string sec_code)
        {
            return API.Params.UnSubscribeOnPrice(class_code, sec_code);
        }

        public bool IsSubscribedOnPrice(string class_code, string sec_code)
        {
            return API.Params.IsSubscribedOnPrice(class_code, sec_code);
        }
        #endregion

        #region Транзакции
        private static string PriceToString(decimal price)
        {
            // The price is normalized by TradeHelper and written with a comma as the decimal
            // separator.
            return TradeHelper.Normalize(price).ToString(PriceFormat);
        }

        private static Dictionary<string, string> NewTransaction(string action, string account, string class_code, string sec_code)
        {
            // Fields common to every transaction. Callers add the type-specific fields, and Send
            // adds TRANS_ID.
            return new Dictionary<string, string>
            {
                { "ACTION", action },
                { "ACCOUNT", account },
                { "CLASSCODE", class_code },
                { "SECCODE", sec_code }
            };
        }

        /// <summary>
        /// Присваивает транзакции следующий номер и отправляет её
        /// </summary>
        private int Send(Dictionary<string, string> param, TransOwner owner, string Info, object tag)
        {
            int id;
            // Reading the id and queueing happen in one lock, so two threads never get the same id
            // and queue order follows id order. sendAsyncTransaction takes the same lock again;
            // Monitor allows this on the same thread.
            lock (transLock)
            {
                id = nextTransId;
                param["TRANS_ID"] = id.ToString();
                // sendAsyncTransaction raises nextTransId to id + 1, which is how the counter
                // moves on after each Send.
                sendAsyncTransaction(param, owner, Info, tag);
            }
            return id;
        }

        /// <summary>
        /// Записывает транзакцию (ответ со статусом Pending до OnTransReply) и отправляет её в
        /// фоне по очереди, не задерживая вызывающего
        /// </summary>
        public void sendAsyncTransaction(Dictionary<string, string> param, TransOwner owner, string Info, object tag)
        {
            string value;
            // A transaction with no TRANS_ID is recorded under id 0.
            int id = param.TryGetValue("TRANS_ID", out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
            var reply = new TransactionReply
            {
                TransID = id,
                Action = param.TryGetValue("ACTION", out value) ? value : null,
                Status = TransactionStatus.Pending,
                Account = param.TryGetValue("ACCOUNT", out value) ? value : null,
                ClientCode = param.TryGetValue("CLIENT_CODE", out value) ? value.Split(new[] { "//" }, StringSplitOptions.None)[0] : null,
                ClassCode = param.TryGetValue("CLASSCODE", out value) ? value : null,
                SecCode = param.TryGetValue("SECCODE", out value) ? value : null,
                Operation = param.TryGetValue("OPERATION", out value) ? (value == "B" ? Operation.Buy : Operation.Sell) : (Operation?)null,
                Quantity = param.TryGetValue("QUANTITY", out value) ? int.Parse(value, CultureInfo.InvariantCulture) : (int?)null,
                Owner = owner,
                Info = Info,
                Tag = tag,
                DateTime = DateTime.Now
            };
            lock (transLock)
            {
                // Externally built transactions with a higher id push the counter past them, so
                // Send will not reuse their numbers.
                if (id >= nextTransId) nextTransId = id + 1;
                // The Pending record is stored before the send is queued, so a reply arriving at
                // any time finds it and keeps its owner, info and tag.
                Transactions[id] = reply;
                LogHelper.AddTransaction(Name, owner, Info, param);
                // The continuation runs whether the previous send finished normally or not, so one
                // failed send does not stop later ones.
                sendQueue = sendQueue.ContinueWith(t => SendTransaction(param, reply), TaskScheduler.Default);
            }
        }

        private void SendTransaction(Dictionary<string, string> param, TransactionReply reply)
        {
            try
            {
                var result = API.Transaction.sendTransaction(param);
                // An empty string from sendTransaction means the terminal accepted the
                // transaction; the final status comes later through OnTransReply.
                if (result == string.Empty)
                    return;
                // транзакция не ушла из терминала
                reply.Status = TransactionStatus.Error;
                // A null result is treated as no answer from QUIK, and a fixed message is recorded
                // in its place.
                reply.ResultMsg = result ?? "Нет ответа от QUIK на отправку транзакции";
                ErrorMessage(string.Format("Транзакция {0} не отправлена: {1}", reply.TransID, reply.ResultMsg));
                LogHelper.AddTransactionReply(Name, (DateTime.Now - reply.DateTime).TotalMilliseconds, reply.Owner, reply);
                // A local send failure is reported through the same OnTransReply event as terminal
                // replies, with status Error.
                OnTransReply?.Invoke(reply);
            }
            catch (Exception ex)
            {
                // Exceptions are raised as events, so the send chain keeps running for the next
                // transaction.
                ErrorException?.Invoke(this, new ExceptionEventArgs(ex));
            }
        }

        public int SendOrder(ISecInfo sec_info, Operation operation, decimal price, int quantity)
        {
            return SendOrder(sec_info, operation, price, quantity, TransOwner.Unknown, string.Empty, null);
        }

        public int SendOrder(ISecInfo sec_info, Operation operation, decimal price, int quantity, TransOwner owner, string Info)
        {
            return SendOrder(sec_info, operation, price, quantity, owner, Info, null);
        }

        /// <summary>
        /// Лимитная заявка
        /// </summary>
        public int SendOrder(ISecInfo sec_info, Operation operation, decimal price, int quantity, TransOwner owner, string Info, object Tag)
        {
            var param = NewTransaction("NEW_ORDER", sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
            param.Add("CLIENT_CODE", sec_info.ClientCode);
            // Type L marks a limit order at the given price.
            param.Add("TYPE", "L");
            param.Add("OPERATION", operation == Operation.Buy ? "B" : "S");
            param.Add("PRICE", PriceToString(price));
            param.Add("QUANTITY", quantity.ToString());
            // Returns the assigned TRANS_ID, which can be looked up later with getTransaction.
            return Send(param, owner, Info, Tag);
        }

        public int KillOrder(string account, string class_code, string sec_code, long order_num)
        {
            return KillOrder(account, class_code, sec_code, order_num, TransOwner.Unknown, string.Empty, null);
        }

        public int KillOrder(string account, string class_code, string sec_code, long order_num, TransOwner owner, string Info, object Tag)
        {
            var param = NewTransaction("KILL_ORDER", account, class_code, sec_code);
            // The order to cancel is identified by its exchange order number.
            param.Add("ORDER_KEY", order_num.ToString());
            return Send(param, owner, Info, Tag);
        }

        public void KillAllOrders(ISecInfo sec_info)
        {
            // Sends one cancel transaction per order that is active in the current table snapshot.
            foreach (var order in getActiveOrders(sec_info))
                KillOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum);
        }

        public int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity,
            decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, bool kill_if_linked_order_partly_filled)
        {
            // expiry_today selects "TODAY"; otherwise the order is good till cancelled ("GTC").
            return NewStopOrder(sec_info, stop_type, operation, owner, Info, price, stopprice, takeprice, quantity,
                offset, offset_is_percent, spread, spread_is_percent, expiry_today ? "TODAY" : "GTC", kill_if_linked_order_partly_filled);
        }

        public int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity,
            decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled)
        {
            // The date is sent as yyyyMMdd.
            return NewStopOrder(sec_info, stop_type, operation, owner, Info, price, stopprice, takeprice, quantity,
                offset, offset_is_percent, spread, spread_is_percent, expiry_date.ToString("yyyyMMdd"), kill_if_linked_order_partly_filled);
        }

        /// <summary>
        /// Отступ, защитный спред и срок стоп-заявки берутся из настроек инструмента
        /// (единицы 0 - проценты, 1 - шаги цены; срок 0 - до отмены, 1 - сегодня, 2 - число дней)
        /// </summary>
        public int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled)
        {
            // With no security description, the step is 0, so offsets and spreads given in steps
            // become 0.
            var step = sec_info.Security?.StepPrice ?? 0;
            // Example: TakeOffset 3 in steps with StepPrice 0.5 gives 1.5 in price units. With
            // units 0, the 3 is sent as a percentage.
            var offset = sec_info.TakeOffsetUnits == 0 ? sec_info.TakeOffset : sec_info.TakeOffset * step;
            var spread = sec_info.TakeSpreadUnits == 0 ? sec_info.TakeSpread : sec_info.TakeSpread * step;
            // StopExpire 2 with StopExpireDays 5 gives today plus five days as yyyyMMdd. Any value
            // other than 1 or 2 gives "GTC".
            var expiry = sec_info.StopExpire == 1 ? "TODAY"
                : sec_info.StopExpire == 2 ? DateTime.Today.AddDays(sec_info.StopExpireDays).ToString("yyyyMMdd") : "GTC";
            return NewStopOrder(sec_info, stop_type, operation, owner, Info, price, stopprice, takeprice, quantity,
                offset, sec_info.TakeOffsetUnits == 0, spread, sec_info.TakeSpreadUnits == 0, expiry, kill_if_linked_order_partly_filled);
        }

        /// <summary>
        /// STOP_ORDER_KIND по типу: StopLimit - SIMPLE_STOP_ORDER (STOPPRICE - стоп-цена, PRICE - цена
        /// заявки), TakeProfit - TAKE_PROFIT_STOP_ORDER (STOPPRICE - тейк-профит), TakeAndStop -
        /// TAKE_PROFIT_AND_STOP_LIMIT_ORDER (STOPPRICE - тейк-профит, STOPPRICE2 - стоп-цена), LinkedStop -
        /// WITH_LINKED_LIMIT_ORDER (LINKED_ORDER_PRICE - цена связанной заявки)
        /// </summary>
        private int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity,
            decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, string expiry, bool kill_if_linked_order_partly_filled)
        {
            var param = NewTransaction("NEW_STOP_ORDER", sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
            param.Add("CLIENT_CODE", sec_info.ClientCode);
            param.Add("OPERATION", operation == Operation.Buy ? "B" : "S");
            param.Add("QUANTITY", quantity.ToString());
            // PRICE is sent for every kind; the meaning of each stop price field per kind is given
            // in the summary.
            param.Add("PRICE", PriceToString(price));
            param.Add("EXPIRY_DATE", expiry);
            switch (stop_type)
            {
                case StopOrderType.StopLimit:
                    param.Add("STOP_ORDER_KIND", "SIMPLE_STOP_ORDER");
                    param.Add("STOPPRICE", PriceToString(stopprice));
                    break;
                case StopOrderType.LinkedStop:
                    param.Add("STOP_ORDER_KIND", "WITH_LINKED_LIMIT_ORDER");
                    param.Add("STOPPRICE", PriceToString(stopprice));
                    param.Add("LINKED_ORDER_PRICE", PriceToString(takeprice));
                    // Only used for the linked kind. It tells QUIK whether to cancel the stop when
                    // the linked limit order is partly filled.
                    param.Add("KILL_IF_LINKED_ORDER_PARTLY_FILLED", kill_if_linked_order_partly_filled ? "YES" : "NO");
                    break;
                case StopOrderType.TakeProfit:
                case StopOrderType.TakeAndStop:
                    param.Add("STOP_ORDER_KIND", stop_type == StopOrderType.TakeProfit ? "TAKE_PROFIT_STOP_ORDER" : "TAKE_PROFIT_AND_STOP_LIMIT_ORDER");
                    param.Add("STOPPRICE", PriceToString(takeprice));
                    if (stop_type == StopOrderType.TakeAndStop)
                        param.Add("STOPPRICE2", PriceToString(stopprice));
                    // Offset and spread are sent only for the take-profit kinds, each with its
                    // unit flag.
                    param.Add("OFFSET", PriceToString(offset));
                    param.Add("OFFSET_UNITS", offset_is_percent ? "PERCENTS" : "PRICE_UNITS");
                    param.Add("SPREAD", PriceToString(spread));
                    param.Add("SPREAD_UNITS", spread_is_percent ? "PERCENTS" : "PRICE_UNITS");
                    break;
                default:
                    WarningMessage(string.Format("Неверные параметры стоп-заявки, тип:{0}.", stop_type));
                    // An unknown type is only warned about. Nothing is sent, no id is used, and 0
                    // is returned.
                    return 0;
            }
            // Stop orders are sent without a tag.
            return Send(param, owner, Info, null);
        }

        public int KillStopOrder(string account, string class_code, string sec_code, long order_num)
        {
            return KillStopOrder(account, class_code, sec_code, order_num, TransOwner.Unknown, string.Empty, null);
        }

        public int KillStopOrder(string account, string class_code, string sec_code, long order_num, TransOwner owner, string Info, object Tag)
        {
            var param = NewTransaction("KILL_STOP_ORDER", account, class_code, sec_code);
            // The stop order to cancel is identified by its number.
            param.Add("STOP_ORDER_KEY", order_num.ToString());
            return Send(param, owner, Info, Tag);
        }

        public void KillAllStopOrders(ISecInfo sec_info)
        {
            // Sends one cancel per stop order that is active in the current snapshot.
            foreach (var order in getActiveStopOrders(sec_info))
                KillStopOrder(order.Account, order.ClassCode, order.SecCode, order.OrderNum);
        }
        #endregion
    }
}
