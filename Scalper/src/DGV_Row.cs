/*
 * Holds one row of volumes at a single PRICE: plain, own and total volumes for the sell and buy
 * sides, a stop volume, a row type and a flag. The three combined volumes are not stored but
 * summed from their sell and buy parts on every read, so they always agree with those parts.
 */
namespace Scalper
{
    public class DGV_Row
    {
        public decimal TOTAL_SELL_VOLUME { get; set; }
        public decimal OWN_SELL_VOLUME { get; set; }
        public decimal SELL_VOLUME { get; set; }
        public decimal PRICE { get; set; }
        public decimal BUY_VOLUME { get; set; }
        public decimal OWN_BUY_VOLUME { get; set; }
        public decimal TOTAL_BUY_VOLUME { get; set; }
        public decimal STOP_VOLUME { get; set; }
        /// <summary>
        /// Example: SELL_VOLUME 5 and BUY_VOLUME 3 read as VOLUME 8; setting either part changes
        /// this result without any extra update.
        /// </summary>
        public decimal VOLUME { get { return SELL_VOLUME + BUY_VOLUME; } }
        public decimal OWN_VOLUME { get { return OWN_SELL_VOLUME + OWN_BUY_VOLUME; } }
        public decimal TOTAL_VOLUME { get { return TOTAL_SELL_VOLUME + TOTAL_BUY_VOLUME; } }

        public bool IS_AV_POS_PRICE { get; set; }

        public RowType ROW_TYPE { get; set; }

        /// <summary>
        /// Chains to the full constructor with every number zero, RowType.Unknown and the flag
        /// false, which is the same state Clear leaves behind.
        /// </summary>
        public DGV_Row() : this(0, 0, 0, 0, 0, 0, 0, 0, RowType.Unknown, false) { }
        /// <summary>
        /// The parameter order follows the property order (sell side, PRICE, buy side, stop), so
        /// positional calls must keep that order; IsAvPos is optional and defaults to false.
        /// </summary>
        public DGV_Row(decimal TOTAL_SELL_VOLUME, decimal OWN_SELL_VOLUME, decimal SELL_VOLUME, decimal PRICE, decimal BUY_VOLUME, decimal OWN_BUY_VOLUME, decimal TOTAL_BUY_VOLUME, decimal STOP_VOLUME, RowType ROW_TYPE, bool IsAvPos = false)
        {
            this.TOTAL_SELL_VOLUME = TOTAL_SELL_VOLUME;
            this.OWN_SELL_VOLUME = OWN_SELL_VOLUME;
            this.SELL_VOLUME = SELL_VOLUME;
            this.PRICE = PRICE;
            this.BUY_VOLUME = BUY_VOLUME;
            this.OWN_BUY_VOLUME = OWN_BUY_VOLUME;
            this.TOTAL_BUY_VOLUME = TOTAL_BUY_VOLUME;
            this.STOP_VOLUME = STOP_VOLUME;

            this.ROW_TYPE = ROW_TYPE;
            this.IS_AV_POS_PRICE = IsAvPos;
        }

        /// <summary>
        /// Resets the row in place to the default-constructed state, letting one instance be
        /// reused; the derived volumes read zero afterwards because their parts are zero.
        /// </summary>
        public void Clear()
        {
            TOTAL_SELL_VOLUME = 0;
            OWN_SELL_VOLUME = 0;
            SELL_VOLUME = 0;
            PRICE = 0;
            BUY_VOLUME = 0;
            OWN_BUY_VOLUME = 0;
            TOTAL_BUY_VOLUME = 0;
            STOP_VOLUME = 0;

            ROW_TYPE = RowType.Unknown;
            IS_AV_POS_PRICE = false;
        }
    }
}
