namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Лимит по срочному рынку (getFuturesLimit, таблица futures_client_limits).
    /// </summary>
    public class FuturesLimit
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
        /// Тип лимита: 0 - денежные средства, 1 - залоговые средства
        /// </summary>
        public int limit_type { get; set; }
        /// <summary>
        /// Валюта, в которой транслируется ограничение
        /// </summary>
        public string currcode { get; set; }
        /// <summary>
        /// Лимит открытых позиций
        /// </summary>
        public decimal cbplimit { get; set; }
    }
}
