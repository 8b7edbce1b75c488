namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Ответ на транзакцию (колбэк OnTransReply).
    /// </summary>
    public class TransReply
    {
        /// <summary>
        /// Пользовательский идентификатор транзакции
        /// </summary>
        public long trans_id { get; set; }
        /// <summary>
        /// Статус транзакции: 3 - выполнена, 2, 4, 5, 6... - ошибки и отказы
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// Сообщение
        /// </summary>
        public string result_msg { get; set; }
        /// <summary>
        /// Номер заявки
        /// </summary>
        public long order_num { get; set; }
        /// <summary>
        /// Торговый счет
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// Код клиента
        /// </summary>
        public string client_code { get; set; }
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
        /// Количество
        /// </summary>
        public long quantity { get; set; }
        /// <summary>
        /// Остаток
        /// </summary>
        public long balance { get; set; }
        /// <summary>
        /// Набор битовых флагов
        /// </summary>
        public int flags { get; set; }
        /// <summary>
        /// Комментарий
        /// </summary>
        public string brokerref { get; set; }
        /// <summary>
        /// Дата и время
        /// </summary>
        public QuikDateTime date_time { get; set; }
    }
}
