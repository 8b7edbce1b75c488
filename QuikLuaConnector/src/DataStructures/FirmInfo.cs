namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Фирма (таблица firms).
    /// </summary>
    public class FirmInfo
    {
        /// <summary>
        /// Идентификатор фирмы
        /// </summary>
        public string firmid { get; set; }
    }
}
