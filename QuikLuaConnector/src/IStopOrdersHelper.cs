using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица стоп-заявок
    /// </summary>
    public interface IStopOrdersHelper
    {
        /// <summary>
        /// Все стоп-заявки; null, если чтение таблицы прервалось
        /// </summary>
        StopOrder[] getStopOrders();
    }
}
