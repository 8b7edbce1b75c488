namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Сделка (строка таблицы trades, колбэк OnTrade).
    /// </summary>
    public class Trade
    {
        /// <summary>
        /// Номер сделки в торговой системе
        /// </summary>
        public long trade_num { get; set; }
        /// <summary>
        /// Номер заявки в торговой системе
        /// </summary>
        public long order_num { get; set; }
        /// <summary>
        /// Идентификатор транзакции
        /// </summary>
        public long trans_id { get; set; }
        /// <summary>
        /// Набор битовых флагов: 0x4 - продажа
        /// </summary>
        public int flags { get; set; }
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
        /// Количество бумаг в последней сделке в лотах
        /// </summary>
        public long qty { get; set; }
        /// <summary>
        /// Объем в денежных средствах
        /// </summary>
        public decimal value { get; set; }
        /// <summary>
        /// Дата и время
        /// </summary>
        public QuikDateTime datetime { get; set; }
        /// <summary>
        /// Клиринговая комиссия
        /// </summary>
        public decimal clearing_comission { get; set; }
        /// <summary>
        /// Комиссия Фондовой биржи
        /// </summary>
        public decimal exchange_comission { get; set; }
        /// <summary>
        /// Комиссия Технического центра
        /// </summary>
        public decimal tech_center_comission { get; set; }
        /// <summary>
        /// Комиссия брокера
        /// </summary>
        public decimal broker_comission { get; set; }
    }
}
