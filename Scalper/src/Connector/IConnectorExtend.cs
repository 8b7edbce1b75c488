/*
 * Extends IConnectorAdapter with what the program's windows use. That covers the lifecycle through
 * Start and ConnectorState, error and QUIK data events typed by the Delegates file, and listing of
 * accounts, classes and securities. It also covers server-side order book subscriptions, market
 * orders and bulk cancellation of orders and stop orders for one instrument.
 */
using System;
using System.Collections.Generic;
using Scalper.Components.Securities;

namespace Scalper.Connector
{
    /// <summary>
    /// Коннектор программы: состояние, события QUIK и операции окон
    /// </summary>
    public interface IConnectorExtend : IConnectorAdapter
    {
        /// <summary>
        /// The args types live in the global Connector namespace. Inside Scalper.Connector a bare
        /// Connector would resolve to this namespace, hence the global:: prefix.
        /// </summary>
        event EventHandler<global::Connector.ConnectorStateChangedEventArgs> StateChanged;
        event EventHandler<global::Connector.ErrorEventArgs> Error;
        event EventHandler<global::Connector.ExceptionEventArgs> ErrorException;
        /// <summary>
        /// Таблицы загружены после подключения
        /// </summary>
        event CompleteAdding_Handler CompleteAdding;
        /// <summary>
        /// Изменилось подключение терминала к серверу
        /// </summary>
        event TerminalConnectionState_Handler TerminalConnectionStateChanged;
        event Quote_Handler OnQuote;
        event Order_Handler OnOrder;
        event StopOrder_Handler OnStopOrder;
        event Trade_Handler OnTrade;
        event TransReply_Handler OnTransReply;
        event Position_Handler OnPositionChanged;
        event OnPrice_Handler OnPrice;

        global::Connector.ConnectorState ConnectorState { get; }
        bool IsTerminalConnected { get; }
        bool IsCompleteAdding { get; }
        void Start();

        /// <summary>
        /// TradeMode defines only Real, so that is the one value these listing methods can receive.
        /// </summary>
        ITradeAccountInfo[] getTradeAccounts(TradeMode mode);
        string[] getClassesList(TradeMode mode);
        string[] getClassSecurities(TradeMode mode, string class_code);
        IMoneyLimit[] GetMoneyLimits();
        List<ISecurityInfo> GetServerQuoteLevel2Subscriptions();
        bool UnSubscribeAllL2Quotes(bool on_server);
        bool IsServerSubscribedL2Quote(string class_code, string sec_code);

        /// <summary>
        /// Unlike SendOrder there is no price argument, and the instrument is given by raw account,
        /// client, class and security codes.
        /// </summary>
        int SendMarketOrder(string Account, string ClientCode, string ClassCode, string SecCode,
            Operation type, int quantity, TransOwner owner, string Info, object tag);
        /// <summary>
        /// Short form for a configured instrument, with no owner, Info or tag.
        /// </summary>
        int SendMarketOrder(ISecInfo sec_info, Operation type, int quantity);
        void KillAllOrders(ISecInfo sec_info);
        void KillAllStopOrders(ISecInfo sec_info);
        void QuikMessage(string Message);
    }
}
