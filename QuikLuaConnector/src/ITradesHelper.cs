using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица сделок
    /// </summary>
    public interface ITradesHelper
    {
        /// <summary>
        /// Все сделки; null, если чтение таблицы прервалось
        /// </summary>
        Trade[] getTrades();
    }
}
