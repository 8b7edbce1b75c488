namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Стоп-заявка (строка таблицы stop_orders, колбэк OnStopOrder).
    /// </summary>
    public class StopOrder
    {
        /// <summary>
        /// Регистрационный номер стоп-заявки на сервере QUIK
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
        /// Вид стоп-заявки
        /// </summary>
        public int stop_order_type { get; set; }
        /// <summary>
        /// Направление предельного изменения стоп-цены: 4 - меньше или равно, 5 - больше или равно
        /// </summary>
        public int condition { get; set; }
        /// <summary>
        /// Стоп-цена
        /// </summary>
        public decimal condition_price { get; set; }
        /// <summary>
        /// Стоп-лимит цена (для заявок типа тэйк-профит и стоп-лимит)
        /// </summary>
        public decimal condition_price2 { get; set; }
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
        /// Исполненное количество
        /// </summary>
        public long filled_qty { get; set; }
        /// <summary>
        /// Номер заявки в торговой системе, зарегистрированной по наступлению условия стоп-цены
        /// </summary>
        public long linkedorder { get; set; }
        /// <summary>
        /// Номер связанной заявки (для стоп-заявки со связанной заявкой)
        /// </summary>
        public long co_order_num { get; set; }
        /// <summary>
        /// Цена связанной заявки
        /// </summary>
        public decimal co_order_price { get; set; }
        /// <summary>
        /// Величина отступа
        /// </summary>
        public decimal offset { get; set; }
        /// <summary>
        /// Единицы измерения отступа: 0 - цена, 1 - проценты
        /// </summary>
        public int offset_unit { get; set; }
        /// <summary>
        /// Величина защитного спреда
        /// </summary>
        public decimal spread { get; set; }
        /// <summary>
        /// Единицы измерения защитного спреда: 0 - цена, 1 - проценты
        /// </summary>
        public int spread_unit { get; set; }
        /// <summary>
        /// Набор битовых флагов стоп-заявки
        /// </summary>
        public int stopflags { get; set; }
        /// <summary>
        /// Дата и время
        /// </summary>
        public QuikDateTime datetime { get; set; }
    }
}
