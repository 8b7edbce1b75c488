using System.Collections.Generic;

namespace QuikLuaConnector
{
    /// <summary>
    /// Команда lua скрипту: имя, строковые параметры, время ожидания ответа и приоритет.
    /// </summary>
    public class RequestMessage
    {
        /// <param name="cmd">Команда скрипта: RunScript, Subscribe, UnSubscribe</param>
        /// <param name="data">Параметры команды</param>
        /// <param name="timeout">Время ожидания ответа, мс</param>
        /// <param name="priority">Приоритет, где 0 - самый низкий приоритет, 999 - самый высокий</param>
        public RequestMessage(string cmd, Dictionary<string, string> data, int timeout, float priority)
        {
            Command = cmd;
            Data = data;
            Timeout = timeout;
            Priority = priority;
        }

        public string Command { get; private set; }
        public Dictionary<string, string> Data { get; private set; }
        public int Timeout { get; private set; }
        public float Priority { get; set; }
    }
}
