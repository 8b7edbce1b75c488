/*
 * Runs each chart query as a small Lua snippet through qLua_api.RunScript, with the tag escaped by
 * QLuaAPI.EscapeLua. Counts come back wrapped in a table and fall back to 0. Candles fall back to
 * an empty array, so callers never receive null.
 */
using QuikLuaConnector.DataStructures;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    /// <summary>
    /// Свечи и линии графиков и индикаторов по их идентификатору (tag).
    /// </summary>
    internal class ChartFunctions : IChartFunctions
    {
        private QLuaAPI qLua_api;
        public ChartFunctions(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        public int getNumCandles(string tag)
        {
            // The scalar is wrapped as {res=...} so it deserializes as a dictionary; a nil result
            // leaves the key out of the Lua table, which gives 0.
            var res = qLua_api.RunScript<Dictionary<string, int>>($"local tbl={{res=getNumCandles(\"{QLuaAPI.EscapeLua(tag)}\")}} return tbl", 3000, 2);
            return res != null && res.ContainsKey("res") ? res["res"] : 0;
        }

        public int getLinesCount(string tag)
        {
            var res = qLua_api.RunScript<Dictionary<string, int>>($"local tbl={{res=getLinesCount(\"{QLuaAPI.EscapeLua(tag)}\")}} return tbl", 3000, 2);
            return res != null && res.ContainsKey("res") ? res["res"] : 0;
        }

        public Candle[] getCandlesByIndex(string tag, int line, int first_candle, int count)
        {
            // getCandlesByIndex returns the candles, their number and the legend; only the
            // candles are sent.
            var res = qLua_api.RunScript<Candle[]>($"local t, n, l = getCandlesByIndex(\"{QLuaAPI.EscapeLua(tag)}\",{line},{first_candle},{count}) return t", 3000, 2);
            // A null reply becomes an empty array, so callers can iterate the result without
            // checking it.
            if (res == null) return new Candle[0];
            return res;
        }
    }
}
