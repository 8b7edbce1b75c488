namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Позиция по срочному рынку (getFuturesHolding, таблица futures_client_holding, колбэк OnFuturesClientHolding).
    /// </summary>
    public class FuturesClientHolding
    {
        /// <summary>
        /// Идентификатор фирмы
        /// </summary>
        public string firmid { get; set; }
        /// <summary>
        /// Торговый счет
        /// </summary>
        public string trdaccid { get; set; }
        /// <summary>
        /// Код фьючерсного контракта
        /// </summary>
        public string sec_code { get; set; }
        /// <summary>
        /// Тип лимита
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// Текущие чистые позиции
        /// </summary>
        public decimal totalnet { get; set; }
    }
}
