namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Свеча графика (getCandlesByIndex).
    /// </summary>
    public class Candle
    {
        /// <summary>
        /// Цена открытия
        /// </summary>
        public decimal open { get; set; }
        /// <summary>
        /// Цена закрытия
        /// </summary>
        public decimal close { get; set; }
        /// <summary>
        /// Максимальная цена сделки
        /// </summary>
        public decimal high { get; set; }
        /// <summary>
        /// Минимальная цена сделки
        /// </summary>
        public decimal low { get; set; }
        /// <summary>
        /// Объем последней сделки
        /// </summary>
        public decimal volume { get; set; }
        /// <summary>
        /// Дата и время
        /// </summary>
        public QuikDateTime datetime { get; set; }
        /// <summary>
        /// Признак расчета индикатора при наличии свечки: 1 - значение рассчитано, 0 - нет
        /// </summary>
        public int doesExist { get; set; }
    }
}
