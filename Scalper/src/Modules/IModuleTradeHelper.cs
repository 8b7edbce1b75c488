/*
 * Sends, cancels and replaces orders and stop orders for a module. Every sending call takes a
 * TransOwner first, which is the same owner IChainsSupport.HaveActiveChain can filter on. The two
 * closing queries report pending work that may still move the position.
 */
using System;
using Scalper.Connector;

namespace Scalper.Modules
{
    /// <summary>
    /// Торговые операции модулей (см. ModuleTradeHelper и TransactionChains)
    /// </summary>
    public interface IModuleTradeHelper
    {
        /// <summary>
        /// The returned long identifies the request. The overload with Tag also carries an
        /// arbitrary object along with the order.
        /// </summary>
        long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info);
        long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info, Object Tag);
        long KillOrder(TransOwner Owner, long OrderNum, string reason);
        long KillOrder(TransOwner Owner, long OrderNum, string reason, Object Tag);
        /// <summary>
        /// The KillAll methods return nothing, so a caller cannot see from their result how many
        /// orders they touched.
        /// </summary>
        void KillAllOrders(TransOwner Owner, string reason);

        /// <summary>
        /// There are three stop-order forms. The first expires today or not, the second expires on
        /// a given date, and the third is short and has no offset or spread arguments. Each offset
        /// and spread value is paired with a flag that marks it as a percentage.
        /// </summary>
        long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, bool kill_if_linked_order_partly_filled);
        long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled);
        long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled);
        /// <summary>
        /// A replacement names the stop order to replace by ReplaceOrdNum, takes the full new set
        /// of parameters plus a reason, and reports its outcome as a bool rather than a number.
        /// </summary>
        bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled, string Reason);
        bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice, decimal TakePrice, int Quantity, bool Kill_if_linked_order_partly_filled, string Reason);
        long KillStopOrder(TransOwner Owner, long OrderNum, string Reason);
        long KillStopOrder(TransOwner Owner, long OrderNum, string Reason, Object Tag);
        void KillAllStopOrders(TransOwner Owner, string Reason);

        /// <summary>
        /// Есть незавершенные запросы, которые могут изменить позицию
        /// </summary>
        bool WillSoonPositionChanged();
        /// <summary>
        /// Есть сработавшая стоп-заявка, порожденная заявка которой еще не исполнена
        /// </summary>
        bool HaveActivatedStopOrders();
    }
}
