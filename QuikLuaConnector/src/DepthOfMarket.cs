/*
 * Gives access to the QUIK order book (level 2 quotes) by sending Lua snippets or
 * Subscribe/UnSubscribe commands through the shared QLuaAPI instance. Reads and subscription
 * checks go through RunScript. Subscription changes go through ProcessCommand with an OnQuote
 * request. A null reply or a missing result key becomes null or false for the caller.
 */
using QuikLuaConnector.DataStructures;
using System.Collections.Generic;
using System.Text;

namespace QuikLuaConnector
{
    internal class DepthOfMarket : IDepthOfMarket
    {
        private QLuaAPI qLua_api;
        public DepthOfMarket(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Escapes backslash and double quote with a backslash, and each control character below
        /// space as a three-digit decimal escape (tab, code 9, becomes \009), so the value stays
        /// inside a double-quoted Lua literal. Null is returned unchanged and then interpolates as
        /// an empty Lua string.
        /// </summary>
        private static string EscapeLua(string value)
        {
            if (value == null) return value;
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '"') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append('\\').Append(((int)c).ToString("000"));
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public QuoteLevel2 GetQuoteLevel2(string class_code, string sec_code)
        {
            // Uses a 1000 ms timeout and priority 0, the lowest priority in RunScript's scale.
            var q = qLua_api.RunScript<QuoteLevel2>($"return getQuoteLevel2(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\")", 1000, 0);
            if (q != null)
            {
                // The class and security codes on the result are set from the arguments after
                // deserialization, so they always match the request.
                q.ClassCode = class_code;
                q.SecCode = sec_code;
            }
            return q;
        }

        /// <summary>
        /// Подписаться на изменения стакана котировок
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool Subscribe(string class_code, string sec_code)
        {
            // The func entry names the OnQuote callback that the subscription targets. UnSubscribe
            // builds the same dictionary and differs only in the command name.
            var commandData = new Dictionary<string, string>() { { "func", "OnQuote" }, { "class_code", class_code }, { "sec_code", sec_code } };
            // The object initializer sets Priority to 1 after the constructor has received 4.
            var req = new RequestMessage("Subscribe", commandData, 3000, 4) { Priority = 1 };
            var res = qLua_api.ProcessCommand(req);
            // No reply counts as failure, the same as a non-success status.
            if (res == null) return false;
            return res.Status == ResponseStatus.Success;
        }
        /// <summary>
        /// Отписаться от изменений стакана котировок
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool UnSubscribe(string class_code, string sec_code)
        {
            var commandData = new Dictionary<string, string>() { { "func", "OnQuote" }, { "class_code", class_code }, { "sec_code", sec_code } };
            var req = new RequestMessage("UnSubscribe", commandData, 3000, 4) { Priority = 1 };
            var res = qLua_api.ProcessCommand(req);
            if (res == null) return false;
            return res.Status == ResponseStatus.Success;
        }
        /// <summary>
        /// Отписаться ото всех подписок на уровне QUOTER_CONTROLLER
        /// </summary>
        /// <param name="on_server">Отписаться ото всех подписок на уровне сервера</param>
        /// <returns></returns>
        public bool UnSubscribeAll(bool on_server)
        {
            // The flag is written as a Lua true/false literal. The result is wrapped in a table
            // under the key res so it deserializes into a string-to-bool dictionary.
            var lua_code = $"local tbl = {{ res=UnSubscribeAllOnQuote({(on_server ? "true" : "false")}) }} return tbl";
            var res = qLua_api.RunScript<Dictionary<string, bool>>(lua_code, 3000, 4);
            // Any null reply or missing key is reported as false.
            return (res != null && res.ContainsKey("res") && res["res"]);
        }

        /// <summary>
        /// Проверка подписки на изменения котировок на уровне QUOTER_CONTROLLER
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool IsSubscribed(string class_code, string sec_code)
        {
            var is_subscribed = false;
            // Checks the connector-level OnQuote subscription, unlike IsServerSubscribed, which
            // asks whether the server provides order book data.
            var lua_code = $"local tbl = {{ is_subscribed=IsSubscribedOnQuote(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\") }} return tbl";
            var res = qLua_api.RunScript<Dictionary<string, bool>>(lua_code, 3000, 4);
            if (res != null && res.ContainsKey("is_subscribed"))
            {
                is_subscribed = res["is_subscribed"];
            }
            return is_subscribed;
        }
        /// <summary>
        /// Проверка подписки на изменения котировок на уровне сервера (наличие данных (стакана))
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool IsServerSubscribed(string class_code, string sec_code)
        {
            var is_subscribed = false;
            // Uses a different Lua function from IsSubscribed but reads the result through the
            // same is_subscribed key.
            var lua_code = $"local tbl = {{ is_subscribed=IsSubscribed_Level_II_Quotes(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\") }} return tbl";
            var res = qLua_api.RunScript<Dictionary<string, bool>>(lua_code, 3000, 4);
            if (res != null && res.ContainsKey("is_subscribed"))
            {
                is_subscribed = res["is_subscribed"];
            }
            return is_subscribed;
        }
    }
}
