namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Заявка (строка таблицы orders, колбэк OnOrder).
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Номер заявки в торговой системе
        /// </summary>
        public long order_num { get; set; }
        /// <summary>
        /// Набор битовых флагов: 0x1 - активна, 0x2 - снята, 0x4 - продажа
        /// </summary>
        public int flags { get; set; }
        /// <summary>
        /// Идентификатор транзакции
        /// </summary>
        public long trans_id { get; set; }
        /// <summary>
        /// Торговый счет
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// Код клиента
        /// </summary>
        public string client_code { get; set; }
        /// <summary>
        /// Идентификатор фирмы
        /// </summary>
        public string firmid { get; set; }
        /// <summary>
        /// Комментарий
        /// </summary>
        public string brokerref { get; set; }
        /// <summary>
        /// Код класса
        /// </summary>
        public string class_code { get; set; }
        /// <summary>
        /// Код бумаги
        /// </summary>
        public string sec_code { get; set; }
        /// <summary>
        /// Цена
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// Количество в лотах
        /// </summary>
        public long qty { get; set; }
        /// <summary>
        /// Остаток
        /// </summary>
        public long balance { get; set; }
        /// <summary>
        /// Объем в денежных средствах
        /// </summary>
        public decimal value { get; set; }
        /// <summary>
        /// Дата и время
        /// </summary>
        public QuikDateTime datetime { get; set; }
    }
}
