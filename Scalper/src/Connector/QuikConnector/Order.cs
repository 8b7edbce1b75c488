/*
 * Converts one raw QUIK order-table row into an immutable IOrder. Identifiers and price are copied
 * directly, and direction and state are decoded from the row's flags bitmask through QuikFlags.
 */
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Заявка (таблица заявок QUIK)
    /// </summary>
    public class Order : IOrder
    {
        public long OrderNum { get; }
        public long TransID { get; }
        public string Account { get; }
        public string ClientCode { get; }
        public string ClassCode { get; }
        public string SecCode { get; }
        public Operation Operation { get; }
        public decimal Price { get; }
        public int Quantity { get; }
        public int Balance { get; }
        public OrderState State { get; }

        public Order(Q.Order o)
        {
            OrderNum = o.order_num;
            TransID = o.trans_id;
            Account = o.account;
            ClientCode = o.client_code;
            ClassCode = o.class_code;
            SecCode = o.sec_code;
            // Operation and State both come from the same flags value. Bit 0x4 gives Sell and bit
            // 0x1 gives Active, so flags 5 decodes to an active sell order, and flags 0 to a
            // completed buy order.
            Operation = QuikFlags.ToOperation(o.flags);
            Price = o.price;
            // qty and balance are narrowed to int by explicit casts.
            Quantity = (int)o.qty;
            Balance = (int)o.balance;
            State = QuikFlags.ToState(o.flags);
        }
    }
}
