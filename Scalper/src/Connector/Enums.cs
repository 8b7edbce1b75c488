namespace Scalper.Connector
{
    /// <summary>
    /// Направление заявки
    /// </summary>
    public enum Operation
    {
        Buy,
        Sell
    }

    /// <summary>
    /// Кто отправил транзакцию
    /// </summary>
    public enum TransOwner
    {
        Unknown,
        Manual,
        StopLoss,
        Strategy,
        Schedule,
        RiskManagement
    }

    /// <summary>
    /// Тип стоп-заявки
    /// </summary>
    public enum StopOrderType
    {
        Unknown,
        StopLimit,
        TakeProfit,
        TakeAndStop,
        LinkedStop
    }

    /// <summary>
    /// Рынок, к которому относится код класса
    /// </summary>
    public enum ExchangeType
    {
        UNKNOWN,
        FORTS,
        MICEX,
        SPBXM,
        CURRENCY
    }

    /// <summary>
    /// Параметры инструмента из таблицы текущих торгов (имена как в QUIK)
    /// </summary>
    public enum SecurityParams
    {
        LAST,
        BID,
        OFFER,
        PRICEMAX,
        PRICEMIN,
        STEPPRICE,
        STATUS,
        TRADINGSTATUS,
        PREVPRICE
    }

    /// <summary>
    /// Режим торговли
    /// </summary>
    public enum TradeMode
    {
        Real
    }

    /// <summary>
    /// Состояние заявки
    /// </summary>
    public enum OrderState
    {
        Active,
        Canceled,
        Completed
    }

    /// <summary>
    /// Результат транзакции: Pending до ответа QUIK, Success при статусе 3, иначе Error
    /// </summary>
    public enum TransactionStatus
    {
        Pending,
        Success,
        Error
    }
}
