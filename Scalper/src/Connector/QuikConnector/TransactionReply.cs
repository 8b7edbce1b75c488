using System;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Отправленная транзакция и ответ QUIK на неё (OnTransReply). Запись создаётся при отправке со
    /// статусом Pending и дополняется ответом.
    /// </summary>
    public class TransactionReply : ITransactionReply
    {
        public long TransID { get; internal set; }
        public string Action { get; internal set; }
        public TransactionStatus Status { get; internal set; }
        public string ResultMsg { get; internal set; }
        public long? OrderNum { get; internal set; }
        public string Account { get; internal set; }
        public string ClientCode { get; internal set; }
        public string ClassCode { get; internal set; }
        public string SecCode { get; internal set; }
        public Operation? Operation { get; internal set; }
        public int? Quantity { get; internal set; }
        public TransOwner Owner { get; internal set; }
        public string Info { get; internal set; }
        public object Tag { get; internal set; }
        /// <summary>
        /// Время отправки
        /// </summary>
        public DateTime DateTime { get; internal set; }

        /// <summary>
        /// Статус ответа QUIK: 3 - исполнена, 0 и 1 - транзакция ещё в пути, остальные - отказ
        /// </summary>
        internal static TransactionStatus ToStatus(int status)
        {
            if (status == 3) return TransactionStatus.Success;
            if (status == 0 || status == 1) return TransactionStatus.Pending;
            return TransactionStatus.Error;
        }
    }
}
