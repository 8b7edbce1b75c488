/*
 * Gives trading modules one place to query the terminal for a single configured instrument and
 * account. Almost every method forwards to the current connector. The parameterless overloads fill
 * in client, account, class and security codes from the ISettings given at construction, while the
 * other overloads pass explicit codes through unchanged. The only state kept is a cached position:
 * OnStart loads it, OnPositionChanged replaces it, OnStop clears it, and getPosition prefers it
 * over a fresh query. ModulesManager calls these three hooks from its worker thread.
 */
using System;
using Scalper.Components.Securities;
using Scalper.Connector;

namespace Scalper.Modules
{
    public class ModuleDataHelper : IModuleDataHelper
    {
        /// <summary>
        /// Read on every access rather than stored, so each call goes to whatever
        /// ConnectorHelper.Connector holds at that moment.
        /// </summary>
        private IConnectorAdapter Connector { get { return ConnectorHelper.Connector; } }
        private ISettings Settings { get; set; }
        /// <summary>
        /// Cached position for the configured instrument; it is null before OnStart, after OnStop,
        /// or when the connector or a position event supplied null, and then getPosition queries
        /// the connector instead.
        /// </summary>
        private IPositionInfo Position;

        /// <summary>
        /// Время сервера
        /// </summary>
        public DateTime ServerDateTime { get { return getServerTime(); } }
        /// <summary>
        /// Время сервера
        /// </summary>
        public TimeSpan ServerTime { get { return getServerTime().TimeOfDay; } }

        /// <summary>
        /// Only stores the settings; no connector call happens here, so the position cache stays
        /// empty until OnStart.
        /// </summary>
        public ModuleDataHelper(ISettings Settings, IConnectorAdapter TesterConnector = null)
        {
            this.Settings = Settings;
        }

        /// <summary>
        /// OnStart
        /// </summary>
        public void OnStart()
        {
            // Fills the cache with a direct query by the settings, so getPosition can answer
            // without a round trip until the next position event.
            Position = Connector.getPosition(Settings);
        }

        /// <summary>
        /// OnStop
        /// </summary>
        public void OnStop()
        {
            // With the cache cleared, every getPosition call falls back to querying the connector.
            Position = null;
        }

        /// <summary>
        /// OnPositionChanged
        /// </summary>
        public void OnPositionChanged(IPositionInfo pos)
        {
            // Replaces the cache with the pushed value without checking which instrument it
            // belongs to; ModulesManager routes position events here by SecCode alone.
            Position = pos;
        }

