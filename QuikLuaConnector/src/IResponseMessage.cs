using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    /// <summary>
    /// Ответ lua скрипта на команду.
    /// </summary>
    public interface IResponseMessage
    {
        ResponseStatus Status { get; }
        /// <summary>
        /// Результат команды (таблица lua); null, если скрипт вернул не таблицу
        /// </summary>
        JContainer Data { get; }
        /// <summary>
        /// Текст ошибки при Status == Error
        /// </summary>
        string Error { get; }
    }
}
