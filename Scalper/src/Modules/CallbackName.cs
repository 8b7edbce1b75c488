namespace Scalper.Modules
{
    /// <summary>
    /// Вид сообщения в очереди ModulesManager
    /// </summary>
    public enum CallbackName
    {
        OnStart,
        OnStop,
        OnTimer,
        OnOrder,
        OnStopOrder,
        OnPositionChanged,
        OnTrade,
        OnPrice,
        OnTransReply,
        /// <summary>
        /// Список инструментов изменен (параметр: ISecInfo[])
        /// </summary>
        User
    }
}