        /// <summary>
        /// DateTime на сервере
        /// </summary>
        /// <returns></returns>
        public DateTime getServerTime()
        {
            // ServerDateTime and ServerTime each call this anew, so reading both makes two
            // separate queries whose results can differ slightly.
            return Connector.ServerDateTime;
        }
        #region Получить данные Order
        /// <summary>
        /// Получить список заявок в подключенном рынке
        /// </summary>
        public IOrder[] getOrders()
        {
            // The Settings-based overloads let the connector choose the client, account and
            // instrument fields; the string overloads let a module look at another instrument or
            // account.
            return Connector.getOrders(Settings);
        }
        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getOrders(client_code, account, class_code, sec_code);
        }
        /// <summary>
        /// Получить список активных заявок
        /// </summary>
        public IOrder[] getActiveOrders()
        {
            return Connector.getActiveOrders(Settings);
        }
        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getActiveOrders(client_code, account, class_code, sec_code);
        }
        #endregion
        #region Получить данные Trade
        /// <summary>
        /// Получить список сделок
        /// </summary>
        public ITrade[] getTrades()
        {
            return Connector.getTrades(Settings);
        }
        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getTrades(client_code, account, class_code, sec_code);
        }
        #endregion
        #region Получить данные StopOrder
        /// <summary>
        /// Получить список стоп заявок
        /// </summary>
        public IStopOrder[] getStopOrders()
        {
            return Connector.getStopOrders(Settings);
        }
        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getStopOrders(client_code, account, class_code, sec_code);
        }
        /// <summary>
        /// Получить список активных стоп заявок
        /// </summary>
        public IStopOrder[] getActiveStopOrders()
        {
            return Connector.getActiveStopOrders(Settings);
        }
        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getActiveStopOrders(client_code, account, class_code, sec_code);
        }
        #endregion
        #region Получить данные Futures
        /// <summary>
        /// Получить информацию по фьючерсным лимитам
        /// </summary>
        public IFuturesClientHolding getFuturesHolding()
        {
            return Connector.getFuturesHolding(Settings);
        }
        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            return Connector.getFuturesHolding(firmid, account, sec_code);
        }
        #endregion
        #region Получить данные Depo
        /// <summary>
        /// Получить информацию по лимиту по бумагам
        /// </summary>
        public IDepoLimit getDepo()
        {
            return Connector.getDepoEx(Settings);
        }
        public IDepoLimit getDepo(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            return Connector.getDepoEx(client_code, account, firmid, limit_kind, sec_code);
        }
        #endregion
        #region Получить информацию об аккаунте
        /// <summary>
        /// Получить информацию об аккаунте
        /// </summary>
        public ITradeAccountInfo getAccountInfo()
        {
            // Looks up only the account named in Settings.Account.
            return Connector.getTradeAccount(Settings.Account);
        }
        #endregion
        #region Получить индикаторы
        /// <summary>
        /// Получить список индикаторов
        /// </summary>
        public IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            // The connector fills Error alongside the returned array.
            return Connector.getIndicatorValues(IndicatorID, Count, out Error);
        }
        /// <summary>
        /// Получить список свечей цены
        /// </summary>
        public ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error)
        {
            return Connector.getPriceCandles(IndicatorID, Count, out Error);
        }
        /// <summary>
        /// Asks for candles between From and To instead of the last Count.
        /// </summary>
        public ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error)
        {
            return Connector.getPriceCandles(IndicatorID, From, To, out Error);
        }
        #endregion
        #region Получить данные о Securities
        /// <summary>
        /// Получить информацию о инструменте
        /// </summary>
        public ISecurityInfo getSecurityInfo()
        {
            // Parameterless overloads in this region pass Settings.ClassCode and Settings.SecCode,
            // so they always refer to the configured instrument.
            return Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
        }
        public ISecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            return Connector.getSecurityInfo(class_code, sec_code);
        }
        /// <summary>
        /// Получить последние цены
        /// </summary>
        public IPriceInfo getPrices()
        {
            return Connector.getPrices(Settings.ClassCode, Settings.SecCode);
        }
        public IPriceInfo getPrices(string class_code, string sec_code)
        {
            return Connector.getPrices(class_code, sec_code);
        }
        /// <summary>
        /// Получить котировки второго уровня
        /// </summary>
        public IQuoteL2 getQuoteLevel2()
        {
            return Connector.getQuoteLevel2(Settings.ClassCode, Settings.SecCode);
        }
        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code)
        {
            return Connector.getQuoteLevel2(class_code, sec_code);
        }
        #endregion
        #region Получить данные о позиции
        /// <summary>
        /// Получить информацию о позиции
        /// </summary>
        public IPositionInfo getPosition()
        {
            // Serves the cached position when there is one, avoiding a query per call; otherwise
            // it asks the connector by the settings without storing the answer, so repeated calls
            // before OnStart each query again.
            if (Position == null)
                return Connector.getPosition(Settings);
            return Position;
        }
        public IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            return Connector.getPosition(client_code, account, class_code, sec_code, limit_kind);
        }
        #endregion
        #region Получить данные о транзакции
        /// <summary>
        /// Получить результат выставления транзакции
        /// </summary>
        public ITransactionReply getTransaction(long TransID)
        {
            // Looks the transaction up by its ID within Settings.Account.
            return Connector.getTransaction(Settings.Account, TransID);
        }
        /// <summary>
        /// Получить результат выставления транзакции
        /// </summary>
        public ITransactionReply[] getTransactions()
        {
            // Filters by all four settings codes; the two-string overload below keeps client and
            // account from settings but lets the instrument vary, and the int overload hands
            // last_seconds to the connector together with the settings.
            return Connector.getTransactions(Settings.ClientCode, Settings.Account, Settings.ClassCode, Settings.SecCode);
        }
        /// <summary>
        /// Получить результат выставления транзакции
        /// </summary>
        public ITransactionReply[] getTransactions(int last_seconds)
        {
            return Connector.getTransactions(Settings, last_seconds);
        }
        /// <summary>
        /// Получить результат выставления транзакции
        /// </summary>
        public ITransactionReply[] getTransactions(string class_code, string sec_code)
        {
            return Connector.getTransactions(Settings.ClientCode, Settings.Account, class_code, sec_code);
        }
        #endregion
        #region Получить информацию о денежных лимитах
        /// <summary>
        /// Получить информацию о денежных лимитах фирмы
        /// </summary>
        public IMoneyLimit[] getMoney(string firm_id)
        {
            return Connector.getMoney(firm_id);
        }
        public IMoneyLimit getMoneyLimit()
        {
            var info = Connector.getTradeAccount(Settings.Account);
            // Without the account record there is no firm ID to build the key from, so the result
            // is null.
            if (info == null)
                return null;
            string firm_id = info.FirmId;
            // The tag is RTOD for this one firm ID and EQTV for every other.
            string tag = (firm_id == "MB1000100000" ? "RTOD" : "EQTV");
            // The currency argument is the first three characters of Settings.SecCode, so SecCode
            // must have at least three characters or Substring throws; the limit kind comes from
            // settings.
            return Connector.getMoneyLimit(firm_id, Settings.ClientCode, tag, Settings.SecCode.Substring(0, 3), Settings.LimitKind);
        }
        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            return Connector.getMoneyLimit(firm_id, client_code, tag, curr_code, limit_kind);
        }
        /// <summary>
        /// Получить фьючерсный лимит
        /// </summary>
        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            return Connector.getFuturesLimit(firmid, account, limit_type, currcode);
        }
        #endregion
        #region Получить информацию о портфеле
        /// <summary>
        /// Получить информацию о портфеле
        /// </summary>
        public IPortfolioInfoEx getPortfolioInfo(string firm_id, string client_code, int limit_kind)
        {
            return Connector.getPortfolioInfoEx(firm_id, client_code, limit_kind);
        }
        #endregion
        #region Получить максимальный объем покупки/продажи
        /// <summary>
        /// Рассчитать максимальный объем покупки/продажи
        /// </summary>
        public IMaxBuySell getMaxBuySell(decimal price, Operation operation, bool is_market = false)
        {
            // With is_market set, the price argument is ignored and replaced by the live quote of
            // the configured instrument: OFFER for Buy and BID for any other operation. For
            // example, a market Buy while OFFER is 250.5 is sized at 250.5, whatever price was
            // passed; without is_market the given price is used as is.
            if (is_market)
            {
                if (operation == Operation.Buy)
                    price = Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.OFFER);
                else
                    price = Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.BID);
            }
            return Connector.CalcBuySell(Settings, price, operation, false);
        }
        #endregion
        #region Параметры инструмента
        /// <summary>
        /// Получить значение параметра инструмента
        /// </summary>
        public T getParam<T>(SecurityParams param_name)
        {
            // Reads a parameter of the configured instrument, converted to T by the connector; the
            // three-argument overload reads any instrument.
            return Connector.getParam<T>(Settings.ClassCode, Settings.SecCode, param_name);
        }
        public T getParam<T>(string class_code, string sec_code, SecurityParams param_name)
        {
            return Connector.getParam<T>(class_code, sec_code, param_name);
        }
        #endregion
        #region Управление подписками
        /// <summary>
        /// Установить подписку на обновление стакана котировок (L2)
        /// </summary>
        public bool SubscribeL2Quotes(string class_code, string sec_code)
        {
            // Subscription calls pass straight through and return the connector's result; this
            // class keeps no record of which subscriptions it made.
            return Connector.SubscribeL2Quotes(class_code, sec_code);
        }
        /// <summary>
        /// Удалить подписку на обновление стакана котировок (L2)
        /// </summary>
        public bool UnSubscribeL2Quotes(string class_code, string sec_code)
        {
            return Connector.UnSubscribeL2Quotes(class_code, sec_code);
        }
        /// <summary>
        /// Проверить подписку на обновление стакана котировок (L2)
        /// </summary>
        public bool IsSubscribedL2Quotes(string class_code, string sec_code)
        {
            return Connector.IsSubscribedL2Quotes(class_code, sec_code);
        }
        /// <summary>
        /// Установить подписку на обновление цены
        /// </summary>
        public bool SubscribeOnPrice(string class_code, string sec_code)
        {
            return Connector.SubscribeOnPrice(class_code, sec_code);
        }
        /// <summary>
        /// Удалить подписку на обновление цены
        /// </summary>
        public bool UnSubscribeOnPrice(string class_code, string sec_code)
        {
            return Connector.UnSubscribeOnPrice(class_code, sec_code);
        }
        /// <summary>
        /// Проверить подписку на обновление цены
        /// </summary>
        public bool IsSubscribedOnPrice(string class_code, string sec_code)
        {
            return Connector.IsSubscribedOnPrice(class_code, sec_code);
        }
        #endregion
    }
}
