using System;

namespace QuikLuaConnector
{
    /// <summary>
    /// Служебные функции lua скрипта и терминала
    /// </summary>
    public interface IServiceFunctions
    {
        /// <summary>
        /// Версия lua скрипта; null, если получить её не удалось
        /// </summary>
        Version getScriptVersion();
        /// <summary>
        /// Версия терминала QUIK (getInfoParam("VERSION")); null, если получить её не удалось
        /// </summary>
        Version getQuikVersion();
        /// <summary>
        /// Состояние подключения терминала к серверу QUIK
        /// </summary>
        bool isConnected();
        /// <summary>
        /// Значение параметра информационного окна терминала; null, если получить его не удалось
        /// </summary>
        string getInfoParam(string param_name);
        /// <summary>
        /// Показывает сообщение в терминале
        /// </summary>
        bool showMessage(string message, MessageIcon icon);
    }
}
