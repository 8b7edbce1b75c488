namespace QuikLuaConnector
{
    /// <summary>
    /// Коды параметров таблицы текущих торгов QUIK (имя элемента передаётся в getParamEx).
    /// </summary>
    public enum ParamName
    {
        /// <summary>Цена последней сделки</summary>
        LAST,
        /// <summary>Лучшая цена спроса</summary>
        BID,
        /// <summary>Лучшая цена предложения</summary>
        OFFER,
        /// <summary>Максимально возможная цена</summary>
        PRICEMAX,
        /// <summary>Минимально возможная цена</summary>
        PRICEMIN,
        /// <summary>Стоимость шага цены</summary>
        STEPPRICE,
        /// <summary>Статус</summary>
        STATUS,
        /// <summary>Состояние сессии</summary>
        TRADINGSTATUS,
        /// <summary>Цена закрытия</summary>
        PREVPRICE,
        /// <summary>Минимальный шаг цены</summary>
        SEC_PRICE_STEP,
        /// <summary>Точность цены</summary>
        SEC_SCALE,
        /// <summary>Размер лота</summary>
        LOTSIZE
    }
}
