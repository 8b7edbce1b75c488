namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Лимит по бумагам (getDepoEx, таблица depo_limits, колбэк OnDepoLimit).
    /// </summary>
    public class DepoLimit
    {
        /// <summary>
        /// Код бумаги
        /// </summary>
        public string sec_code { get; set; }
        /// <summary>
        /// Счет депо
        /// </summary>
        public string trdaccid { get; set; }
        /// <summary>
        /// Идентификатор фирмы
        /// </summary>
        public string firmid { get; set; }
        /// <summary>
        /// Код клиента
        /// </summary>
        public string client_code { get; set; }
        /// <summary>
        /// Текущий остаток по бумагам
        /// </summary>
        public decimal currentbal { get; set; }
        /// <summary>
        /// Вид лимита
        /// </summary>
        public int limit_kind { get; set; }
        /// <summary>
        /// Цена приобретения
        /// </summary>
        public decimal awg_position_price { get; set; }
    }
}
