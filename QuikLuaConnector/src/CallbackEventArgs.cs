using Newtonsoft.Json.Linq;
using System;

namespace Connector
{
    /// <summary>
    /// Один колбэк lua скрипта: имя функции QUIK (OnQuote, OnOrder...) и её таблица.
    /// </summary>
    public class CallbackEventArgs : EventArgs
    {
        public CallbackEventArgs(string name, JObject data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; private set; }
        public JObject Data { get; private set; }
    }
}
