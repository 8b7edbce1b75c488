using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Работа со стаканом цен
    /// </summary>
    public interface IDepthOfMarket
    {
        /// <summary>
        /// Стакан цен инструмента; null, если получить его не удалось
        /// </summary>
        QuoteLevel2 GetQuoteLevel2(string class_code, string sec_code);
        /// <summary>
        /// Подписаться на изменения стакана котировок (колбэк OnQuote)
        /// </summary>
        bool Subscribe(string class_code, string sec_code);
        /// <summary>
        /// Отписаться от изменений стакана котировок
        /// </summary>
        bool UnSubscribe(string class_code, string sec_code);
        /// <summary>
        /// Отписаться ото всех подписок на уровне QUOTER_CONTROLLER
        /// </summary>
        bool UnSubscribeAll(bool on_server);
        /// <summary>
        /// Проверка подписки на изменения котировок на уровне QUOTER_CONTROLLER
        /// </summary>
        bool IsSubscribed(string class_code, string sec_code);
        /// <summary>
        /// Проверка подписки на изменения котировок на уровне сервера
        /// </summary>
        bool IsServerSubscribed(string class_code, string sec_code);
    }
}
