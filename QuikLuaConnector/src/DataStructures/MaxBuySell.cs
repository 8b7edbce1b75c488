namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Доступное количество лотов на покупку или продажу (CalcBuySell).
    /// </summary>
    public class MaxBuySell
    {
        /// <summary>
        /// Максимально возможное количество бумаги
        /// </summary>
        public long qty { get; set; }
        /// <summary>
        /// Сумма комиссии
        /// </summary>
        public decimal comiss { get; set; }
    }
}
