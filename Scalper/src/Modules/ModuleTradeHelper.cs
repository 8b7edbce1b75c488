/*
 * Sends and cancels orders and stop orders through the connector, and registers each returned
 * transaction id as a chain in the inherited TransactionChains bookkeeping. Those chains let a
 * second cancel of the same order be refused while the first is still pending. Replacing a stop
 * order takes two steps: the old order is cancelled and the new order's parameters are stored in
 * the cancel chain's Tag. When that chain reports success, a handler sends the new stop order.
 * Account, class code and security code always come from the injected settings.
 */
using System;
using System.Linq;
using Scalper.Connector;
using Scalper.Components.Log;
using Scalper.Components.Securities;

namespace Scalper.Modules
{
    /// <summary>
    /// Trade gateway for modules: each public send or kill both calls the connector and records a
    /// chain, so callers can later ask HaveActiveChain or WillSoonPositionChanged-style questions
    /// through the base class.
    /// </summary>
    public class ModuleTradeHelper : TransactionChains, IModuleTradeHelper, IChainsSupport
    {
        private ISettings Settings { get; }
        /// <summary>
        /// Read from ConnectorHelper on every access rather than captured in the constructor, so
        /// whichever connector is current at call time is used.
        /// </summary>
        private IConnectorAdapter Connector => ConnectorHelper.Connector;
        private IModuleDataHelper Data { get; }

        /// <summary>
        /// The same settings and data helper go to the base class, so chain tracking and this class
        /// see one settings object.
        /// </summary>
        public ModuleTradeHelper(ISettings Settings, IModuleDataHelper Data) : base(Settings, Data)
        {
            this.Settings = Settings;
            this.Data = Data;
        }

        #region SendOrder,KillOrder
        /// <summary>
        /// Returns the connector's transaction id; the NewOrder chain records quantity and
        /// operation so pending position changes can be judged from chains before the order appears
        /// in the data helper.
        /// </summary>
        public long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info)
        {
            var t_id = Connector.SendOrder(Settings, type, price, quantity, Owner, Info);
            AddChain(ChainType.NewOrder, t_id, 0, 0, quantity, type);
            return t_id;
        }

