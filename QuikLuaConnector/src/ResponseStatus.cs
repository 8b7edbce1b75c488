namespace QuikLuaConnector
{
    /// <summary>
    /// Результат выполнения команды скриптом.
    /// </summary>
    public enum ResponseStatus
    {
        Success,
        Error
    }
}
