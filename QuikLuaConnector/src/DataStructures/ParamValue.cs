namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Значение параметра таблицы текущих торгов (getParamEx).
    /// </summary>
    public class ParamValue
    {
        /// <summary>
        /// Тип данных параметра: 1 - DOUBLE, 2 - LONG, 3 - CHAR, 4 - перечислимый тип, 5 - время, 6 - дата
        /// </summary>
        public string param_type { get; set; }
        /// <summary>
        /// Значение параметра
        /// </summary>
        public string param_value { get; set; }
        /// <summary>
        /// Строковое значение параметра
        /// </summary>
        public string param_image { get; set; }
        /// <summary>
        /// Результат выполнения операции: 0 - ошибка, 1 - параметр найден
        /// </summary>
        public string result { get; set; }
    }
}
