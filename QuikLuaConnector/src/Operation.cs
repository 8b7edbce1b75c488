namespace QuikLuaConnector
{
    /// <summary>
    /// Направление операции.
    /// </summary>
    public enum Operation
    {
        Buy,
        Sell
    }
}
