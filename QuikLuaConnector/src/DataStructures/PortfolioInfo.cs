namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Портфель клиента (getPortfolioInfo). QUIK передает значения строками; пустая строка дает null.
    /// </summary>
    public class PortfolioInfo
    {
        /// <summary>
        /// Признак использования схемы кредитования («МЛ», «МП», «МОП», «МД» или пусто)
        /// </summary>
        public string is_leverage { get; set; }
        /// <summary>
        /// Входящие активы: оценка собственных средств клиента до начала торгов
        /// </summary>
        public decimal? in_assets { get; set; }
        /// <summary>
        /// Плечо
        /// </summary>
        public decimal? leverage { get; set; }
        /// <summary>
        /// Входящий лимит
        /// </summary>
        public decimal? open_limit { get; set; }
        /// <summary>
        /// Шорты: оценка стоимости коротких позиций
        /// </summary>
        public decimal? val_short { get; set; }
        /// <summary>
        /// Лонги: оценка стоимости длинных позиций
        /// </summary>
        public decimal? val_long { get; set; }
        /// <summary>
        /// Лонги маржинальные
        /// </summary>
        public decimal? val_long_margin { get; set; }
        /// <summary>
        /// Лонги обеспечения
        /// </summary>
        public decimal? val_long_asset { get; set; }
        /// <summary>
        /// Текущие активы: оценка собственных средств клиента по текущим позициям и ценам
        /// </summary>
        public decimal? assets { get; set; }
        /// <summary>
        /// Текущее плечо
        /// </summary>
        public decimal? cur_leverage { get; set; }
        /// <summary>
        /// Уровень маржи, в процентах
        /// </summary>
        public decimal? margin { get; set; }
        /// <summary>
        /// Текущий лимит
        /// </summary>
        public decimal? lim_all { get; set; }
        /// <summary>
        /// Доступный текущий лимит
        /// </summary>
        public decimal? av_lim_all { get; set; }
        /// <summary>
        /// Заблокировано на покупку
        /// </summary>
        public decimal? locked_buy { get; set; }
        /// <summary>
        /// Заблокировано на покупку маржинальных бумаг
        /// </summary>
        public decimal? locked_buy_margin { get; set; }
        /// <summary>
        /// Заблокировано на покупку бумаг обеспечения
        /// </summary>
        public decimal? locked_buy_asset { get; set; }
        /// <summary>
        /// Заблокировано на продажу
        /// </summary>
        public decimal? locked_sell { get; set; }
        /// <summary>
        /// Заблокировано на покупку немаржинальных бумаг
        /// </summary>
        public decimal? locked_value_coef { get; set; }
        /// <summary>
        /// Входящие средства
        /// </summary>
        public decimal? in_all_assets { get; set; }
        /// <summary>
        /// Текущие средства
        /// </summary>
        public decimal? all_assets { get; set; }
        /// <summary>
        /// Прибыль/убытки
        /// </summary>
        public decimal? profit_loss { get; set; }
        /// <summary>
        /// Процент изменения
        /// </summary>
        public decimal? rate_change { get; set; }
        /// <summary>
        /// Лимит на покупку
        /// </summary>
        public decimal? lim_buy { get; set; }
        /// <summary>
        /// Лимит на продажу
        /// </summary>
        public decimal? lim_sell { get; set; }
        /// <summary>
        /// Лимит на покупку немаржинальных бумаг
        /// </summary>
        public decimal? lim_non_margin { get; set; }
        /// <summary>
        /// Лимит на покупку бумаг обеспечения
        /// </summary>
        public decimal? lim_buy_asset { get; set; }
        /// <summary>
        /// Шорты (нетто)
        /// </summary>
        public decimal? val_short_net { get; set; }
        /// <summary>
        /// Сумма денежных остатков
        /// </summary>
        public decimal? total_money_bal { get; set; }
        /// <summary>
        /// Суммарно заблокировано
        /// </summary>
        public decimal? total_locked_money { get; set; }
        /// <summary>
        /// Сумма дисконтов
        /// </summary>
        public decimal? haircuts { get; set; }
        /// <summary>
        /// Текущие активы без учета дисконтов
        /// </summary>
        public decimal? assets_without_hc { get; set; }
        /// <summary>
        /// Статус счета: отношение суммы дисконтов к текущим активам
        /// </summary>
        public decimal? status_coef { get; set; }
        /// <summary>
        /// Вариационная маржа
        /// </summary>
        public decimal? varmargin { get; set; }
        /// <summary>
        /// Гарантийное обеспечение под открытые позиции
        /// </summary>
        public decimal? go_for_positions { get; set; }
        /// <summary>
        /// Гарантийное обеспечение под заявки
        /// </summary>
        public decimal? go_for_orders { get; set; }
        /// <summary>
        /// Отношение активов к гарантийному обеспечению
        /// </summary>
        public decimal? rate_futures { get; set; }
        /// <summary>
        /// Признак клиента с повышенным уровнем риска («1» или «0»)
        /// </summary>
        public string is_qual_client { get; set; }
        /// <summary>
        /// Признак счета срочного рынка («1» или «0»)
        /// </summary>
        public string is_futures { get; set; }
        /// <summary>
        /// Параметры расчетов: «валюта-код расчетов»
        /// </summary>
        public string curr_TAG { get; set; }
    }
}
