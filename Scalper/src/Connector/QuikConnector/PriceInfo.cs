/*
 * Defines two immutable price snapshots for an instrument identified by class and security code.
 * LastPriceInfo carries a single last price, while PriceInfo carries last, bid and offer together.
 * Both take every value from the caller and compute nothing.
 */
namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Последняя цена из колбэка OnParam (подписка на цену)
    /// </summary>
    public class LastPriceInfo : ILastPriceInfo
    {
        public string ClassCode { get; }
        public string SecCode { get; }
        public decimal Price { get; }

        /// <summary>
        /// Price is stored exactly as given. No rounding to the instrument's Scale and no PriceUnit
        /// conversion happens here.
        /// </summary>
        public LastPriceInfo(string ClassCode, string SecCode, decimal Price)
        {
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
            this.Price = Price;
        }
    }

    /// <summary>
    /// Текущие цены инструмента
    /// </summary>
    public class PriceInfo : IPriceInfo
    {
        public string ClassCode { get; }
        public string SecCode { get; }
        public decimal Last { get; }
        public decimal Bid { get; }
        public decimal Offer { get; }

        public PriceInfo(string ClassCode, string SecCode, decimal Last, decimal Bid, decimal Offer)
        {
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
            this.Last = Last;
            this.Bid = Bid;
            this.Offer = Offer;
        }
    }
}
