using System;

namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Дата и время в формате QUIK (таблица datetime).
    /// </summary>
    public class QuikDateTime
    {
        /// <summary>
        /// Год
        /// </summary>
        public int year { get; set; }
        /// <summary>
        /// Месяц
        /// </summary>
        public int month { get; set; }
        /// <summary>
        /// День
        /// </summary>
        public int day { get; set; }
        /// <summary>
        /// Час
        /// </summary>
        public int hour { get; set; }
        /// <summary>
        /// Минуты
        /// </summary>
        public int min { get; set; }
        /// <summary>
        /// Секунды
        /// </summary>
        public int sec { get; set; }
        /// <summary>
        /// Миллисекунды
        /// </summary>
        public int ms { get; set; }

        /// <summary>
        /// Дата и время; DateTime.MinValue для пустой даты (год 0).
        /// </summary>
        public DateTime ToDateTime()
        {
            if (year < 1 || month < 1 || day < 1) return DateTime.MinValue;
            return new DateTime(year, month, day, hour, min, sec, ms);
        }
    }
}
