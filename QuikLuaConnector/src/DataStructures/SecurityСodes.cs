namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Коды инструмента: класс и бумага.
    /// </summary>
    public class SecurityСodes
    {
        /// <summary>
        /// Код класса
        /// </summary>
        public string class_code { get; set; }
        /// <summary>
        /// Код бумаги
        /// </summary>
        public string sec_code { get; set; }
    }
}
