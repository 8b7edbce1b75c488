using System.Collections.Generic;
using System.Linq;

namespace QuikLuaConnector
{
    /// <summary>
    /// Отправка транзакций функцией sendTransaction QUIK.
    /// </summary>
    internal class TransactionHelper : ITransactionHelper
    {
        private QLuaAPI qLua_api;
        public TransactionHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        public string sendTransaction(Dictionary<string, string> transaction)
        {
            // Each field becomes ["NAME"]="value" of one Lua table. Transactions go before the
            // table reads, at a higher priority.
            var fields = string.Join(",", transaction.Select(a => $"[\"{QLuaAPI.EscapeLua(a.Key)}\"]=\"{QLuaAPI.EscapeLua(a.Value)}\""));
            var res = qLua_api.RunScript<Dictionary<string, string>>($"local tbl={{res=sendTransaction({{{fields}}})}} return tbl", 3000, 10);
            if (res == null || !res.ContainsKey("res")) return null;
            return res["res"];
        }
    }
}
