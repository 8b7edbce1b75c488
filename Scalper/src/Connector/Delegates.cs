/*
 * Delegate types for the events declared in IConnectorExtend. Each passes the changed object, and
 * the order and stop-order handlers add an is_new flag.
 */
namespace Scalper.Connector
{
    public delegate void Order_Handler(IOrder order, bool is_new);
    public delegate void StopOrder_Handler(IStopOrder order, bool is_new);
    public delegate void Position_Handler(IPositionInfo pos);
    public delegate void Trade_Handler(ITrade trade);
    public delegate void TransReply_Handler(ITransactionReply trans_info);
    public delegate void OnPrice_Handler(ILastPriceInfo price);
    public delegate void Quote_Handler(IQuoteL2 quotes);
    public delegate void CompleteAdding_Handler();
    public delegate void TerminalConnectionState_Handler();
}
