/*
 * Reads every row of the QUIK trades table as Trade objects through TableReader.ReadAll, at
 * priority 1 like the stop-order reader.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица сделок (trades).
    /// </summary>
    internal class TradesHelper : ITradesHelper
    {
        private QLuaAPI qLua_api;
        public TradesHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        public Trade[] getTrades()
        {
            return TableReader.ReadAll<Trade>(qLua_api, "trades", 1);
        }
    }
}
