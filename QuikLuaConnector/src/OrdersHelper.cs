/*
 * Reads the whole orders table on demand by handing the stored QLuaAPI instance and the table name
 * to TableReader.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица заявок (orders).
    /// </summary>
    internal class OrdersHelper : IOrdersHelper
    {
        private QLuaAPI qLua_api;
        public OrdersHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        public Order[] getOrders()
        {
            return TableReader.ReadAll<Order>(qLua_api, "orders", 1);
        }
    }
}
