namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Портфель клиента с учетом вида лимита (getPortfolioInfoEx): поля getPortfolioInfo и свои.
    /// </summary>
    public class PortfolioInfoEx : PortfolioInfo
    {
        /// <summary>
        /// Начальная маржа
        /// </summary>
        public decimal? init_margin { get; set; }
        /// <summary>
        /// Минимальная маржа
        /// </summary>
        public decimal? min_margin { get; set; }
        /// <summary>
        /// Скорректированная маржа
        /// </summary>
        public decimal? corrected_margin { get; set; }
        /// <summary>
        /// Тип клиента
        /// </summary>
        public string client_type { get; set; }
        /// <summary>
        /// Стоимость портфеля
        /// </summary>
        public decimal? portfolio_value { get; set; }
        /// <summary>
        /// Лимит открытых позиций на начало дня
        /// </summary>
        public decimal? start_limit_open_pos { get; set; }
        /// <summary>
        /// Лимит открытых позиций
        /// </summary>
        public decimal? total_limit_open_pos { get; set; }
        /// <summary>
        /// Планируемые чистые позиции
        /// </summary>
        public decimal? limit_open_pos { get; set; }
        /// <summary>
        /// Текущие чистые позиции
        /// </summary>
        public decimal? used_lim_open_pos { get; set; }
        /// <summary>
        /// Накопленная вариационная маржа
        /// </summary>
        public decimal? acc_var_margin { get; set; }
        /// <summary>
        /// Вариационная маржа по итогам промклиринга
        /// </summary>
        public decimal? cl_var_margin { get; set; }
        /// <summary>
        /// Ликвидационная стоимость опционов
        /// </summary>
        public decimal? opt_liquid_cost { get; set; }
        /// <summary>
        /// Сумма активов на срочном рынке
        /// </summary>
        public decimal? fut_asset { get; set; }
        /// <summary>
        /// Полная стоимость портфеля
        /// </summary>
        public decimal? fut_total_asset { get; set; }
        /// <summary>
        /// Текущая задолженность на срочном рынке
        /// </summary>
        public decimal? fut_debt { get; set; }
        /// <summary>
        /// Достаточность средств
        /// </summary>
        public decimal? fut_rate_asset { get; set; }
        /// <summary>
        /// Достаточность средств под открытые позиции
        /// </summary>
        public decimal? fut_rate_asset_open { get; set; }
        /// <summary>
        /// Коэффициент ликвидности по гарантийному обеспечению
        /// </summary>
        public decimal? fut_rate_go { get; set; }
        /// <summary>
        /// Ожидаемый коэффициент ликвидности по гарантийному обеспечению
        /// </summary>
        public decimal? planed_rate_go { get; set; }
        /// <summary>
        /// Cash Leverage
        /// </summary>
        public decimal? cash_leverage { get; set; }
        /// <summary>
        /// Тип позиции на срочном рынке: «0» - нет, «1» - фьючерсы, «2» - опционы, «3» - фьючерсы и опционы
        /// </summary>
        public string fut_position_type { get; set; }
        /// <summary>
        /// Накопленный купонный доход
        /// </summary>
        public decimal? fut_accured_int { get; set; }
    }
}
