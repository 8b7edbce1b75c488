/*
 * Tracks each transaction as a Chain object, from the request through the reply, the resulting
 * order or stop order and its trades, and answers whether such chains are still open. Connector
 * callbacks route each event to the matching chains by transaction ID, order number or stop-order
 * number, and create a chain when none matches, replaying history already known to the data
 * helper. All state is the Transactions list: OnStart rebuilds it from active orders, OnStop
 * clears it, and OnTimer drops chains one minute after they complete. Derived classes query it
 * through HaveActiveChain and the Find methods and react to completion by overriding
 * OnChainComplete.
 */
using Scalper.Connector;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scalper.Modules
{
    /// <summary>
    /// Abstract base: subclasses create chains through AddChain and inspect them through the
    /// protected lookups.
    /// </summary>
    public abstract class TransactionChains : IChainsSupport
    {
        public TransactionChains(ISettings Settings, IModuleDataHelper Data)
        {
            this.Settings = Settings;
            this.Data = Data;
            this.IsTestingMode = false;
        }

        private Connector.ISettings Settings { get; }
        private IModuleDataHelper Data { get; }

        /// <summary>
        /// Set to false in the constructor and has no setter; when true, every handler returns at
        /// once and the queries answer from the data helper's live orders instead of from chains.
        /// </summary>
        private bool IsTestingMode
        {
            get;
        }

        /// <summary>
        /// Holds both open chains and completed ones that OnTimer has not yet dropped, so duplicate
        /// checks and FindChain still see a chain for up to a minute after it completes.
        /// </summary>
        private List<Chain> Transactions = new List<Chain>();

        public void OnStart()
        {
            if (IsTestingMode) return;
            // Starts from an empty list so that chains left from an earlier run are not matched
            // again.
            ClearChains();
            // Stop orders go first so that an order already linked to a rebuilt stop-order chain
            // is routed to it by OrderNum in OnOrder instead of opening a separate NewOrder chain.
            foreach (var so in Data.getActiveStopOrders())
                OnStopOrder(so);
            foreach (var o in Data.getActiveOrders())
                OnOrder(o);
        }

        public void OnStop()
        {
            if (IsTestingMode) return;
            ClearChains();
        }

        public void OnTransReply(Connector.ITransactionReply trans_info)
        {
            // A zero TransID cannot be matched to a chain, so the reply is dropped before any
            // lookup.
            if (0 == trans_info.TransID)
                return;

            if (IsTestingMode) return;
            // Only replies for the configured security, class and account open a new chain; the
            // client code must also match unless the exchange is FORTS.
            if (trans_info.SecCode == Settings.SecCode && trans_info.ClassCode == Settings.ClassCode && trans_info.Account == Settings.Account
                && (Settings.Exchange == ExchangeType.FORTS || Settings.ClientCode == trans_info.ClientCode))
            {
                // A chain is not opened twice: an existing chain with the same TransID, or for a
                // NEW_ORDER or NEW_STOP_ORDER reply one whose order or stop-order number equals
                // the reply's OrderNum, blocks creation.
                if (!Transactions.Any(t =>
                    t.TransID == trans_info.TransID ||
                    ((trans_info.Action == "NEW_ORDER" && t.ChainType == ChainType.NewOrder && t.OrderNum == trans_info.OrderNum) ||
                     (trans_info.Action == "NEW_STOP_ORDER" && t.ChainType == ChainType.NewStopOrder && t.StopOrderNum == trans_info.OrderNum))))
                {
                    // Action strings outside these four open no chain, and AddChain can still
                    // refuse, for example a kill reply with TransID 0.
                    switch (trans_info.Action)
                    {
                        case "NEW_STOP_ORDER":
                            AddChain(ChainType.NewStopOrder, trans_info.TransID);
                            break;
                        case "NEW_ORDER":
                            AddChain(ChainType.NewOrder, trans_info.TransID);
                            break;
                        case "KILL_ORDER":
                            AddChain(ChainType.KillOrder, trans_info.TransID);
                            break;
                        case "KILL_STOP_ORDER":
                            AddChain(ChainType.KillStopOrder, trans_info.TransID);
                            break;
                    }
                }
            }
            // Delivery runs even for replies outside the configured filter, so chains that already
            // exist still receive them. For example, a NEW_ORDER reply with TransID 57 that just
            // opened a chain reaches it here by TransID, since AddChain gave that chain only the
            // TransID.
            foreach (var t in Transactions.Where(t => !t.IsComplete && (t.TransID == trans_info.TransID || ((trans_info.Action == "NEW_ORDER" && t.ChainType == ChainType.NewOrder && t.OrderNum == trans_info.OrderNum)
                        || (trans_info.Action == "NEW_STOP_ORDER" && t.ChainType == ChainType.NewStopOrder && t.StopOrderNum == trans_info.OrderNum)))).ToArray())
                t.OnTransReply(trans_info);
        }

        /// <summary>
        /// Routes an order update to its chains, or, when none matches, builds one from the data
        /// helper's stored transaction, stop order and trades.
        /// </summary>
        public void OnOrder(Connector.IOrder order)
        {
            if (IsTestingMode) return;
            // Open NewOrder or NewStopOrder chains match by order number; any chain, complete or
            // not, matches by a shared non-zero TransID.
            var chains = Transactions.Where(ch => (!ch.IsComplete && ((ch.ChainType == ChainType.NewOrder || ch.ChainType == ChainType.NewStopOrder) && ch.OrderNum == order.OrderNum))
                            || (ch.TransID != 0 && order.TransID != 0 && ch.TransID == order.TransID)).ToArray();
            if (chains.Length == 0)
            {
                // An order produced by a stop order is recognised through the stop order whose
                // LinkedOrder equals this order number; SingleOrDefault expects at most one such
                // stop order and throws if there are more.
                var order_stop_order = Data.getStopOrders().SingleOrDefault(o => o.LinkedOrder == order.OrderNum);
                if (null != order_stop_order)
                {
                    // The new chain gets both numbers so later order, stop-order and trade events
                    // match it.
                    var id = AddChain(ChainType.NewStopOrder, order.TransID, order.OrderNum, order_stop_order.OrderNum, order.Quantity);
                    if (0 != id)
                    {
                        var chain = Transactions.SingleOrDefault(t => t.ChainID == id);
                        chain.OnTransReply(Data.getTransaction(order.TransID));
                        chain.OnStopOrder(order_stop_order);
                        chain.OnOrder(order);
                        // Trades already recorded for the order are replayed after the order
                        // itself, so the new chain receives the known history in lifecycle order.
                        foreach (var trade in Data.getTrades().Where(t => t.OrderNum == order.OrderNum).ToArray())
                            chain.OnTrade(trade);
                    }
                }
                else
                {
                    // A plain order becomes a NewOrder chain; a zero id means AddChain refused,
                    // and nothing is replayed.
                    var id = AddChain(ChainType.NewOrder, order.TransID, order.OrderNum, 0, order.Quantity);
                    if (0 != id)
                    {
                        var chain = Transactions.SingleOrDefault(t => t.ChainID == id);
                        chain.OnTransReply(Data.getTransaction(order.TransID));
                        chain.OnOrder(order);
                        foreach (var trade in Data.getTrades().Where(t => t.OrderNum == order.OrderNum).ToArray())
                            chain.OnTrade(trade);
                    }
                }
            }
            else
                foreach (var ch in chains)
                    ch.OnOrder(order);
        }

        /// <summary>
        /// Routes a stop-order update to open NewStopOrder chains or creates one when none matches.
        /// </summary>
        public void OnStopOrder(Connector.IStopOrder stop_order)
        {
            if (IsTestingMode) return;
            // Matching uses StopOrderNum, or TransId when both sides are non-zero, and ignores
            // completed chains.
            var chains = Transactions.Where(ch => !ch.IsComplete && ch.ChainType == ChainType.NewStopOrder
                        && (ch.StopOrderNum == stop_order.OrderNum || (ch.TransID != 0 && stop_order.TransId != 0 && ch.TransID == stop_order.TransId))).ToArray();
            if (chains.Length == 0)
            {
                // The stop order's LinkedOrder becomes the chain's OrderNum, which is zero until
                // the stop order has produced an order.
                var id = AddChain(ChainType.NewStopOrder, stop_order.TransId, stop_order.LinkedOrder, stop_order.OrderNum, stop_order.Quantity);
                if (0 != id)
                {
                    var chain = Transactions.SingleOrDefault(t => t.ChainID == id);
                    chain.OnTransReply(Data.getTransaction(stop_order.TransId));
                    chain.OnStopOrder(stop_order);
                    // Once the stop order has fired, its resulting order and that order's trades
                    // are replayed into the new chain.
                    if (stop_order.LinkedOrder != 0)
                    {
                        var O = Data.getOrders().SingleOrDefault(o => o.OrderNum == stop_order.LinkedOrder);
                        if (null != O)
                        {
                            chain.OnOrder(O);
                            foreach (var trade in Data.getTrades().Where(t => t.OrderNum == O.OrderNum).ToArray())
                                chain.OnTrade(trade);
                        }
                    }
                }
            }
            else
                foreach (var ch in chains)
                    ch.OnStopOrder(stop_order);
        }

        public void OnTrade(Connector.ITrade trade)
        {
            if (IsTestingMode) return;
            // Unlike OnOrder and OnStopOrder, a trade that matches no chain opens nothing.
            foreach (var ch in Transactions.Where(ch => (!ch.IsComplete && ((ch.ChainType == ChainType.NewOrder || ch.ChainType == ChainType.NewStopOrder) && ch.OrderNum == trade.OrderNum))
                            || (ch.TransID != 0 && ch.TransID == trade.TransID)).ToArray())
                ch.OnTrade(trade);
        }

        public void OnTimer()
        {
            if (IsTestingMode) return;
            // A copy is enumerated because chain processing can change the list, for example
            // through AddChain from a ChainComplete handler.
            foreach (var t in Transactions.ToArray())
                if (!t.IsComplete)
                    t.OnTimer();
            // A chain that completed at time T is removed on the first tick after T plus 60
            // seconds, so the purge delay depends on the timer interval.
            foreach (var t in Transactions.Where(t => t.IsComplete && t.CompleteTime.AddMinutes(1.0) < DateTime.Now).ToArray())
                RemoveChain(t.ChainID);
        }

        /// <summary>
        /// Subscribed to every chain by AddChain; does nothing here, so derived classes override it
        /// to react when a chain finishes.
        /// </summary>
        protected virtual void OnChainComplete(object sender, ChainCompleteEventArgs e) { }

        /// <summary>
        /// Outside testing mode, true when any open chain has the given type.
        /// </summary>
        public bool HaveActiveChain(ChainType ChainType)
        {
            if (IsTestingMode)
            {
                if (ChainType == ChainType.NewOrder)
                    return false || Data.getActiveOrders().Length > 0;
                else
                    if (ChainType == ChainType.NewStopOrder)
                    return false || Data.getActiveStopOrders().Length > 0 || Data.getActiveOrders().Any(o => Data.getTransaction(o.TransID)?.Action == "NEW_STOP_ORDER");
                else
                    return false;
            }
            else
                return Transactions.Any(c => !c.IsComplete && c.ChainType == ChainType);
        }

        /// <summary>
        /// Order types compare OrderNum and stop-order types compare StopOrderNum; any other type
        /// gives false.
        /// </summary>
        public bool HaveActiveChain(ChainType ChainType, long OrderNum)
        {
            if (IsTestingMode)
            {
                switch (ChainType)
                {
                    case ChainType.NewOrder:
                        return Data.getActiveOrders().Any(a => a.OrderNum == OrderNum);
                    case ChainType.NewStopOrder:
                        var O = Data.getStopOrders().SingleOrDefault(o => o.OrderNum == OrderNum);
                        if (null != O)
                        {
                            if (O.State == OrderState.Active)
                                return true;
                            else
                                if (O.State == OrderState.Canceled)
                                return false;
                            else
                                if (O.State == OrderState.Completed)
                                return Data.getActiveOrders().Any(a => a.OrderNum == O.LinkedOrder);
                        }
                        return false;
                }
                return false;
            }
            else
                if (ChainType == ChainType.KillOrder || ChainType == ChainType.NewOrder)
                return Transactions.Any(c => !c.IsComplete && c.ChainType == ChainType && c.OrderNum == OrderNum);
            else
                    if (ChainType == ChainType.KillStopOrder || ChainType == ChainType.NewStopOrder)
                return Transactions.Any(c => !c.IsComplete && c.ChainType == ChainType && c.StopOrderNum == OrderNum);
            return false;
        }

        /// <summary>
        /// Outside testing mode only NewOrder and NewStopOrder chains can match, compared by their
        /// Operation.
        /// </summary>
        public bool HaveActiveChain(ChainType ChainType, Operation Operation)
        {
            if (IsTestingMode)
            {
                if (ChainType == ChainType.NewOrder)
                    return Data.getActiveOrders().Any(o => o.Operation == Operation);
                else
                    if (ChainType == ChainType.NewStopOrder)
                    return false || Data.getActiveStopOrders().Where(o => o.Operation == Operation).ToArray().Length > 0
                        || (0 != Data.getActiveOrders().Where(o => o.Operation == Operation).ToArray().Length && Data.getActiveOrders().Where(o => o.Operation == Operation).Any(o => Data.getTransaction(o.TransID)?.Action == "NEW_STOP_ORDER"));
                else
                    return false;
            }
            else
                return Transactions.Any(c => !c.IsComplete && (ChainType == ChainType.NewOrder || ChainType == ChainType.NewStopOrder)
                    && c.ChainType == ChainType && c.Operation == Operation);
        }

        /// <summary>
        /// Outside testing mode the owner comes from the chain's TransInfo; an open chain with no
        /// TransInfo never matches.
        /// </summary>
        public bool HaveActiveChain(ChainType ChainType, TransOwner Owner)
        {
            if (IsTestingMode)
            {
                if (ChainType == ChainType.NewOrder)
                    return Data.getActiveOrders().Any(o => { var t = Data.getTransaction(o.TransID); if (null == t) return false; else return t.Owner == Owner; });
                else
                    if (ChainType == ChainType.NewStopOrder)
                    return false || Data.getActiveStopOrders().Where(o => { var t = Data.getTransaction(o.TransId); if (null == t) return false; else return t.Owner == Owner; }).ToArray().Length > 0
                        || Data.getActiveOrders().Select(o => Data.getTransaction(o.TransID)).Any(t => null != t && t.Action == "NEW_STOP_ORDER" && t.Owner == Owner);
                else
                    return false;
            }
            else
                return Transactions.Any(c => { if (!c.IsComplete && c.ChainType == ChainType) { var t = c.TransInfo; if (null == t) return false; else return t.Owner == Owner; } return false; });
        }

        /// <summary>
        /// True when an open chain meets one of these cases: a NewOrder chain without its reply; a
        /// NewOrder or NewStopOrder chain whose order is complete; a NewStopOrder chain whose stop
        /// order completed more than 10 seconds ago; or a NewOrder chain tagged "Is_Close" created
        /// less than 10 seconds ago. For example, a stop-order chain whose stop order completed 12
        /// seconds ago gives true, and at 5 seconds it gives false unless another case applies.
        /// </summary>
        public bool WillSoonPositionChanged()
        {
            if (IsTestingMode)
                return false;
            else
                return Transactions.Any(t => !t.IsComplete && (!((t.ChainType != ChainType.NewOrder || t.ReplyIsReceived) && (t.ChainType != ChainType.NewOrder && t.ChainType != ChainType.NewStopOrder || !t.OrderIsComplete) &&
                        (t.ChainType != ChainType.NewStopOrder || !t.StopOrderIsComplete || !(t.StopOrderCompleteTime.AddSeconds(10.0) < DateTime.Now))) ||
                        (t.ChainType == ChainType.NewOrder && ((t?.TransInfo?.Tag is System.String) && ((System.String)t?.TransInfo?.Tag == "Is_Close")) && t.CreatedTime.AddSeconds(10.0) > DateTime.Now)));
        }

        public bool HaveActivatedStopOrders()
        {
            if (IsTestingMode)
            {
                var orders = Data.getActiveOrders();
                if (orders.Length == 0)
                    return false;
                return orders.Any(o => Data.getTransaction(o.TransID)?.Action == "NEW_STOP_ORDER");
            }
            // Counts stop-order chains whose stop order has completed while the chain itself is
            // still open.
            return Transactions.Any(t => !t.IsComplete && t.ChainType == ChainType.NewStopOrder && t.StopOrderIsComplete);
        }

        /// <summary>
        /// Returns the first open chain with this TransID, or null.
        /// </summary>
        protected Chain FindActiveChain(long TransID)
        {
            if (IsTestingMode) return null;
            return Transactions.FirstOrDefault(c => !c.IsComplete && c.TransID == TransID);
        }

        protected Chain FindActiveChain(ChainType ChainType, long OrderNum)
        {
            if (IsTestingMode) return null;
            if (ChainType == ChainType.KillOrder || ChainType == ChainType.NewOrder)
                return Transactions.FirstOrDefault(c => !c.IsComplete && c.ChainType == ChainType && c.OrderNum == OrderNum);
            else
                if (ChainType == ChainType.KillStopOrder || ChainType == ChainType.NewStopOrder)
                return Transactions.FirstOrDefault(c => !c.IsComplete && c.ChainType == ChainType && c.StopOrderNum == OrderNum);
            return null;
        }

        /// <summary>
        /// Unlike FindActiveChain, also finds completed chains that OnTimer has not yet removed.
        /// </summary>
        protected Chain FindChain(long TransID)
        {
            if (IsTestingMode) return null;
            return Transactions.FirstOrDefault(c => c.TransID == TransID);
        }

        protected Chain FindChain(ChainType ChainType, long OrderNum)
        {
            if (IsTestingMode) return null;
            if (ChainType == ChainType.KillOrder || ChainType == ChainType.NewOrder)
                return Transactions.FirstOrDefault(c => c.ChainType == ChainType && c.OrderNum == OrderNum);
            else
                if (ChainType == ChainType.KillStopOrder || ChainType == ChainType.NewStopOrder)
                return Transactions.FirstOrDefault(c => c.ChainType == ChainType && c.StopOrderNum == OrderNum);
            return null;
        }

        /// <summary>
        /// Looks up by ChainID whether or not the chain is complete, and does not check testing
        /// mode.
        /// </summary>
        protected Chain GetChain(long id)
        {
            return Transactions.SingleOrDefault(t => t.ChainID == id);
        }

        /// <summary>
        /// Returns the new chain's ChainID, or 0 when no chain is added; callers treat 0 as a
        /// refusal.
        /// </summary>
        protected long AddChain(ChainType ChainType, long Trans_id, long OrderNum = 0L, long StopOrderNum = 0, int Quantity = 0, Operation? Operation = null)
        {
            if (IsTestingMode) return 0;
            // A non-zero TransID may belong to only one chain in the list, completed ones
            // included.
            if (Trans_id != 0 && Transactions.Any(t => t.TransID == Trans_id)) return 0;
            // Kill chains can be matched only through their TransID, so a zero TransID is refused.
            if (ChainType == ChainType.KillOrder || ChainType == ChainType.KillStopOrder)
            {
                if (Trans_id == 0)
                    return 0;
            }
            else if (ChainType == ChainType.NewOrder)
            {
                // NewOrder chains are unique per non-zero OrderNum; AddChain(NewOrder, 0, 9001)
                // returns 0 if a NewOrder chain with OrderNum 9001 is still in the list.
                if (OrderNum != 0 && Transactions.Any(t => t.ChainType == ChainType.NewOrder && t.OrderNum == OrderNum)) return 0;
            }
            else if (ChainType == ChainType.NewStopOrder)
            {
                if (StopOrderNum != 0 && Transactions.Any(t => t.ChainType == ChainType.NewStopOrder && t.StopOrderNum == StopOrderNum)) return 0;
            }
            var chain = new Chain(ChainType, Trans_id, OrderNum, StopOrderNum, Quantity, Operation);
            // Subscribing here pairs with the unsubscribe in RemoveChain, so each chain listed is
            // wired to OnChainComplete exactly once.
            chain.ChainComplete += OnChainComplete;
            Transactions.Add(chain);
            return chain.ChainID;
        }

        /// <summary>
        /// Unsubscribes before removing, so a dropped chain no longer calls OnChainComplete; an
        /// unknown ID does nothing.
        /// </summary>
        private void RemoveChain(long ChainID)
        {
            var chain = Transactions.SingleOrDefault(t => t.ChainID == ChainID);
            if (null != chain)
            {
                chain.ChainComplete -= OnChainComplete;
                Transactions.Remove(chain);
            }
        }

        /// <summary>
        /// Removes through a copy because RemoveChain changes the list being enumerated.
        /// </summary>
        private void ClearChains()
        {
            foreach (var t in Transactions.ToArray())
                RemoveChain(t.ChainID);
        }
    }
}
