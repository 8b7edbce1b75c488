namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Лимит по бумагам (getDepo). Поля таблицы программе не нужны.
    /// </summary>
    public class DepoLimitSimple
    {
    }
}
