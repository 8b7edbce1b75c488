/*
 * Queries the QUIK terminal by running short Lua snippets through QLuaAPI.RunScript. Each snippet
 * builds a one-key table that comes back as a dictionary. Every call waits up to 3000 ms. All
 * calls use priority 10, except showMessage, which uses 1. A null reply or a missing key becomes
 * null for the string and Version methods, or false for the bool methods. getQuikVersion reuses
 * getInfoParam and ParseVersion, so both version methods give comparable four-part Version values.
 */
using System;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    /// <summary>
    /// Версии скрипта и терминала, состояние подключения терминала и сообщения в терминале.
    /// </summary>
    internal class ServiceFunctions : IServiceFunctions
    {
        private QLuaAPI qLua_api;
        public ServiceFunctions(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Versions are compared with four parts, so "7.27.1" equals "7.27.1.0".
        /// </summary>
        private static Version ParseVersion(string value)
        {
            Version v;
            // Null, blank or malformed text gives null; Trim lets surrounding spaces or line
            // breaks still parse.
            if (value == null || !Version.TryParse(value.Trim(), out v)) return null;
            // Version.TryParse leaves an omitted Build or Revision at -1, and clamping to 0 turns
            // "7.27" into 7.27.0.0.
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        public Version getScriptVersion()
        {
            // SCRIPT_VERSION is the script's global, the same as its assembly version.
            var res = qLua_api.RunScript<Dictionary<string, string>>("local tbl={version=SCRIPT_VERSION} return tbl", 3000, 10);
            if (res == null || !res.ContainsKey("version")) return null;
            return ParseVersion(res["version"]);
        }

        public Version getQuikVersion()
        {
            return ParseVersion(getInfoParam("VERSION"));
        }

        public bool isConnected()
        {
            // isConnected() is compared with 1 inside Lua so the reply decodes straight into a
            // bool.
            var res = qLua_api.RunScript<Dictionary<string, bool>>("local tbl={res=(isConnected()==1)} return tbl", 3000, 10);
            return res != null && res.ContainsKey("res") && res["res"];
        }

        public string getInfoParam(string param_name)
        {
            var res = qLua_api.RunScript<Dictionary<string, string>>($"local tbl={{res=getInfoParam(\"{QLuaAPI.EscapeLua(param_name)}\")}} return tbl", 3000, 10);
            if (res == null || !res.ContainsKey("res")) return null;
            return res["res"];
        }

        public bool showMessage(string message, MessageIcon icon)
        {
            // message() returns nil on failure.
            var res = qLua_api.RunScript<Dictionary<string, bool>>($"local tbl={{res=(message(\"{QLuaAPI.EscapeLua(message)}\",{(int)icon})~=nil)}} return tbl", 3000, 1);
            return res != null && res.ContainsKey("res") && res["res"];
        }
    }
}
