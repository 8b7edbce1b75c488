using Newtonsoft.Json;

namespace QuikLuaConnector
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Сериализует объект в JSON одной строкой.
        /// </summary>
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None);
        }
    }
}
