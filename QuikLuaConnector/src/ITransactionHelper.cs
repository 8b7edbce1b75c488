using System.Collections.Generic;

namespace QuikLuaConnector
{
    /// <summary>
    /// Отправка транзакций
    /// </summary>
    public interface ITransactionHelper
    {
        /// <summary>
        /// Отправляет транзакцию; результат её исполнения приходит колбэком OnTransReply.
        /// </summary>
        /// <param name="transaction">Поля транзакции QUIK (TRANS_ID, ACTION, CLASSCODE...)</param>
        /// <returns>Пустая строка, если транзакция принята; иначе текст ошибки; null, если вызов не удался</returns>
        string sendTransaction(Dictionary<string, string> transaction);
    }
}
