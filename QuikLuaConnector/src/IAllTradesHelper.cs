namespace QuikLuaConnector
{
    /// <summary>
    /// Таблица обезличенных сделок
    /// </summary>
    public interface IAllTradesHelper
    {
    }
}
