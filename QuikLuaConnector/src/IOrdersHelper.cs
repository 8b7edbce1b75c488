using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица заявок
    /// </summary>
    public interface IOrdersHelper
    {
        /// <summary>
        /// Все заявки; null, если чтение таблицы прервалось
        /// </summary>
        Order[] getOrders();
    }
}
