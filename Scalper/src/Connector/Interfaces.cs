/*
 * Read-only data contracts that the connector hands to modules. They cover instruments, positions,
 * orders, stop orders, trades, transaction replies, the order book, prices, limits, accounts,
 * candles and indicator values. Prices and money are decimal, and QUIK numbers such as order,
 * trade and transaction ids are long. Quantities are int, except order book quantity and candle
 * volume, which are decimal.
 */
using System;
using System.Collections.Generic;

namespace Scalper.Connector
{
    /// <summary>
    /// Инструмент (таблица инструментов QUIK)
    /// </summary>
    public interface ISecurityInfo
    {
        string ClassCode { get; }
        string SecCode { get; }
        string Name { get; }
        string ShortName { get; }
        int Scale { get; }
        decimal StepPrice { get; }
        decimal LotSize { get; }
        /// <summary>
        /// FaceValue matters when PriceUnit is 1: a price of 98.5 then means 98.5% of FaceValue,
        /// for example 985 for a face value of 1000.
        /// </summary>
        decimal FaceValue { get; }
        /// <summary>
        /// 1 - цена в процентах от номинала
        /// </summary>
        int PriceUnit { get; }
    }

    /// <summary>
    /// Позиция по инструменту (в лотах)
    /// </summary>
    public interface IPositionInfo
    {
        string Account { get; }
        string ClientCode { get; }
        string FirmId { get; }
        string SecCode { get; }
        /// <summary>
        /// In lots: with LotSize 10, a holding of 30 units shows as 3.
        /// </summary>
        int Quantity { get; }
        long LastTradeNum { get; }
    }

    public interface IOrder
    {
        long OrderNum { get; }
        /// <summary>
        /// TransID is the same kind of id as ITransactionReply.TransID and ITrade.TransID.
        /// </summary>
        long TransID { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        Operation Operation { get; }
        decimal Price { get; }
        int Quantity { get; }
        int Balance { get; }
        OrderState State { get; }
    }

    public interface IStopOrder
    {
        long OrderNum { get; }
        /// <summary>
        /// Spelled TransId here but TransID on IOrder, ITrade and ITransactionReply; implementers
        /// must keep each spelling.
        /// </summary>
        long TransId { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        StopOrderType StopOrderType { get; }
        Operation Operation { get; }
        /// <summary>
        /// Цена лимитной заявки, выставляемой по стоп-цене
        /// </summary>
        decimal Price { get; }
        decimal StopPrice { get; }
        decimal TakePrice { get; }
        int Quantity { get; }
        int Balance { get; }
        /// <summary>
        /// Номер заявки, выставленной при исполнении стоп-заявки
        /// </summary>
        long LinkedOrder { get; }
        OrderState State { get; }
    }

    public interface ITrade
    {
        long TradeNum { get; }
        long OrderNum { get; }
        long TransID { get; }
        decimal Price { get; }
        Operation Operation { get; }
        int Quantity { get; }
        DateTime DateTime { get; }
        decimal Value { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        /// <summary>
        /// Four separate commission parts; none of them is a total.
        /// </summary>
        decimal ClearingCommission { get; }
        decimal ExchangeCommission { get; }
        decimal TechCenterCommission { get; }
        decimal BrokerCommission { get; }
        string FirmId { get; }
    }

    /// <summary>
    /// Транзакция и ответ на неё. До ответа QUIK Status равен Pending
    /// </summary>
    public interface ITransactionReply
    {
        long TransID { get; }
        string Action { get; }
        TransactionStatus Status { get; }
        string ResultMsg { get; }
        /// <summary>
        /// OrderNum, Operation and Quantity are nullable, so callers must check for a value before
        /// use.
        /// </summary>
        long? OrderNum { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        Operation? Operation { get; }
        int? Quantity { get; }
        /// <summary>
        /// Owner and Tag correspond to the owner and Tag parameters of the SendOrder and KillOrder
        /// overloads in IConnectorAdapter.
        /// </summary>
        TransOwner Owner { get; }
        object Tag { get; }
    }

    /// <summary>
    /// Строка стакана
    /// </summary>
    public interface IQuoteL2Item
    {
        decimal Price { get; }
        decimal Quantity { get; }
    }

    /// <summary>
    /// Стакан котировок (L2)
    /// </summary>
    public interface IQuoteL2
    {
        string ClassCode { get; }
        string SecCode { get; }
        /// <summary>
        /// Bid and Offer are separate arrays of price and quantity rows for the two sides of the
        /// book.
        /// </summary>
        IQuoteL2Item[] Bid { get; }
        IQuoteL2Item[] Offer { get; }
    }

    /// <summary>
    /// Последняя цена по подписке на цену
    /// </summary>
    public interface ILastPriceInfo
    {
        string ClassCode { get; }
        string SecCode { get; }
        decimal Price { get; }
    }

    public interface IPriceInfo
    {
        string ClassCode { get; }
        string SecCode { get; }
        decimal Last { get; }
        decimal Bid { get; }
        decimal Offer { get; }
    }

    public interface IMoneyLimit
    {
        string FirmId { get; }
        string ClientCode { get; }
        string Tag { get; }
        string CurrCode { get; }
        int LimitKind { get; }
        decimal CurrentBal { get; }
        /// <summary>
        /// Spelled WAPositionPrice here and AwgPositionPrice in IDepoLimit; implementers keep each
        /// name as it stands.
        /// </summary>
        decimal WAPositionPrice { get; }
    }

    public interface IDepoLimit
    {
        string FirmId { get; }
        string ClientCode { get; }
        string TrdAccId { get; }
        string SecCode { get; }
        int LimitKind { get; }
        decimal CurrentBal { get; }
        decimal AwgPositionPrice { get; }
    }

    public interface IFuturesClientHolding
    {
        string FirmId { get; }
        string TrdAccId { get; }
        string SecCode { get; }
        decimal TotalNet { get; }
    }

    public interface IFuturesLimit
    {
        string FirmId { get; }
        string TrdAccId { get; }
        int LimitType { get; }
        string CurrCode { get; }
        decimal CbpLimit { get; }
    }

    public interface IPortfolioInfoEx
    {
        string FirmId { get; }
        string ClientCode { get; }
        int LimitKind { get; }
    }

    public interface ITradeAccountInfo
    {
        string TrdAccId { get; }
        string FirmId { get; }
        /// <summary>
        /// ClassCodes is a List&lt;string&gt;, not an array like the other collections in these
        /// contracts.
        /// </summary>
        List<string> ClassCodes { get; }
    }

    public interface IMaxBuySell
    {
        int Quantity { get; }
        decimal Commission { get; }
    }

    public interface ICandleInfo
    {
        DateTime DateTime { get; }
        decimal Open { get; }
        decimal High { get; }
        decimal Low { get; }
        decimal Close { get; }
        decimal Volume { get; }
    }

    public interface ICurveValue
    {
        decimal Value { get; }
        /// <summary>
        /// DoesExist tells whether Value holds a point of the line for that candle.
        /// </summary>
        bool DoesExist { get; }
    }

    /// <summary>
    /// Значения линий индикатора на одну свечу
    /// </summary>
    public interface IIndicatorValueEx
    {
        DateTime DateTime { get; }
        ICurveValue[] Values { get; }
        /// <summary>
        /// The indexer and Length give direct decimal access alongside the Values array.
        /// </summary>
        decimal this[int index] { get; }
        int Length { get; }
    }
}
