namespace Scalper.Modules
{
    /// <summary>
    /// Вид запроса, который отслеживает цепочка
    /// </summary>
    public enum ChainType
    {
        NewOrder,
        NewStopOrder,
        KillOrder,
        KillStopOrder
    }
}
