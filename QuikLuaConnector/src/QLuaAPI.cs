using Connector;
using QuikLuaConnector.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace QuikLuaConnector
{
    /// <summary>
    /// Представляет интерфейс для работы с торговой системой QUIK из .NET-приложения.
    /// </summary>
    public class QLuaAPI : QLuaService
    {
        /// <summary>
        /// Работа со стаканом цен
        /// </summary>
        public IDepthOfMarket DepthOfMarket { get; private set; }
        /// <summary>
        /// Служебные методы lua скрипта, чаще всего используются внутри библиотеки, но могут быть полезны и клиентам
        /// </summary>
        public IServiceFunctions ServiceFunctions { get; private set; }
        /// <summary>
        /// Получение информации о классах и инструментах, доступных в торговых системах, подключённых к QUIK
        /// </summary>
        public ISecuritiesHelper Securities { get; private set; }
        /// <summary>
        /// Таблица обезличенных сделок. Предназначены для получения информации об обезличенных сделках, проходящих в торговой системе.
        /// </summary>
        public IAllTradesHelper AllTrades { get; private set; }
        /// <summary>
        /// Таблица транзакций. В данном разделе содержится справочная информация для организации совершения сделок через функцию транзакции
        /// </summary>
        public ITransactionHelper Transaction { get; private set; }
        /// <summary>
        /// Таблица текущих параметров торгов. Предназначены для получения информации, относящейся к параметрам инструментов: цена последней сделки, объем последней сделки, НКД и т.д.
        /// </summary>
        public IParamsHelper Params { get; private set; }
        /// <summary>
        /// Таблица стоп-заявок. Предназначены для получения информации о стоп-заявках, которые выставлены в торговой системе
        /// </summary>
        public IStopOrdersHelper StopOrders { get; private set; }
        /// <summary>
        /// Таблица заявок. Предназначены для получения информации о заявках, выставленных в торговой системе
        /// </summary>
        public IOrdersHelper Orders { get; private set; }
        /// <summary>
        /// Таблица сделок. Предназначены для получения информации о сделках, которые прошли в торговой системе
        /// </summary>
        public ITradesHelper Trades { get; private set; }
        /// <summary>
        /// Функции для работы с графиками
        /// </summary>
        public IChartFunctions ChartFunctions { get; private set; }

        /// <summary>
        /// The StateChanged handler uses ServiceFunctions, so all helpers must be assigned before a
        /// state change is raised. Each helper keeps a reference to this instance.
        /// </summary>
        public QLuaAPI()
        {
            StateChanged += QLuaAPI_StateChanged;
            DepthOfMarket = new DepthOfMarket(this);
            ServiceFunctions = new ServiceFunctions(this);
            Securities = new SecuritiesHelper(this);
            AllTrades = new AllTradesHelper(this);
            Transaction = new TransactionHelper(this);
            Params = new ParamsHelper(this);
            StopOrders = new StopOrdersHelper(this);
            Orders = new OrdersHelper(this);
            Trades = new TradesHelper(this);
            ChartFunctions = new ChartFunctions(this);
        }

        /// <summary>
        /// Same escaping as in the helper classes. Backslash and quote are prefixed, and control
        /// characters become \ddd, so the value stays one Lua string literal.
        /// </summary>
        internal static string EscapeLua(string value)
        {
            if (value == null) return value;
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '"') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append('\\').Append(((int)c).ToString("000"));
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// On connect, refuses to work with a mismatched script or an old terminal. Each failure
        /// raises an error, stops the connector and skips the remaining checks.
        /// </summary>
        private void QLuaAPI_StateChanged(object sender, ConnectorStateChangedEventArgs e)
        {
            if (State == ConnectorState.Connected)
            {
                var current_assembly_version = Assembly.GetExecutingAssembly().GetName().Version;
                // The script version is checked first. The QUIK version is only requested once the
                // script is known to match.
                var lua_script_version = ServiceFunctions.getScriptVersion();
                if (lua_script_version == null)
                {
                    RaiseError("Не удается получить версию lua скрипта");
                    Stop(true);
                    return;
                }
                if (lua_script_version != current_assembly_version)
                {
                    RaiseError($"Для корректной работы требуется lua скрипт версии {current_assembly_version}. Возможно скрипт не был перезапущен после обновления.");
                    Stop();
                    return;
                }
                var quik_ver = ServiceFunctions.getQuikVersion();
                Version min_quik_ver = new Version("7.27.1.0");
                if (quik_ver == null)
                {
                    RaiseError("Не удается получить версию терминала QUIK");
                    Stop();
                    return;
                }
                if (quik_ver < min_quik_ver)
                {
                    RaiseError($"Для корректной работы требуется QUIK версии {min_quik_ver} или выше");
                    Stop();
                    return;
                }
            }
        }

        /// <summary>
        /// Выполняет пользовательский скрипт на языке lua, в случае ошибки будет возвращено значение default(T).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lua_code">Код скрипта</param>
        /// <param name="timeout">Время ожидания ответа скрипта, 3000 мс по умолчанию</param>
        /// <param name="priority">Приоритет задачи, где 0 - самый низкий приоритет, 999 - самый высокий.</param>
        /// <returns></returns>
        public T RunScript<T>(string lua_code, int timeout = 3000, float priority = 4) where T : class
        {
            T result = default(T);
            // Zero means "use the default", which is why many callers pass 0 instead of a timeout.
            if (timeout == 0) timeout = 3000;
            var commandData = new Dictionary<string, string>() { { "code", lua_code } };
            IResponseMessage res = null;
            try
            {
                res = ProcessCommand(new RequestMessage("RunScript", commandData, timeout, priority));
                // Success with no data is not an error. The result stays default(T), which is null
                // because T is a class.
                if (res != null && res.Status == ResponseStatus.Success && res.Data != null && res.Data.Count > 0)
                {
                    result = res.Data.ToObject<T>(jsonSerializer);
                }
                else if (res != null && res.Status == ResponseStatus.Error)
                {
                    // The catch below handles this LuaException. A script error is therefore
                    // reported through RaiseErrorException, and the method returns null instead of
                    // throwing.
                    throw new LuaException(res.Error);
                }
            }
            catch (InvalidCastException ex)
            {
                // When the reply arrived but did not fit T, the raw JSON is added to the message
                // so it shows what was received.
                if (res != null && res.Status == ResponseStatus.Success && res.Data != null)
                {
                    RaiseErrorException(new InvalidCastException($"Заданное приведение является недопустимым. Response:{res.Data.ToJson()}", ex));
                }
                else
                    RaiseErrorException(ex);
            }
            catch (Exception ex)
            {
                RaiseErrorException(ex);
            }
            // Null covers timeouts, script errors, bad casts and empty replies alike, so callers
            // must treat null as failure.
            return result;
        }
        /// <summary>
        /// Загружает значения из таблицы
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table_name"></param>
        /// <param name="indx_list"></param>
        /// <param name="part_size"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        internal T[] DownloadTable<T>(string table_name, long[] indx_list, int part_size, float priority) where T : class
        {
            // Reads rows by index in batches, so no single script call carries the whole table.
            List<T> tbl = new List<T>();
            if (indx_list != null)
            {
                var cnt = indx_list.Count();
                // part_size must be positive, because zero would never advance i. With 45 indices
                // and a part size of 20, the batches hold 20, 20 and 5.
                for (int i = 0; i < cnt; i += part_size)
                {
                    // ti is a Lua array, so ti[1] is the first index of this batch, not of the
                    // whole list.
                    var lua_code = $@"local ti = {{{string.Join(",", indx_list.Skip(i).Take(part_size))}}} local tbl = {{}} for i=1, #ti do tbl[i] = getItem(""{table_name}"", ti[i]) end return tbl";
                    var batch = RunScript<T[]>(lua_code, 0, priority);
                    // One failed batch discards the rows already read and returns null. A null
                    // index list gives an empty array.
                    if (batch != null)
                        tbl.AddRange(batch);
                    else
                        return null;
                }
            }
            return tbl.ToArray();
        }

        /// <summary>
        /// Функция возвращает доступное кол-во лотов на покупку или продажу инструмента по его текущей цене. FX_Доступно на покупку / продажу
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <param name="client_code"></param>
        /// <param name="account">Серверный счет <TRDACCID> по клиентскому коду</param>
        /// <param name="price"></param>
        /// <param name="operation"></param>
        /// <param name="is_market">
        /// Если выставляется рыночная заявка true, иначе false
        /// </param>
        /// <returns></returns>
        public MaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false)
        {
            System.Globalization.NumberFormatInfo info = new System.Globalization.NumberFormatInfo();
            // The fixed "." separator keeps the price a single Lua number. For example, 1234.5m is
            // written 1234.5, whereas a comma separator would split it into two arguments.
            info.NumberDecimalSeparator = ".";
            // bool.ToString gives "True" or "False", which are lowercased to match Lua literals.
            // Any operation other than Buy is sent as false. The two results, qty and comiss, are
            // packed into a table for deserialization.
            string lua_code = $"local qty, comiss = CalcBuySell(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\",\"{EscapeLua(client_code)}\",\"{EscapeLua(account)}\",{price.ToString(info)},{(operation == Operation.Buy).ToString().ToLower()},{is_market.ToString().ToLower()}) local tbl={{qty=qty,comiss=comiss}} return tbl";
            return RunScript<MaxBuySell>(lua_code, 0, 2);
        }
        /// <summary>
        /// Таблица: Денежные лимиты. Предназначена для получения информации о лимитах по денежным средствам.
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="tag">Код параметра</param>
        /// <param name="curr_code">Код валюты. Необязательный параметр (можно задавать nil или просто опускать)</param>
        /// <returns></returns>
        public MoneyLimitSimple getMoney(string firm_id, string client_code, string tag, string curr_code)
        {
            // The Lua call takes the client code first and the firm second, the reverse of this
            // method's parameters.
            return RunScript<MoneyLimitSimple>($"return getMoney(\"{EscapeLua(client_code)}\",\"{EscapeLua(firm_id)}\",\"{EscapeLua(tag)}\",\"{EscapeLua(curr_code)}\")");
        }
        /// <summary>
        /// Денежные лимиты.
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="tag">Код параметра</param>
        /// <param name="curr_code">Код валюты. Необязательный параметр (можно задавать nil или просто опускать)</param>
        /// <param name="limit_kind">День расчетов. Необязательный параметр</param>
        /// <returns></returns>
        public MoneyLimit getMoneyEx(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            // Here the firm comes before the client, unlike getMoney. limit_kind is passed as a
            // bare number.
            return RunScript<MoneyLimit>($"return getMoneyEx(\"{EscapeLua(firm_id)}\",\"{EscapeLua(client_code)}\",\"{EscapeLua(tag)}\",\"{EscapeLua(curr_code)}\",{limit_kind})");
        }
        /// <summary>
        /// Таблица: Лимиты по бумагам (депо). Предназначена для получения информации о лимитах по бумагам.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Счет</param>
        /// <param name="firmid">Код фирмы</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <returns></returns>
        public DepoLimitSimple getDepo(string client_code, string account, string firmid, string sec_code)
        {
            // The Lua argument order is client, firm, security, account.
            return RunScript<DepoLimitSimple>($"return getDepo(\"{EscapeLua(client_code)}\",\"{EscapeLua(firmid)}\",\"{EscapeLua(sec_code)}\",\"{EscapeLua(account)}\")", 0, 0);
        }
        /// <summary>
        /// Лимиты по бумагам (депо)
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Счет</param>
        /// <param name="firmid">Код фирмы</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <returns></returns>
        public DepoLimit getDepoEx(string client_code, string account, string firmid, string sec_code)
        {
            // The firm comes first here, and the limit kind is always 0.
            return RunScript<DepoLimit>($"return getDepoEx(\"{EscapeLua(firmid)}\",\"{EscapeLua(client_code)}\",\"{EscapeLua(sec_code)}\",\"{EscapeLua(account)}\",{0})", 0, 0);
        }
        /// <summary>
        /// Таблица: Лимиты по срочному рынку. Предназначена для получения информации о лимитах по срочному рынку.
        /// </summary>
        /// <param name="firmid">Фирма</param>
        /// <param name="account">Клиентский счет</param>
        /// <param name="limit_type">
        /// Возможные значения:
        /// 0 - денежные средства
        /// 1 - залоговые средства
        /// </param>
        /// <param name="curr_code">
        /// Строковое представление кода валюты
        /// </param>
        /// <returns></returns>
        public FuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string curr_code = "SUR")
        {
            // limit_type is inserted as a number, and curr_code defaults to "SUR".
            return RunScript<FuturesLimit>($"return getFuturesLimit(\"{EscapeLua(firmid)}\",\"{EscapeLua(account)}\",{limit_type},\"{EscapeLua(curr_code)}\")", 0, 0);
        }
        /// <summary>
        /// Таблица: Позиции по срочному рынку
        /// </summary>
        /// <param name="firmid">Фирма</param>
        /// <param name="account">Клиентский счет</param>
        /// <param name="sec_code">Код бумаги или фьючерсного контракта</param>
        /// <param name="pos_type">Возможные значения:
        /// 0 - чистая позиция
        /// 1 - предыдущая чистая позиция
        /// 2 - чистая позиция по родственному контракту
        /// 3 - предыдущая позиция по родственному контракту</param>
        /// <returns></returns>
        public FuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code, int pos_type)
        {
            return RunScript<FuturesClientHolding>($"return getFuturesHolding(\"{EscapeLua(firmid)}\",\"{EscapeLua(account)}\",\"{EscapeLua(sec_code)}\",{pos_type})", 0, 0);
        }
        /// <summary>
        /// Информация о портфеле, доступном клиенту для торговых операций
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <returns></returns>
        public PortfolioInfo getPortfolioInfo(string firm_id, string client_code)
        {
            return RunScript<PortfolioInfo>($"return getPortfolioInfo(\"{EscapeLua(firm_id)}\",\"{EscapeLua(client_code)}\")");
        }
        /// <summary>
        /// Информация о счетах клиента
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="limit_kind">День расчетов (0 - текущий, 1 - плановый и т.д.)</param>
        /// <returns></returns>
        public PortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind)
        {
            return RunScript<PortfolioInfoEx>($"return getPortfolioInfoEx(\"{EscapeLua(firm_id)}\",\"{EscapeLua(client_code)}\",{limit_kind})");
        }
        /// <summary>
        /// Список объектов TradeAccountInfo - объекты, описывающие счета, которые можно найти в таблице "Торговые счета".
        /// </summary>
        /// <returns></returns>
        public TradeAccountInfo[] getTradeAccounts()
        {
            // All rows are read in one script call rather than in batches. A nil search result
            // gives an empty array.
            var lua_code = @"local ti = SearchItems(""trade_accounts"", 0, getNumberOf(""trade_accounts"")-1, function(t) return true end) if ti then local tbl = {} for i=1, #ti do tbl[i] = getItem(""trade_accounts"", ti[i]) end return tbl else return nil end";
            var data = RunScript<TradeAccountInfo[]>(lua_code, 3000);
            if (data == null)
                return new TradeAccountInfo[0];
            else
                return data;
        }
        /// <summary>
        /// Объект, описывающий счет, который можно найти в таблице "Торговые счета".
        /// </summary>
        /// <param name="account_id"></param>
        /// <returns></returns>
        public TradeAccountInfo getTradeAccount(string account_id)
        {
            var lua_code = $@"local ti = SearchItems(""trade_accounts"", 0, getNumberOf(""trade_accounts"")-1,function(t) return t.trdaccid == ""{EscapeLua(account_id)}"" end) if ti then local tbl = {{}} for i=1, #ti do tbl[i] = getItem(""trade_accounts"", ti[i]) end return tbl else return nil end";
            var arr = RunScript<TradeAccountInfo[]>(lua_code, 0, 1);
            // Returns null unless exactly one account matches. Several rows with the same id also
            // give null.
            if (arr != null && arr.Count() == 1)
                return arr[0];
            else
                return null;
        }

        /// <summary>
        /// Список объектов DepoLimit - лимиты по бумагам (депо).
        /// </summary>
        /// <returns></returns>
        public DepoLimit[] getDepoLimits()
        {
            var lua_code = @"local ti = SearchItems(""depo_limits"", 0, getNumberOf(""depo_limits"")-1,function(t) return true end) return ti";
            // Both the index query and the download run at priority 0.
            var index = RunScript<long[]>(lua_code, 0, 0);
            if (index == null) return new DepoLimit[0];
            // As with the other table readers, this can return null if a batch fails.
            return DownloadTable<DepoLimit>("depo_limits", index, 20, 0);
        }
        /// <summary>
        /// Список объектов FuturesClientHolding - позиции по срочному рынку
        /// </summary>
        /// <returns></returns>
        public FuturesClientHolding[] getFuturesClientHoldings()
        {
            var lua_code = @"local ti = SearchItems(""futures_client_holding"", 0, getNumberOf(""futures_client_holding"")-1,function(t) return true end) return ti";
            var index = RunScript<long[]>(lua_code, 0, 0);
            if (index == null) return new FuturesClientHolding[0];
            return DownloadTable<FuturesClientHolding>("futures_client_holding", index, 20, 0);
        }
        /// <summary>
        /// Список объектов FuturesLimit - лимиты по срочному рынку.
        /// </summary>
        /// <returns></returns>
        public FuturesLimit[] getFuturesClientLimits()
        {
            var lua_code = @"local ti = SearchItems(""futures_client_limits"", 0, getNumberOf(""futures_client_limits"")-1,function(t) return true end) return ti";
            var index = RunScript<long[]>(lua_code, 0, 1);
            if (index == null) return new FuturesLimit[0];
            return DownloadTable<FuturesLimit>("futures_client_limits", index, 20, 1);
        }
        /// <summary>
        /// Список объектов FirmInfo - информации о фирме.
        /// </summary>
        /// <returns></returns>
        public FirmInfo[] getFirms()
        {
            var lua_code = @"local ti = SearchItems(""firms"", 0, getNumberOf(""firms"")-1, function(t) return true end) return ti";
            var index = RunScript<long[]>(lua_code);
            if (index == null) return new FirmInfo[0];
            return DownloadTable<FirmInfo>("firms", index, 20, 4);
        }
        /// <summary>
        /// Список объектов MoneyLimit - денежные лимиты.
        /// </summary>
        /// <returns></returns>
        public MoneyLimit[] getMoneyLimits()
        {
            var lua_code = @"local ti = SearchItems(""money_limits"", 0, getNumberOf(""money_limits"")-1, function(t) return true end) return ti";
            var index = RunScript<long[]>(lua_code, 0, 1);
            if (index == null) return new MoneyLimit[0];
            return DownloadTable<MoneyLimit>("money_limits", index, 20, 1);
        }
    }
}
