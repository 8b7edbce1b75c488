namespace QuikLuaConnector
{
    /// <summary>
    /// Обезличенные сделки: в программе не используются.
    /// </summary>
    internal class AllTradesHelper : IAllTradesHelper
    {
        public AllTradesHelper(QLuaAPI qLua_api)
        {
        }
    }
}
