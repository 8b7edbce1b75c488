namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Стакан котировок (getQuoteLevel2, колбэк OnQuote).
    /// </summary>
    public class QuoteLevel2
    {
        /// <summary>
        /// Количество котировок покупки
        /// </summary>
        public decimal bid_count { get; set; }
        /// <summary>
        /// Количество котировок продажи
        /// </summary>
        public decimal offer_count { get; set; }
        /// <summary>
        /// Котировки спроса (покупки), от худшей к лучшей
        /// </summary>
        public QuoteEntry[] bid { get; set; }
        /// <summary>
        /// Котировки предложений (продажи), от лучшей к худшей
        /// </summary>
        public QuoteEntry[] offer { get; set; }
        /// <summary>
        /// Код класса (ставит GetQuoteLevel2)
        /// </summary>
        public string ClassCode { get; set; }
        /// <summary>
        /// Код бумаги (ставит GetQuoteLevel2)
        /// </summary>
        public string SecCode { get; set; }
    }
}
