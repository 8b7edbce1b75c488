namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Уровень стакана: цена и количество.
    /// </summary>
    public class QuoteEntry
    {
        /// <summary>
        /// Цена
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// Количество
        /// </summary>
        public decimal quantity { get; set; }
    }
}
