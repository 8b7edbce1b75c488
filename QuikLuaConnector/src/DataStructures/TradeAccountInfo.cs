namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Торговый счет (таблица trade_accounts).
    /// </summary>
    public class TradeAccountInfo
    {
        /// <summary>
        /// Код торгового счета
        /// </summary>
        public string trdaccid { get; set; }
        /// <summary>
        /// Идентификатор фирмы
        /// </summary>
        public string firmid { get; set; }
        /// <summary>
        /// Список кодов классов, разделенных символом «|», например "|SPBFUT|SPBOPT|"
        /// </summary>
        public string class_codes { get; set; }
    }
}
