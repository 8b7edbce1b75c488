/*
 * Contract through which modules read QUIK data and send trading transactions. Most queries come
 * as a pair of overloads: one takes an ISecInfo, and the other takes the raw client code, account,
 * class code and security code it stands for. Transaction methods return an int transaction
 * number, where 0 means not sent, as the SendOrder comment states.
 */
using System;
using Scalper.Components.Securities;

namespace Scalper.Connector
{
    /// <summary>
    /// Данные и торговые операции коннектора, которыми пользуются модули
    /// </summary>
    public interface IConnectorAdapter
    {
        /// <summary>
        /// Время сервера
        /// </summary>
        DateTime ServerDateTime { get; }

        /// <summary>
        /// getActiveOrders is the Active-only counterpart, named after OrderState.Active.
        /// OrderState also has Canceled and Completed.
        /// </summary>
        IOrder[] getOrders(ISecInfo sec_info);
        IOrder[] getOrders(string client_code, string account, string class_code, string sec_code);
        IOrder[] getActiveOrders(ISecInfo sec_info);
        IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getStopOrders(ISecInfo sec_info);
        IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getActiveStopOrders(ISecInfo sec_info);
        IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code);
        ITrade[] getTrades(ISecInfo sec_info);
        ITrade[] getTrades(string client_code, string account, string class_code, string sec_code);

        /// <summary>
        /// Finds one transaction by account and TransID; its Status stays Pending until QUIK
        /// answers.
        /// </summary>
        ITransactionReply getTransaction(string account, long TransID);
        ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code);
        /// <summary>
        /// Транзакции по инструменту за последние last_seconds секунд
        /// </summary>
        ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds);

        IPositionInfo getPosition(ISecInfo sec_info);
        /// <summary>
        /// The string overload needs limit_kind explicitly; an ISecInfo supplies it through its
        /// LimitKind property.
        /// </summary>
        IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind);
        IFuturesClientHolding getFuturesHolding(ISecInfo sec_info);
        /// <summary>
        /// Keyed only by firm id, account and security code, with no client or class code, unlike
        /// the position and depo lookups.
        /// </summary>
        IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code);
        /// <summary>
        /// limit_type and currcode select one futures limit; IFuturesLimit exposes the same keys as
        /// LimitType and CurrCode.
        /// </summary>
        IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode);
        IDepoLimit getDepoEx(ISecInfo sec_info);
        /// <summary>
        /// The five keys here match the fields of IDepoLimit: ClientCode, TrdAccId, FirmId,
        /// LimitKind and SecCode.
        /// </summary>
        IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code);
        /// <summary>
        /// Returns every money limit of one firm; getMoneyLimit below narrows this to a single row
        /// by client, tag, currency and limit kind.
        /// </summary>
        IMoneyLimit[] getMoney(string firm_id);
        IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind);
        IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind);
        ITradeAccountInfo getTradeAccount(string account);
        /// <summary>
        /// is_market chooses between a market order and a limit order at price; the result carries
        /// the quantity and commission.
        /// </summary>
        IMaxBuySell CalcBuySell(ISecInfo sec_info, decimal price, Operation operation, bool is_market);

        ISecurityInfo getSecurityInfo(string class_code, string sec_code);
        IPriceInfo getPrices(string class_code, string sec_code);
        IQuoteL2 getQuoteLevel2(string class_code, string sec_code);
        /// <summary>
        /// The caller picks T for the value of the named SecurityParams entry, for example decimal
        /// for LAST or STEPPRICE.
        /// </summary>
        T getParam<T>(string class_code, string sec_code, SecurityParams param_name);

        /// <summary>
        /// Свечи и линии графика с идентификатором IndicatorID
        /// </summary>
        IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error);
        /// <summary>
        /// Count bounds how many candles are requested. Error is an out parameter that carries the
        /// message text.
        /// </summary>
        ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error);
        /// <summary>
        /// Date-range form of the same request for one chart identifier, bounded by From and To
        /// instead of Count.
        /// </summary>
        ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error);

        /// <summary>
        /// Subscribe, UnSubscribe and IsSubscribed each work on one class and security pair and
        /// report the result as a bool.
        /// </summary>
        bool SubscribeL2Quotes(string class_code, string sec_code);
        bool UnSubscribeL2Quotes(string class_code, string sec_code);
        bool IsSubscribedL2Quotes(string class_code, string sec_code);
        /// <summary>
        /// The price subscription shares its ILastPriceInfo type with the OnPrice event of
        /// IConnectorExtend.
        /// </summary>
        bool SubscribeOnPrice(string class_code, string sec_code);
        bool UnSubscribeOnPrice(string class_code, string sec_code);
        bool IsSubscribedOnPrice(string class_code, string sec_code);

        /// <summary>
        /// Лимитная заявка. Возвращает номер транзакции (0 - не отправлена)
        /// </summary>
        int SendOrder(ISecInfo sec_info, Operation operation, decimal price, int quantity);
        /// <summary>
        /// owner, Info and Tag match the Owner and Tag members of ITransactionReply and the
        /// TransOwner enum.
        /// </summary>
        int SendOrder(ISecInfo sec_info, Operation operation, decimal price, int quantity, TransOwner owner, string Info);
        int SendOrder(ISecInfo sec_info, Operation operation, decimal price, int quantity, TransOwner owner, string Info, object Tag);
        /// <summary>
        /// Cancels a limit order by its order_num together with account, class and security code,
        /// and returns an int like SendOrder.
        /// </summary>
        int KillOrder(string account, string class_code, string sec_code, long order_num);
        int KillOrder(string account, string class_code, string sec_code, long order_num, TransOwner owner, string Info, object Tag);
        /// <summary>
        /// Стоп-заявка: price - цена лимитной заявки, stopprice - стоп-цена, takeprice - цена тейк-профита
        /// </summary>
        int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity,
            decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, bool kill_if_linked_order_partly_filled);
        /// <summary>
        /// Same as the previous overload, but with an explicit expiry_date instead of the
        /// expiry_today flag.
        /// </summary>
        int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity,
            decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled);
        /// <summary>
        /// Shortest stop-order form, with no offset, spread or expiry arguments.
        /// </summary>
        int NewStopOrder(ISecInfo sec_info, StopOrderType stop_type, Operation operation, TransOwner owner, string Info,
            decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled);
        /// <summary>
        /// Cancels a stop order by order_num; the longer overload adds owner, Info and Tag as
        /// SendOrder does.
        /// </summary>
        int KillStopOrder(string account, string class_code, string sec_code, long order_num);
        int KillStopOrder(string account, string class_code, string sec_code, long order_num, TransOwner owner, string Info, object Tag);
    }
}
