namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Класс инструментов (getClassInfo, таблица classes).
    /// </summary>
    public class ClassInfo
    {
        /// <summary>
        /// Код фирмы
        /// </summary>
        public string firmid { get; set; }
        /// <summary>
        /// Код класса
        /// </summary>
        public string code { get; set; }
    }
}
