namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Описание инструмента (getSecurityInfo, таблица securities).
    /// </summary>
    public class SecurityInfo
    {
        /// <summary>
        /// Код инструмента
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// Наименование инструмента
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Короткое наименование
        /// </summary>
        public string short_name { get; set; }
        /// <summary>
        /// Код класса
        /// </summary>
        public string class_code { get; set; }
        /// <summary>
        /// Наименование класса
        /// </summary>
        public string class_name { get; set; }
        /// <summary>
        /// Номинал
        /// </summary>
        public decimal face_value { get; set; }
        /// <summary>
        /// Код валюты номинала
        /// </summary>
        public string face_unit { get; set; }
        /// <summary>
        /// Количество значащих цифр после запятой
        /// </summary>
        public int scale { get; set; }
        /// <summary>
        /// Дата погашения
        /// </summary>
        public long mat_date { get; set; }
        /// <summary>
        /// Размер лота
        /// </summary>
        public int lot_size { get; set; }
        /// <summary>
        /// ISIN
        /// </summary>
        public string isin_code { get; set; }
        /// <summary>
        /// Минимальный шаг цены
        /// </summary>
        public decimal min_price_step { get; set; }
    }
}
