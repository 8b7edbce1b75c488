/*
 * Holds the position in one instrument, counted in lots, together with the account, client, class,
 * security, limit kind and firm it belongs to. Every value is passed in by the caller and stored
 * once; nothing is derived here.
 */
namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Позиция по инструменту в лотах
    /// </summary>
    public class PositionInfo : IPositionInfo
    {
        public string Account { get; }
        public string ClientCode { get; }
        public string ClassCode { get; }
        public string SecCode { get; }
        public int LimitKind { get; }
        public string FirmId { get; }
        public int Quantity { get; }
        public long LastTradeNum { get; }

        /// <summary>
        /// The parameter order is not the property order: ClientCode comes before Account, so
        /// positional callers must follow this signature.
        /// </summary>
        public PositionInfo(string ClientCode, string Account, string ClassCode, string SecCode, int LimitKind, string FirmId, int Quantity, long LastTradeNum)
        {
            this.ClientCode = ClientCode;
            this.Account = Account;
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
            this.LimitKind = LimitKind;
            this.FirmId = FirmId;
            this.Quantity = Quantity;
            this.LastTradeNum = LastTradeNum;
        }
    }
}
