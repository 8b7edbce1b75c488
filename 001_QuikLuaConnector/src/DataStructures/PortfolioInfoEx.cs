namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Портфель клиента с учетом вида лимита (getPortfolioInfoEx). Поля таблицы программе не нужны.
    /// </summary>
    public class PortfolioInfoEx : PortfolioInfo
    {
    }
}
