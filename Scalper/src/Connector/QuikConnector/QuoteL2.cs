/*
 * Builds an immutable order book snapshot from a raw QUIK level-2 quote. Each bid and offer entry
 * becomes a QuoteL2Item holding its price and quantity.
 */
using System.Linq;
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Стакан котировок
    /// </summary>
    public class QuoteL2 : IQuoteL2
    {
        public string ClassCode { get; }
        public string SecCode { get; }
        public IQuoteL2Item[] Bid { get; }
        public IQuoteL2Item[] Offer { get; }

        /// <summary>
        /// Bids are sorted by descending price, so entries at 100, 102 and 101 come out as 102,
        /// 101, 100.
        /// </summary>
        public QuoteL2(string ClassCode, string SecCode, Q.QuoteLevel2 q)
        {
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
            // Лучшая цена первой: так стакан читает MainForm
            Bid = (q.bid ?? new Q.QuoteEntry[0]).OrderByDescending(a => a.price).Select(a => (IQuoteL2Item)new QuoteL2Item(a.price, a.quantity)).ToArray();
            // Offers are not re-sorted and keep the order of q.offer. A null side, bid or offer,
            // becomes an empty array and never null.
            Offer = (q.offer ?? new Q.QuoteEntry[0]).Select(a => (IQuoteL2Item)new QuoteL2Item(a.price, a.quantity)).ToArray();
        }
    }

    public class QuoteL2Item : IQuoteL2Item
    {
        public decimal Price { get; }
        public decimal Quantity { get; }

        public QuoteL2Item(decimal Price, decimal Quantity)
        {
            this.Price = Price;
            this.Quantity = Quantity;
        }
    }
}
