/*
 * Reads the whole QUIK stop_orders table as StopOrder rows through TableReader.ReadAll at priority
 * 1, below the priority 10 that the single-value service queries use.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица стоп-заявок (stop_orders).
    /// </summary>
    internal class StopOrdersHelper : IStopOrdersHelper
    {
        private QLuaAPI qLua_api;
        public StopOrdersHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        public StopOrder[] getStopOrders()
        {
            return TableReader.ReadAll<StopOrder>(qLua_api, "stop_orders", 1);
        }
    }
}
