/*
 * Read access and subscriptions that a module uses for terminal data. Most queries come in pairs:
 * one form without codes, and an overload that names the client, account, firm, class or security
 * codes explicitly. Every query here is read-only except the subscription methods at the end.
 */
using System;
using Scalper.Connector;

namespace Scalper.Modules
{
    /// <summary>
    /// Данные инструмента для модулей (см. ModuleDataHelper)
    /// </summary>
    public interface IModuleDataHelper
    {
        /// <summary>
        /// The server time can be read in three ways: as a full date and time, as a time of day, or
        /// through a method call.
        /// </summary>
        DateTime ServerDateTime { get; }
        TimeSpan ServerTime { get; }
        DateTime getServerTime();

        IOrder[] getOrders();
        IOrder[] getOrders(string client_code, string account, string class_code, string sec_code);
        IOrder[] getActiveOrders();
        IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code);
        ITrade[] getTrades();
        ITrade[] getTrades(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getStopOrders();
        IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getActiveStopOrders();
        IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code);

        /// <summary>
        /// Holdings and limits take firm, account and limit-kind codes in the orders shown. Callers
        /// must keep to each signature's own argument order, because that order differs between
        /// these methods.
        /// </summary>
        IFuturesClientHolding getFuturesHolding();
        IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code);
        IDepoLimit getDepo();
        IDepoLimit getDepo(string client_code, string account, string firmid, int limit_kind, string sec_code);
        ITradeAccountInfo getAccountInfo();

        /// <summary>
        /// The chart queries take an indicator identifier and either a bar count or a From–To
        /// range. Alongside the array they give back a text through the out parameter Error.
        /// </summary>
        IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error);
        ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error);
        ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error);

        ISecurityInfo getSecurityInfo();
        ISecurityInfo getSecurityInfo(string class_code, string sec_code);
        IPriceInfo getPrices();
        IPriceInfo getPrices(string class_code, string sec_code);
        IQuoteL2 getQuoteLevel2();
        IQuoteL2 getQuoteLevel2(string class_code, string sec_code);

        IPositionInfo getPosition();
        IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind);

        /// <summary>
        /// A single transaction is looked up by its TransID. The list can be narrowed to the last
        /// given number of seconds or to one instrument.
        /// </summary>
        ITransactionReply getTransaction(long TransID);
        ITransactionReply[] getTransactions();
        ITransactionReply[] getTransactions(int last_seconds);
        ITransactionReply[] getTransactions(string class_code, string sec_code);

        IMoneyLimit[] getMoney(string firm_id);
        IMoneyLimit getMoneyLimit();
        IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind);
        IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode);
        IPortfolioInfoEx getPortfolioInfo(string firm_id, string client_code, int limit_kind);
        /// <summary>
        /// The estimate needs a price and a direction. When is_market is omitted it is false.
        /// </summary>
        IMaxBuySell getMaxBuySell(decimal price, Operation operation, bool is_market = false);

        /// <summary>
        /// The caller picks the type T in which the parameter value comes back.
        /// </summary>
        T getParam<T>(SecurityParams param_name);
        T getParam<T>(string class_code, string sec_code, SecurityParams param_name);

        /// <summary>
        /// Order-book and price subscriptions each come as a trio: subscribe, unsubscribe and a
        /// check. Each call returns a bool.
        /// </summary>
        bool SubscribeL2Quotes(string class_code, string sec_code);
        bool UnSubscribeL2Quotes(string class_code, string sec_code);
        bool IsSubscribedL2Quotes(string class_code, string sec_code);
        bool SubscribeOnPrice(string class_code, string sec_code);
        bool UnSubscribeOnPrice(string class_code, string sec_code);
        bool IsSubscribedOnPrice(string class_code, string sec_code);
    }
}
