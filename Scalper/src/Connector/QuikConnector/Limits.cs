/*
 * Wraps single rows of QUIK limit and holding tables, taken from the QuikLuaConnector data
 * structures, in immutable objects behind the connector's interfaces. Each constructor copies the
 * raw snake_case fields of one row into get-only properties once, so the objects never change
 * after construction and share no state. PortfolioInfoEx differs because it takes its three values
 * directly from the caller instead of from a raw row. TradeAccountInfo is the only type here that
 * transforms data: it splits the pipe-delimited class code string into a list.
 */
using System.Collections.Generic;
using System.Linq;
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Денежный лимит
    /// </summary>
    public class MoneyLimit : IMoneyLimit
    {
        public string FirmId { get; }
        public string ClientCode { get; }
        public string Tag { get; }
        public string CurrCode { get; }
        public int LimitKind { get; }
        public decimal CurrentBal { get; }
        public decimal WAPositionPrice { get; }

        public MoneyLimit(Q.MoneyLimit m)
        {
            FirmId = m.firmid;
            ClientCode = m.client_code;
            Tag = m.tag;
            CurrCode = m.currcode;
            LimitKind = m.limit_kind;
            CurrentBal = m.currentbal;
            // The weighted position price comes from wa_position_price. DepoLimit reads its price
            // from awg_position_price, so the two types expose their prices under different names.
            WAPositionPrice = m.wa_position_price;
        }
    }

    /// <summary>
    /// Лимит по бумагам (депо)
    /// </summary>
    public class DepoLimit : IDepoLimit
    {
        public string FirmId { get; }
        public string ClientCode { get; }
        public string TrdAccId { get; }
        public string SecCode { get; }
        public int LimitKind { get; }
        public decimal CurrentBal { get; }
        public decimal AwgPositionPrice { get; }

        public DepoLimit(Q.DepoLimit d)
        {
            FirmId = d.firmid;
            ClientCode = d.client_code;
            TrdAccId = d.trdaccid;
            SecCode = d.sec_code;
            LimitKind = d.limit_kind;
            CurrentBal = d.currentbal;
            AwgPositionPrice = d.awg_position_price;
        }
    }

    /// <summary>
    /// Позиция по срочному рынку
    /// </summary>
    public class FuturesClientHolding : IFuturesClientHolding
    {
        public string FirmId { get; }
        public string TrdAccId { get; }
        public string SecCode { get; }
        /// <summary>
        /// TotalNet is kept as a decimal exactly as received, unlike the quantities in Order and
        /// StopOrder, which are narrowed to int.
        /// </summary>
        public decimal TotalNet { get; }

        public FuturesClientHolding(Q.FuturesClientHolding h)
        {
            FirmId = h.firmid;
            TrdAccId = h.trdaccid;
            SecCode = h.sec_code;
            TotalNet = h.totalnet;
        }
    }

    /// <summary>
    /// Лимит по срочному рынку
    /// </summary>
    public class FuturesLimit : IFuturesLimit
    {
        public string FirmId { get; }
        public string TrdAccId { get; }
        public int LimitType { get; }
        public string CurrCode { get; }
        public decimal CbpLimit { get; }

        public FuturesLimit(Q.FuturesLimit l)
        {
            FirmId = l.firmid;
            TrdAccId = l.trdaccid;
            LimitType = l.limit_type;
            CurrCode = l.currcode;
            CbpLimit = l.cbplimit;
        }
    }

    /// <summary>
    /// Портфель клиента (getPortfolioInfoEx)
    /// </summary>
    public class PortfolioInfoEx : IPortfolioInfoEx
    {
        public string FirmId { get; }
        public string ClientCode { get; }
        public int LimitKind { get; }

        /// <summary>
        /// The values come from the caller rather than from a QUIK row, so whoever builds it
        /// decides which firm, client code and limit kind it describes.
        /// </summary>
        public PortfolioInfoEx(string FirmId, string ClientCode, int LimitKind)
        {
            this.FirmId = FirmId;
            this.ClientCode = ClientCode;
            this.LimitKind = LimitKind;
        }
    }

    /// <summary>
    /// Торговый счёт
    /// </summary>
    public class TradeAccountInfo : ITradeAccountInfo
    {
        public string TrdAccId { get; }
        public string FirmId { get; }
        /// <summary>
        /// The property is get-only, but the list it returns is mutable, so callers can still add
        /// or remove codes after construction.
        /// </summary>
        public List<string> ClassCodes { get; }

        /// <summary>
        /// class_codes QUIK имеет вид "|SPBFUT|SPBOPT|"
        /// </summary>
        public TradeAccountInfo(Q.TradeAccountInfo a)
        {
            TrdAccId = a.trdaccid;
            FirmId = a.firmid;
            // A null class_codes is treated as empty, which gives an empty list instead of an
            // exception. RemoveEmptyEntries drops the empty pieces around the leading and trailing
            // pipes, so "|SPBFUT|SPBOPT|" gives ["SPBFUT", "SPBOPT"] and "||" gives an empty list.
            ClassCodes = (a.class_codes ?? string.Empty).Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
