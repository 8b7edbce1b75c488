namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Денежный лимит (getMoney). Поля таблицы программе не нужны.
    /// </summary>
    public class MoneyLimitSimple
    {
    }
}
