namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Портфель клиента (getPortfolioInfo). Поля таблицы программе не нужны.
    /// </summary>
    public class PortfolioInfo
    {
    }
}
