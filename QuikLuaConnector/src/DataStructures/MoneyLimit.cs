namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Денежный лимит (getMoneyEx, таблица money_limits, колбэк OnMoneyLimit).
    /// </summary>
    public class MoneyLimit
    {
        /// <summary>
        /// Код валюты
        /// </summary>
        public string currcode { get; set; }
        /// <summary>
        /// Тег расчетов
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// Идентификатор фирмы
        /// </summary>
        public string firmid { get; set; }
        /// <summary>
        /// Код клиента
        /// </summary>
        public string client_code { get; set; }
        /// <summary>
        /// Текущий остаток по деньгам
        /// </summary>
        public decimal currentbal { get; set; }
        /// <summary>
        /// Вид лимита
        /// </summary>
        public int limit_kind { get; set; }
        /// <summary>
        /// Средневзвешенная цена приобретения позиции
        /// </summary>
        public decimal wa_position_price { get; set; }
    }
}
