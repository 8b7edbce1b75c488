using Newtonsoft.Json.Linq;
using QuikLuaConnector.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuikLuaConnector
{
    /// <summary>
    /// Wraps QLuaAPI calls for trading parameters and for OnParam and PriceStat subscriptions.
    /// Every string argument that goes into Lua code passes through EscapeLua first.
    /// </summary>
    internal class ParamsHelper : IParamsHelper
    {
        private QLuaAPI qLua_api;
        public ParamsHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Makes a value fit inside a double-quoted Lua literal. Backslash and quote get a leading
        /// backslash, and control characters become a three-digit decimal escape, so a newline is
        /// written \010. The padding matters because Lua reads up to three digits: a newline
        /// followed by "1" would otherwise become \101, a different character. Null is returned as
        /// is.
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

        /// <summary>
        /// Возвращает значения параметров торговой системы Allows you to return current parameter value (last deal price, volume of the last deal, BID, OFFER, etc.)
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <param name="param_name"></param>
        /// <returns></returns>
        public ParamValue getParamEx(string class_code, string sec_code, string param_name)
        {
            return qLua_api.RunScript<ParamValue>($"return getParamEx(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\",\"{EscapeLua(param_name)}\")", 3000, 4);
        }
        /// <summary>
        /// Возвращает значения параметров торговой системы Allows you to return current parameter value (last deal price, volume of the last deal, BID, OFFER, etc.)
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <param name="param_name"></param>
        /// <returns></returns>
        public ParamValue getParamEx(string class_code, string sec_code, ParamName param_name)
        {
            // The enum member's name is sent as the parameter name.
            return getParamEx(class_code, sec_code, param_name.ToString());
        }

        /// <summary>
        /// Возвращает значения нескольких параметров торговой системы.
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <param name="params_list"></param>
        /// <returns></returns>
        public Dictionary<ParamName, ParamValue> getParams(string class_code, string sec_code, ParamName[] params_list)
        {
            // Enum names are C# identifiers, so they are quoted without escaping. The Lua table is
            // keyed by those names, which lets the reply deserialize into ParamName keys. A null
            // params_list throws from Select before anything is sent.
            string lua_script = $"local tbl={{}} local pl={{{string.Join(",", params_list.Select(a => "\"" + a + "\""))}}} for key,p in ipairs(pl) do tbl[p]=getParamEx(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\",p) end return tbl";
            return qLua_api.RunScript<Dictionary<ParamName, ParamValue>>(lua_script, 3000, 4);
        }

        /// <summary>
        /// Subscribe on parameter
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool SubscribeOnParam(string class_code, string sec_code)
        {
            var commandData = new Dictionary<string, string>() { { "func", "OnParam" }, { "class_code", class_code }, { "sec_code", sec_code } };
            // The initializer runs after the constructor, so Priority ends at 1 rather than the 4
            // passed in.
            var req = new RequestMessage("Subscribe", commandData, 3000, 4) { Priority = 1 };
            var res = qLua_api.ProcessCommand(req);
            // No reply and any non-Success status both read as false.
            if (res == null) return false;
            return res.Status == ResponseStatus.Success;
        }
        /// <summary>
        /// UnSubscribe on param
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool UnSubscribeOnParam(string class_code, string sec_code)
        {
            var commandData = new Dictionary<string, string>() { { "func", "OnParam" }, { "class_code", class_code }, { "sec_code", sec_code } };
            var req = new RequestMessage("UnSubscribe", commandData, 3000, 4) { Priority = 1 };
            var res = qLua_api.ProcessCommand(req);
            if (res == null) return false;
            return res.Status == ResponseStatus.Success;
        }

        /// <summary>
        /// Установка параметров, которые будут переданы в колбэк OnParam
        /// </summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        public bool SetCallbackParams(string[] Parameters)
        {
            if (Parameters == null) throw new ArgumentNullException("Parameters");
            // This is the same "Subscribe" command as SubscribeOnParam. It carries "params"
            // instead of instrument codes, and the names go as one JSON string.
            var commandData = new Dictionary<string, string>() { { "func", "OnParam" }, { "params", Parameters.ToJson() } };
            var req = new RequestMessage("Subscribe", commandData, 3000, 4) { Priority = 1 };
            var res = qLua_api.ProcessCommand(req);
            if (res == null) return false;
            return res.Status == ResponseStatus.Success;
        }

        /// <summary>
        /// Subscribe on PriceStat (получение изменения цены инструмента через колбэк OnParam)
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool SubscribeOnPrice(string class_code, string sec_code)
        {
            // RunScript only returns reference types, so the Lua boolean is wrapped in a
            // one-element table and read back as bool[].
            bool[] res = qLua_api.RunScript<bool[]>($"local tbl={{}} table.insert(tbl, SubscribeOnPrice(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\")) return tbl", 3000, 1);
            // Any reply other than exactly one element counts as false.
            if (res == null || res.Length != 1) return false;
            return res[0];
        }
        /// <summary>
        /// UnSubscribe on PriceStat
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool UnSubscribeOnPrice(string class_code, string sec_code)
        {
            // Unlike SubscribeOnPrice, this uses RunScript's defaults of 3000 ms and priority 4.
            bool[] res = qLua_api.RunScript<bool[]>($"local tbl={{}} table.insert(tbl, UnSubscribeOnPrice(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\")) return tbl");
            if (res == null || res.Length != 1) return false;
            return res[0];
        }
        /// <summary>
        /// Проверка подписки на PriceStat (получение изменения цены инструмента через колбэк OnParam)
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public bool IsSubscribedOnPrice(string class_code, string sec_code)
        {
            bool[] res = qLua_api.RunScript<bool[]>($"local tbl={{}} table.insert(tbl, IsSubscribedOnPrice(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\")) return tbl");
            if (res == null || res.Length != 1) return false;
            return res[0];
        }
        /// <summary>
        /// Список инструментов с подпиской на PriceStat
        /// </summary>
        /// <returns></returns>
        public SecurityСodes[] GetSubscriptionsOnPrice()
        {
            SecurityСodes[] res = qLua_api.RunScript<SecurityСodes[]>("return GetSubscriptionsOnPrice()");
            // Callers get an empty array, never null.
            if (res == null) return new SecurityСodes[0];
            return res;
        }
    }
}
