/*
 * Tracks one trading request (a new order, a new stop order or a kill of either) from the moment
 * it is sent until it is finished, by folding in the events a connector reports for it. Callers
 * pass the transaction reply, order and stop-order updates, and trades to the matching On* method
 * as they arrive, in any order, and call OnTimer periodically to enforce timeouts. Each handler
 * fills in the IDs, quantity and operation that were left as zero or null at construction, using
 * whichever event carries them first. Completion is one-way through the IsComplete setter, which
 * raises ChainComplete. DateTime.MaxValue marks a time that has not happened yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scalper.Connector;
using Scalper.Components;
using Scalper.Components.Log;

namespace Scalper.Modules
{
    public class Chain
    {
        /// <summary>
        /// Raised once per chain. Its arguments copy IsSuccess at that moment, which is why every
        /// failure path clears IsSuccess before setting IsComplete.
        /// </summary>
        public event EventHandler<ChainCompleteEventArgs> ChainComplete;

        private bool _IsComplete;
        public bool IsComplete
        {
            get { return _IsComplete; }
            private set
            {
                // Only the change to true stamps CompleteTime and raises ChainComplete, so a chain
                // notifies its subscribers once.
                var was_complete = _IsComplete;
                _IsComplete = value;
                if (value && !was_complete) // если только что стало истинным
                {
                    CompleteTime = DateTime.Now;
                    if (ChainComplete != null) // если есть подписчики на событие
                    {
                        ChainComplete(this, new ChainCompleteEventArgs(ChainID, IsSuccess));
                    }
                }
            }
        }

        /// <summary>
        /// Starts true and is only ever set to false, by a failed reply status or a timeout in
        /// OnTimer.
        /// </summary>
        public bool IsSuccess { get; private set; }

        public ChainType ChainType { get; private set; }

        /// <summary>
        /// Assigned once from the static counter shared by every chain, so the first chain created
        /// gets 1.
        /// </summary>
        public long ChainID { get; }
        
        /// <summary>
        /// Zero means the number is not known yet; the handlers fill these three fields from later
        /// events.
        /// </summary>
        public long TransID { get; private set; }
        
        public long OrderNum { get; private set; }
        
        public long StopOrderNum { get; private set; }

        public DateTime CreatedTime { get; }
        
        public DateTime ReplyTime { get; private set; }
        /// <summary>
        /// The sentinel set in the constructor stays in place until the first reply is handled.
        /// </summary>
        public bool ReplyIsReceived { get { return ReplyTime != DateTime.MaxValue; } }
        
        public DateTime CompleteTime { get; private set; }

        public DateTime OrderCompleteTime { get; private set; }
        public bool OrderIsComplete { get { return OrderCompleteTime != DateTime.MaxValue; } }
        
        public DateTime StopOrderCompleteTime { get; private set; }
        public bool StopOrderIsComplete { get { return StopOrderCompleteTime != DateTime.MaxValue; } }
        
        public bool OrderReceived { get; private set; }
        
        public bool StopOrderReceived { get; private set; }

        public ITransactionReply TransInfo { get; private set; }
        public IOrder Order { get; private set; }
        public IStopOrder StopOrder { get; private set; }
        /// <summary>
        /// Keyed by TradeNum, so a trade reported twice is stored once and is not counted twice
        /// toward the filled quantity.
        /// </summary>
        private Dictionary<long, ITrade> Trades = new Dictionary<long, ITrade>();

        /// <summary>
        /// Timeouts in seconds. Each one is measured from a different moment: the transaction
        /// timeout from CreatedTime, order receipt from ReplyTime, the linked order from
        /// StopOrderCompleteTime, and trades from OrderCompleteTime.
        /// </summary>
        private const int TransactionTimeOut = 10;
        private const int OrderReceiveTimeOut = 20;
        private const int LinkedOrderReceiveTimeOut = 20;
        private const int TradesReceiveTimeOut = 30;

        public int Quantity { get; private set; }
        
        public Operation? Operation { get; private set; }
        
        /// <summary>
        /// Free slot for the caller; nothing in this class reads it.
        /// </summary>
        public object Tag { get; set; }

        private static long LastID;

        private static long GetID()
        {
            // Pre-increment returns the new value, so IDs start at 1 and never repeat within the
            // process.
            return LastID += 1;
        }

        /// <summary>
        /// Zero numbers, zero quantity or a null operation mean the value is unknown and will be
        /// taken from the first event that carries it.
        /// </summary>
        public Chain(ChainType ChainType, 
                        long TransID, 
                        long OrderNum, 
                        long StopOrderNum, 
                        int Quantity, 
                        Operation? Operation)
        {
            ChainID = GetID();

            // Setting false goes through the setter but raises nothing, since only a change to
            // true does.
            IsComplete = false;
            IsSuccess = true;
            CreatedTime = DateTime.Now;
            ReplyTime = DateTime.MaxValue;
            CompleteTime = DateTime.MaxValue;
            OrderCompleteTime = DateTime.MaxValue;
            StopOrderCompleteTime = DateTime.MaxValue;

            this.ChainType = ChainType;
            this.TransID = TransID;
            this.OrderNum = OrderNum;
            this.StopOrderNum = StopOrderNum;
            this.Quantity = Quantity;
            this.Operation = Operation;

            OrderReceived = false;
            StopOrderReceived = false;

            TransInfo = null;
            Order = null;
            StopOrder = null;

            Tag = null;
        }

        public void OnTransReply(ITransactionReply trans_info)
        {
            // A null reply still counts as a reply, which stops the transaction timeout. Only kill
            // chains finish on it; new-order chains go on waiting for order info.
            if (trans_info == null)
            {
                ReplyTime = DateTime.Now;
                if (ChainType == Modules.ChainType.KillOrder ||
                            ChainType == Modules.ChainType.KillStopOrder)
                {
                    IsComplete = true;
                }
            }
            else
            {
                TransInfo = trans_info;
                if (TransID == 0)
                {
                    TransID = trans_info.TransID;
                }
                // Keeps the first reply time, because the order-receipt timeouts count from it.
                if (!ReplyIsReceived)
                {
                    ReplyTime = DateTime.Now;
                }

                // The action string decides which number field receives the order number, and it
                // overwrites any earlier value. Other actions leave both fields alone.
                if (trans_info.OrderNum.HasValue)
                {
                    switch (trans_info.Action)
                    {
                        case "NEW_STOP_ORDER":
                            StopOrderNum = trans_info.OrderNum.Value;
                            break;
                        case "NEW_ORDER":
                            OrderNum = trans_info.OrderNum.Value;
                            break;
                        case "KILL_ORDER":
                            OrderNum = trans_info.OrderNum.Value;
                            break;
                        case "KILL_STOP_ORDER":
                            StopOrderNum = trans_info.OrderNum.Value;
                            break;
                    }
                }

                if(Quantity == 0 && 
                    trans_info.Quantity.HasValue)
                {
                    Quantity = trans_info.Quantity.Value;
                }
                if(!Operation.HasValue && 
                    trans_info.Operation.HasValue)
                {
                    Operation = trans_info.Operation.Value;
                }

                // A failed status completes the chain with IsSuccess false. For kill requests the
                // block below sets IsComplete again, which raises nothing more.
                if (trans_info.Status != TransactionStatus.Success)
                {
                    IsSuccess = false;
                    IsComplete = true;
                }

                // A kill chain is finished by any non-null reply, and its success depends only on
                // the status checked above.
                if (ChainType == Modules.ChainType.KillOrder ||
                    ChainType == Modules.ChainType.KillStopOrder)
                {
                    IsComplete = true;
                }
            }
        }

        /// <summary>
        /// Records the order, fills unknown fields, and judges completion from the order state.
        /// </summary>
        public void OnOrder(IOrder order)
        {
            Order = order;
            OrderReceived = true;

            if(Quantity == 0)
                Quantity = order.Quantity;

            if (!Operation.HasValue)
                Operation = order.Operation;

            // Only a new-order chain adopts the order's number; kill chains keep the number they
            // were given.
            if(ChainType == Modules.ChainType.NewOrder && OrderNum == 0)
                OrderNum = order.OrderNum;

            if (order.State == Scalper.Connector.OrderState.Canceled)
            {
                // Balance equal to Quantity means nothing was filled, so the chain completes at
                // once without waiting for trades. Example: Quantity 10 and Balance 10 completes
                // here. With Balance 4, six were filled; the trades sum to 6, never 10, so the
                // chain ends through the trades timeout with IsSuccess false.
                if (order.Balance == order.Quantity)
                {
                    IsComplete = true;
                }
                else
                {
                    // A partial cancel or a full fill only stamps the first completion time. The
                    // chain then waits for trades in OnTrade or for the trades timeout in OnTimer.
                    if (!OrderIsComplete)
                        OrderCompleteTime = DateTime.Now;
                }
            }
            else if(order.State == Scalper.Connector.OrderState.Completed)
            {
                if (!OrderIsComplete)
                    OrderCompleteTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Works like OnOrder, except that a stop order cancelled after a partial fill stamps no
        /// time.
        /// </summary>
        public void OnStopOrder(IStopOrder stop_order)
        {
            StopOrder = stop_order;
            StopOrderReceived = true;

            
            if (Quantity == 0)
                Quantity = stop_order.Quantity;
            if (!Operation.HasValue)
                Operation = stop_order.Operation;

            // Only a new-stop-order chain adopts the stop order's number.
            if (ChainType == Modules.ChainType.NewStopOrder && StopOrderNum == 0)
            {
                StopOrderNum = stop_order.OrderNum;
            }
            if (stop_order.State == Scalper.Connector.OrderState.Canceled)
            {
                if(stop_order.Balance == stop_order.Quantity)
                {
                    IsComplete = true; // заявка отменена до попадания в биржевой стакан
                }
            }
            else if(stop_order.State == Scalper.Connector.OrderState.Completed)
            {
                if (!StopOrderIsComplete)
                    StopOrderCompleteTime = DateTime.Now;
                
                // When the stop order has fired, its LinkedOrder, if non-zero, becomes OrderNum
                // unless a number is already known.
                if(OrderNum == 0 && stop_order.LinkedOrder != 0)
                {
                    OrderNum = stop_order.LinkedOrder;
                }
            }
        }

        /// <summary>
        /// Adds the trade and completes the chain once the stored trade quantities add up exactly
        /// to Quantity. Example: Quantity 10 with trades of 3 and 7 completes; the same trade of 3
        /// arriving again is ignored.
        /// </summary>
        public void OnTrade(ITrade trade)
        {
            if (!Operation.HasValue)
                Operation = trade.Operation;

            if (!Trades.ContainsKey(trade.TradeNum))
                    Trades.Add(trade.TradeNum, trade);

            // With Quantity still 0 the fill cannot be judged; the same check is repeated in
            // OnTimer once the quantity is known.
            if (!IsComplete &&
                Quantity != 0 &&
                Trades.Count > 0)
            {
                if (Trades.Values.Sum(t => t.Quantity) == Quantity)
                {
                    IsComplete = true;
                    
                    // Completion times are stamped for the record. OnTimer returns early on a
                    // complete chain, so their timeouts no longer apply.
                    if (ChainType == Modules.ChainType.NewStopOrder && !StopOrderIsComplete)
                        StopOrderCompleteTime = DateTime.Now;
                    if (ChainType == Modules.ChainType.NewOrder ||
                        ChainType == Modules.ChainType.NewStopOrder)
                    {
                        if (!OrderIsComplete)
                            OrderCompleteTime = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Meant to be called periodically. It completes the chain on a full fill and otherwise
        /// checks each timeout in turn. The checks are not exclusive: several may fire in one call,
        /// each logging a warning, though ChainComplete is raised once.
        /// </summary>
        public void OnTimer()
        {
            if (IsComplete)
                return;

            // Covers trades that arrived before the quantity was known. For example, OnTrade ran
            // while Quantity was 0, and OnOrder set Quantity later without checking trades.
            if(ChainType == Modules.ChainType.NewOrder || ChainType == Modules.ChainType.NewStopOrder)
            {
                if (Quantity != 0 && Trades.Count > 0)
                {
                    if (Trades.Values.Sum(t => t.Quantity) == Quantity)
                    {
                        IsComplete = true;
                        return;
                    }
                }
            }

            // No reply of any kind within 10 seconds of creation.
            if (!ReplyIsReceived)
            {
                if (CreatedTime.AddSeconds(TransactionTimeOut) < DateTime.Now)
                {
                    LogHelper.Add(string.Format("Контроль транзакций TID:{0}. Ответ на транзакцию не получен вовремя ({1} сек.)", TransID, TransactionTimeOut), LogIcon.Warning);
                    IsSuccess = false;
                    IsComplete = true;
                }
            }
            
            // A reply came for a new order, but no order update arrived within 20 seconds of it.
            if (ChainType == Modules.ChainType.NewOrder &&
                        !OrderReceived)
            {
                if (ReplyTime != DateTime.MaxValue)
                {
                    if (ReplyTime.AddSeconds(OrderReceiveTimeOut) < DateTime.Now)
                    {
                        LogHelper.Add(string.Format("Контроль транзакций TID:{0}. Информация о заявке не получена вовремя ({1} сек.)", TransID, OrderReceiveTimeOut), LogIcon.Warning);
                        IsSuccess = false;
                        IsComplete = true;
                    }
                }
            }
            
            if(ChainType == Modules.ChainType.NewStopOrder)
            {
                if(!StopOrderReceived)
                {
                    // Measured from the reply, the same way as for plain orders.
                    if (ReplyTime != DateTime.MaxValue)
                    {
                        if (ReplyTime.AddSeconds(OrderReceiveTimeOut) < DateTime.Now)
                        {
                            LogHelper.Add(string.Format("Контроль транзакций TID:{0}. Информация о стоп-заявке не получена вовремя ({1} сек.)", TransID, OrderReceiveTimeOut), LogIcon.Warning);
                            IsSuccess = false;
                            IsComplete = true;
                        }
                    }
                }
                if(!OrderReceived)
                {
                    // The stop order fired, but its linked order has not been seen within 20
                    // seconds of that.
                    if (StopOrderIsComplete)
                    {
                        if(StopOrderCompleteTime.AddSeconds(LinkedOrderReceiveTimeOut) < DateTime.Now)
                        {
                            LogHelper.Add(string.Format("Контроль транзакций TID:{0}. Информация о порожденной заявке №{1} не получена вовремя ({2} сек.)", TransID, OrderNum, OrderReceiveTimeOut), LogIcon.Warning);
                            IsSuccess = false;
                            IsComplete = true;
                        }
                    }
                }
            }
            
            if(ChainType == Modules.ChainType.NewOrder || ChainType == Modules.ChainType.NewStopOrder)
            {
                // The order finished, but the trades did not add up to Quantity within 30 seconds.
                if (OrderIsComplete)
                {
                    if (OrderCompleteTime.AddSeconds(TradesReceiveTimeOut) < DateTime.Now)
                    {
                        LogHelper.Add(string.Format("Контроль транзакций TID:{0}. Информация о сделках не получена вовремя ({1} сек.), заявка №{2}", TransID, TradesReceiveTimeOut, OrderNum), LogIcon.Warning);
                        IsSuccess = false;
                        IsComplete = true;
                    }
                }
            }
        }

        public override string ToString()
        {
            // Compact one-line form for logs. Unknown numbers show as 0 and an unknown operation
            // as NA.
            return string.Format("{0},{1},T:{2},O:{3},SO:{4},OP:{5},IsComplete:{6}", ChainID, ChainType, TransID, OrderNum, StopOrderNum, Operation.HasValue ? Operation.ToString() : "NA", IsComplete);
        }
    }

    /// <summary>
    /// Carries the chain's ID and the success flag as they were when the chain completed.
    /// </summary>
    public class ChainCompleteEventArgs : EventArgs
    {
        public long ChainID { get; }
        public bool IsSuccess { get; }

        public ChainCompleteEventArgs(long ChainID, bool IsSuccess)
        {
            this.ChainID = ChainID;
            this.IsSuccess = IsSuccess;
        }
    }
}
