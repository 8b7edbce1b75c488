namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Лимит по бумагам (getDepo).
    /// </summary>
    public class DepoLimitSimple
    {
        /// <summary>
        /// Стоимость ценных бумаг, заблокированных на покупку
        /// </summary>
        public decimal depo_limit_locked_buy_value { get; set; }
        /// <summary>
        /// Текущий остаток по бумагам
        /// </summary>
        public decimal depo_current_balance { get; set; }
        /// <summary>
        /// Количество лотов ценных бумаг, заблокированных на покупку
        /// </summary>
        public decimal depo_limit_locked_buy { get; set; }
        /// <summary>
        /// Заблокированное количество лотов ценных бумаг
        /// </summary>
        public decimal depo_limit_locked { get; set; }
        /// <summary>
        /// Доступное количество ценных бумаг
        /// </summary>
        public decimal depo_limit_available { get; set; }
        /// <summary>
        /// Текущий лимит по бумагам
        /// </summary>
        public decimal depo_current_limit { get; set; }
        /// <summary>
        /// Входящий остаток по бумагам
        /// </summary>
        public decimal depo_open_balance { get; set; }
        /// <summary>
        /// Входящий лимит по бумагам
        /// </summary>
        public decimal depo_open_limit { get; set; }
    }
}
