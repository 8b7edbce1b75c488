namespace QuikLuaConnector
{
    /// <summary>
    /// Тип иконки сообщения функции message() QUIK.
    /// </summary>
    public enum MessageIcon
    {
        INFORMATION = 1,
        WARNING = 2,
        ERROR = 3
    }
}