        /// <summary>
        /// Same as the overload above, but the Tag is handed to the connector together with the
        /// order.
        /// </summary>
        public long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info, Object Tag)
        {
            var t_id = Connector.SendOrder(Settings, type, price, quantity, Owner, Info, Tag);
            AddChain(ChainType.NewOrder, t_id, 0, 0, quantity, type);
            return t_id;
        }

        public long KillOrder(TransOwner Owner, long OrderNum, string reason)
        {
            return KillOrder(Owner, OrderNum, reason, null);
        }

        /// <summary>
        /// Returns 0 without touching the connector when a KillOrder chain for this order number is
        /// still active, so repeated calls during one pending cancel send a single cancel
        /// transaction.
        /// </summary>
        public long KillOrder(TransOwner Owner, long OrderNum, string reason, Object Tag)
        {
            if (HaveActiveChain(ChainType.KillOrder, OrderNum))
            { return 0; }

            var t_id = Connector.KillOrder(Settings.Account, Settings.ClassCode, Settings.SecCode, OrderNum, Owner, reason, Tag);
            AddChain(ChainType.KillOrder, t_id, OrderNum);
            return t_id;
        }

        /// <summary>
        /// Each active order goes through KillOrder, so orders that already have a pending cancel
        /// are skipped rather than cancelled twice.
        /// </summary>
        public void KillAllOrders(TransOwner Owner, string reason)
        {
            foreach (var o in Data.getActiveOrders())
            {
                KillOrder(Owner, o.OrderNum, reason);
            }
        }
        #endregion

        #region NewStopOrder, ReplaceStopOrder, KillStopOrder
        /// <summary>
        /// Variant with expiry_today instead of an expiry date; the info text passed to the
        /// connector is always empty for stop orders.
        /// </summary>
        public long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, bool kill_if_linked_order_partly_filled)
        {
            var t_id = Connector.NewStopOrder(Settings, StopType, type, Owner, string.Empty, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
            AddChain(ChainType.NewStopOrder, t_id, 0, 0, quantity, type);
            return t_id;
        }

        /// <summary>
        /// Variant with an explicit expiry date; used by the replace handler when full parameters
        /// were stored.
        /// </summary>
        public long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled)
        {
            var t_id = Connector.NewStopOrder(Settings, StopType, type, Owner, string.Empty, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
            AddChain(ChainType.NewStopOrder, t_id, 0, 0, quantity, type);
            return t_id;
        }

        /// <summary>
        /// Short variant without offset, spread or expiry; the connector receives only prices,
        /// quantity and the linked-order flag.
        /// </summary>
        public long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled)
        {
            var t_id = Connector.NewStopOrder(Settings, StopType, type, Owner, string.Empty, price, stopprice, takeprice, quantity, kill_if_linked_order_partly_filled);
            AddChain(ChainType.NewStopOrder, t_id, 0, 0, quantity, type);
            return t_id;
        }

        /// <summary>
        /// Holds the arguments of the short NewStopOrder overload so they can ride in a cancel
        /// chain's Tag until the cancel completes.
        /// </summary>
        private class ReplaceStopOrderParamsShort
        {
            public TransOwner Owner { get; }
            public StopOrderType StopType { get; }
            public Operation Operation { get; }
            public decimal Price { get; }
            public decimal StopPrice { get; }
            public decimal TakePrice { get; }
            public int Quantity { get; }
            public bool Kill_if_linked_order_partly_filled { get; }

            public ReplaceStopOrderParamsShort(TransOwner Owner, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice, decimal TakePrice, int Quantity, bool Kill_if_linked_order_partly_filled)
            {
                this.Owner = Owner;
                this.StopType = StopType;
                this.Operation = Operation;
                this.Price = Price;
                this.StopPrice = StopPrice;
                this.TakePrice = TakePrice;
                this.Quantity = Quantity;
                this.Kill_if_linked_order_partly_filled = Kill_if_linked_order_partly_filled;
            }
        }

        /// <summary>
        /// Adds offset, spread and expiry date, matching the NewStopOrder overload that takes an
        /// expiry date.
        /// </summary>
        private class ReplaceStopOrderParams : ReplaceStopOrderParamsShort
        {
            public decimal Offset { get; }
            public bool OffsetIsPercent { get; }
            public decimal Spread { get; }
            public bool SpreadIsPercent { get; }
            public DateTime ExpiryDate { get; }

            public ReplaceStopOrderParams(TransOwner Owner, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice, decimal TakePrice, int Quantity, decimal Offset, bool OffsetIsPercent, decimal Spread, bool SpreadIsPercent, DateTime ExpiryDate, bool Kill_if_linked_order_partly_filled)
                :base(Owner, StopType, Operation, Price, StopPrice, TakePrice, Quantity, Kill_if_linked_order_partly_filled)
            {
                this.Offset = Offset;
                this.OffsetIsPercent = OffsetIsPercent;
                this.Spread = Spread;
                this.SpreadIsPercent = SpreadIsPercent;
                this.ExpiryDate = ExpiryDate;
            }
        }

        /// <summary>
        /// Returns false when the order is not among the active stop orders or already has a
        /// pending cancel. Otherwise it starts the cancel, and true means only that the new order
        /// is queued to be sent on a successful cancel, not that it was placed.
        /// </summary>
        public bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled, string Reason)
        {
            if (!Data.getActiveStopOrders().Any(o => o.OrderNum == ReplaceOrdNum))
            { return false; }
            if (HaveActiveChain(ChainType.KillStopOrder, ReplaceOrdNum))
            { return false; }

            var kill_t_id = KillStopOrder(Owner, ReplaceOrdNum, Reason);
            // KillStopOrder returns 0 when it refuses; no active chain found for the returned id
            // yields false and nothing is stored.
            var kill_chain = FindActiveChain(kill_t_id);

            if (kill_chain != null)
            {
                // The parameters wait in the chain's Tag; the new order is sent only after the
                // chain completes, so the old and new stop orders never stand at the same time.
                kill_chain.Tag = new ReplaceStopOrderParams(Owner, StopType, Operation, Price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
                kill_chain.ChainComplete += ReplaceStopOrderOnDelete;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same two-step replace as above, storing the short parameter set instead.
        /// </summary>
        public bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice, decimal TakePrice, int Quantity, bool Kill_if_linked_order_partly_filled, string Reason)
        {
            if (!Data.getActiveStopOrders().Any(o => o.OrderNum == ReplaceOrdNum))
            { return false; }
            if (HaveActiveChain(ChainType.KillStopOrder, ReplaceOrdNum))
            { return false; }

            var kill_t_id = KillStopOrder(Owner, ReplaceOrdNum, Reason);
            var kill_chain = FindActiveChain(kill_t_id);

            if (kill_chain != null)
            {
                kill_chain.Tag = new ReplaceStopOrderParamsShort(Owner, StopType, Operation, Price, StopPrice, TakePrice, Quantity, Kill_if_linked_order_partly_filled);
                kill_chain.ChainComplete += ReplaceStopOrderOnDelete;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs when a cancel chain created by ReplaceStopOrder completes.
        /// </summary>
        private void ReplaceStopOrderOnDelete(object sender, ChainCompleteEventArgs e)
        {
            var chain = (Chain)sender;
            // Detached first, so the handler acts at most once for this chain even if it raises
            // its event again.
            chain.ChainComplete -= ReplaceStopOrderOnDelete;

            // On a failed cancel nothing is sent, and the old stop order stays as it was.
            if (e.IsSuccess)
            {
                // ReplaceStopOrderParams derives from ReplaceStopOrderParamsShort, so it is tested
                // first.
                if (chain.Tag is ReplaceStopOrderParams)
                {
                    var p = (ReplaceStopOrderParams)chain.Tag;
                    NewStopOrder(p.Owner, p.StopType, p.Operation, p.Price, p.StopPrice, p.TakePrice, p.Quantity, p.Offset, p.OffsetIsPercent, p.Spread, p.SpreadIsPercent, p.ExpiryDate, p.Kill_if_linked_order_partly_filled);
                }
                else if (chain.Tag is ReplaceStopOrderParamsShort)
                {
                    var p = (ReplaceStopOrderParamsShort)chain.Tag;
                    NewStopOrder(p.Owner, p.StopType, p.Operation, p.Price, p.StopPrice, p.TakePrice, p.Quantity, p.Kill_if_linked_order_partly_filled);
                }
            }
        }

        public long KillStopOrder(TransOwner Owner, long OrderNum, string Reason)
        {
            return KillStopOrder(Owner, OrderNum, Reason, null);
        }

        /// <summary>
        /// Returns 0 and sends nothing if a cancel for this order is already pending, or if the
        /// chain that created the order reports StopOrderIsComplete.
        /// </summary>
        public long KillStopOrder(TransOwner Owner, long OrderNum, string Reason, Object Tag)
        {
            if (HaveActiveChain(ChainType.KillStopOrder, OrderNum))
            { return 0; }
            var new_stop_order_chain = this.FindChain(ChainType.NewStopOrder, OrderNum);
            if (new_stop_order_chain != null && new_stop_order_chain.StopOrderIsComplete)
            { return 0; }

            var t_id = Connector.KillStopOrder(Settings.Account, Settings.ClassCode, Settings.SecCode, OrderNum, Owner, Reason, Tag);
            // Unlike KillOrder, the order number goes in the fourth argument of AddChain here.
            AddChain(ChainType.KillStopOrder, t_id, 0, OrderNum);
            return t_id;
        }

        /// <summary>
        /// Each active stop order is passed to KillStopOrder, so its duplicate and completion
        /// checks apply per order.
        /// </summary>
        public void KillAllStopOrders(TransOwner Owner, string Reason)
        {
            foreach (var o in Data.getActiveStopOrders())
            {
                KillStopOrder(Owner, o.OrderNum, Reason);
            }
        }
        #endregion

        protected override void OnChainComplete(object sender, ChainCompleteEventArgs e)
        {
            base.OnChainComplete(sender, e);
        }

        /// <summary>
        /// Owners without a case fall back to EventType.Connector; Schedule maps to
        /// EventType.Emulator.
        /// </summary>
        private EventType OwnerToEventType( TransOwner Owner )
        {
            var et = EventType.Connector;
            switch (Owner)
            {
                case TransOwner.Strategy: et = EventType.Strategy; break;
                case TransOwner.StopLoss: et = EventType.StopLoss; break;
                case TransOwner.Schedule: et = EventType.Emulator; break;
                case TransOwner.RiskManagement: et = EventType.RiskManagement; break;
            }
            return et;
        }
    }
}
