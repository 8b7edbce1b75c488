using System;

namespace QuikLuaConnector
{
    /// <summary>
    /// Ошибка выполнения lua кода в скрипте.
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
