using System;
using System.Collections.Generic;
using System.Text;
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reads classes and instruments from the terminal. String arguments are escaped before they
    /// are placed in Lua literals.
    /// </summary>
    internal class SecuritiesHelper : ISecuritiesHelper
    {
        private QLuaAPI qLua_api;
        public SecuritiesHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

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
        /// Возвращает строку, содержащую идентификаторы всех классов, переданных в QUIK, через запятую.
        /// Пример: “SPBFUTBR,SPBFUT,SPBOPT,SMAONTBR,”.
        /// </summary>
        /// <returns></returns>
        public string[] getClassesList()
        {
            string[] ret = new string[0];
            // The comma-separated string is stored under the key "list", so the reply is a table
            // that RunScript can deserialize.
            var res = qLua_api.RunScript<Dictionary<string, string>>("local tbl={list=getClassesList()} return tbl", 3000, 4);
            if (res != null && res.ContainsKey("list"))
            {
                // The list ends with a comma, as in "SPBFUT,SPBOPT,". RemoveEmptyEntries drops the
                // trailing empty item, which gives two codes.
                ret = res["list"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return ret;
        }
        /// <summary>
        /// Возвращает информацию о классе инструментов по его коду.
        /// </summary>
        /// <param name="class_code"></param>
        /// <returns></returns>
        public ClassInfo getClassInfo(string class_code)
        {
            return qLua_api.RunScript<ClassInfo>($"return getClassInfo(\"{EscapeLua(class_code)}\")", 3000, 4);
        }
        /// <summary>
        /// Списка объектов ClassInfo - информации о классах инструментов
        /// </summary>
        /// <returns></returns>
        public ClassInfo[] getClasses()
        {
            // Works in two steps: fetch row indices 0..count-1, then download the rows in batches
            // of 20. A timeout of 0 means RunScript's 3000 ms default.
            var lua_code = @"local ti = SearchItems(""classes"", 0, getNumberOf(""classes"")-1, function(t) return true end) return ti";
            var index = qLua_api.RunScript<long[]>(lua_code, 0);
            if (index == null) return new ClassInfo[0];
            // DownloadTable returns null if any batch fails, so this method can return null. A
            // missing index list gives an empty array.
            return qLua_api.DownloadTable<ClassInfo>("classes", index, 20, 4);
        }

        /// <summary>
        /// Возвращает строку, содержащую коды инструментов, входящих в класс, через запятую.
        /// </summary>
        /// <param name="class_code"></param>
        /// <returns></returns>
        public string[] getClassSecurities(string class_code)
        {
            string[] ret = new string[0];
            var res = qLua_api.RunScript<Dictionary<string, string>>("local tbl={list=getClassSecurities(\"" + EscapeLua(class_code) + "\")} return tbl", 3000, 4);
            if (res != null && res.ContainsKey("list"))
            {
                ret = res["list"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return ret;
        }
        /// <summary>
        /// Возвращает описание параметров инструмента по его коду.
        /// </summary>
        /// <param name="class_code"></param>
        /// <param name="sec_code"></param>
        /// <returns></returns>
        public SecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            return qLua_api.RunScript<SecurityInfo>($"return getSecurityInfo(\"{EscapeLua(class_code)}\",\"{EscapeLua(sec_code)}\")", 3000, 4);
        }
        /// <summary>
        /// Список объектов SecurityInfo - описание параметров инструментов.
        /// </summary>
        /// <param name="class_code"></param>
        /// <returns></returns>
        public SecurityInfo[] getSecurities(string class_code)
        {
            // The class filter runs inside the terminal. The code is escaped because it sits
            // inside a Lua string literal.
            var lua_code = $@"local ti = SearchItems(""securities"", 0, getNumberOf(""securities"")-1,function(t) return t.class_code == ""{EscapeLua(class_code)}"" end) return ti";
            var index = qLua_api.RunScript<long[]>(lua_code, 0, 5);
            if (index == null) return new SecurityInfo[0];
            return qLua_api.DownloadTable<SecurityInfo>("securities", index, 20, 5);
        }
    }
}
