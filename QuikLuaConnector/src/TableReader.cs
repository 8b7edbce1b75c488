namespace QuikLuaConnector
{
    internal static class TableReader
    {
        /// <summary>
        /// All rows of a QUIK table, read as QLuaAPI.getDepoLimits reads them: the row indices,
        /// then the rows in batches of 20. Null when a batch fails.
        /// </summary>
        public static T[] ReadAll<T>(QLuaAPI qLua_api, string table_name, float priority) where T : class
        {
            var lua_code = $@"local ti = SearchItems(""{table_name}"", 0, getNumberOf(""{table_name}"")-1, function(t) return true end) return ti";
            var index = qLua_api.RunScript<long[]>(lua_code, 0, priority);
            if (index == null) return new T[0];
            return qLua_api.DownloadTable<T>(table_name, index, 20, priority);
        }
    }
}
