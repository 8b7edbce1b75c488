/*
 * Converts one raw QUIK stop-order row into an immutable IStopOrder. Identifiers, price and the
 * linked order number are copied, and direction and state are decoded from flags by QuikFlags as
 * for ordinary orders. The numeric stop_order_type then chooses both the StopOrderType value and
 * which source fields fill StopPrice and TakePrice.
 */
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Стоп-заявка (таблица стоп-заявок QUIK)
    /// </summary>
    public class StopOrder : IStopOrder
    {
        public long OrderNum { get; }
        public long TransId { get; }
        public string Account { get; }
        public string ClientCode { get; }
        public string ClassCode { get; }
        public string SecCode { get; }
        public StopOrderType StopOrderType { get; }
        public Operation Operation { get; }
        public decimal Price { get; }
        /// <summary>
        /// StopPrice and TakePrice stay 0 for any order type that doesn't set them, so 0 means the
        /// price doesn't apply.
        /// </summary>
        public decimal StopPrice { get; }
        public decimal TakePrice { get; }
        public int Quantity { get; }
        public int Balance { get; }
        public long LinkedOrder { get; }
        public OrderState State { get; }

        /// <summary>
        /// stop_order_type QUIK: 1 - стоп-лимит, 3 - со связанной заявкой, 6 - тейк-профит,
        /// 9 - тейк-профит и стоп-лимит (condition_price - тейк-профит, condition_price2 - стоп)
        /// </summary>
        public StopOrder(Q.StopOrder o)
        {
            OrderNum = o.order_num;
            TransId = o.trans_id;
            Account = o.account;
            ClientCode = o.client_code;
            ClassCode = o.class_code;
            SecCode = o.sec_code;
            Operation = QuikFlags.ToOperation(o.flags);
            Price = o.price;
            // qty and balance are narrowed to int by explicit casts, as in Order.
            Quantity = (int)o.qty;
            Balance = (int)o.balance;
            LinkedOrder = o.linkedorder;
            State = QuikFlags.ToState(o.flags);
            switch (o.stop_order_type)
            {
                // A plain stop-limit fills only StopPrice; TakePrice stays 0.
                case 1:
                    StopOrderType = StopOrderType.StopLimit;
                    StopPrice = o.condition_price;
                    break;
                case 3:
                    // For this type the take price is read from co_order_price, not from a
                    // condition price.
                    StopOrderType = StopOrderType.LinkedStop;
                    StopPrice = o.condition_price;
                    TakePrice = o.co_order_price;
                    break;
                case 6:
                    StopOrderType = StopOrderType.TakeProfit;
                    // Here condition_price is the take-profit level, not a stop level. A type 6
                    // row with condition_price 250 gives TakePrice 250 and StopPrice 0.
                    TakePrice = o.condition_price;
                    break;
                case 9:
                    StopOrderType = StopOrderType.TakeAndStop;
                    TakePrice = o.condition_price;
                    StopPrice = o.condition_price2;
                    break;
                // Any other type code leaves both prices at 0, while Operation, State and the
                // other copied fields are still filled in.
                default:
                    StopOrderType = StopOrderType.Unknown;
                    break;
            }
        }
    }
}
