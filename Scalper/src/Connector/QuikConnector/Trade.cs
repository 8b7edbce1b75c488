/*
 * Represents one executed trade from QUIK's trade table as an immutable ITrade. It can be built
 * two ways: the long constructor takes every value explicitly, and the row constructor maps a raw
 * QUIK trade onto it by chaining, so all assignments live in one place. The row path decodes
 * direction from flags and time from the row's datetime through QuikFlags, and narrows qty to int.
 */
using System;
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Сделка (таблица сделок QUIK)
    /// </summary>
    public class Trade : ITrade
    {
        public long TradeNum { get; }
        public long OrderNum { get; }
        public long TransID { get; }
        public decimal Price { get; }
        public Operation Operation { get; }
        public int Quantity { get; }
        public DateTime DateTime { get; }
        public decimal Value { get; }
        public string Account { get; }
        public string ClientCode { get; }
        public string ClassCode { get; }
        public string SecCode { get; }
        public decimal ClearingCommission { get; }
        public decimal ExchangeCommission { get; }
        public decimal TechCenterCommission { get; }
        public decimal BrokerCommission { get; }
        public string FirmId { get; }

        /// <summary>
        /// Each parameter maps onto the property of the same name; nothing is checked or computed
        /// here.
        /// </summary>
        public Trade(long TradeNum, long OrderNum, long TransID, decimal Price, Operation Operation, int Quantity, DateTime DateTime, decimal Value,
            string Account, string ClientCode, string ClassCode, string SecCode,
            decimal ClearingCommission, decimal ExchangeCommission, decimal TechCenterCommission, decimal BrokerCommission, string FirmId)
        {
            this.TradeNum = TradeNum;
            this.OrderNum = OrderNum;
            this.TransID = TransID;
            this.Price = Price;
            this.Operation = Operation;
            this.Quantity = Quantity;
            this.DateTime = DateTime;
            this.Value = Value;
            this.Account = Account;
            this.ClientCode = ClientCode;
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
            this.ClearingCommission = ClearingCommission;
            this.ExchangeCommission = ExchangeCommission;
            this.TechCenterCommission = TechCenterCommission;
            this.BrokerCommission = BrokerCommission;
            this.FirmId = FirmId;
        }

        /// <summary>
        /// A null datetime on the row becomes DateTime.MinValue instead of throwing, so a missing
        /// time shows up as MinValue. The four commissions are read from the row's *_comission
        /// fields in the order clearing, exchange, tech center, broker, matching the parameter
        /// order of the long constructor.
        /// </summary>
        public Trade(Q.Trade t)
            : this(t.trade_num, t.order_num, t.trans_id, t.price, QuikFlags.ToOperation(t.flags), (int)t.qty, QuikFlags.ToDateTime(t.datetime), t.value,
                   t.account, t.client_code, t.class_code, t.sec_code,
                   t.clearing_comission, t.exchange_comission, t.tech_center_comission, t.broker_comission, t.firmid)
        {
        }
    }
}
