using System;
using Q = QuikLuaConnector.DataStructures;

namespace Scalper.Connector.QuikConnector
{
    /// <summary>
    /// Разбор флагов и времени строк таблиц QUIK
    /// </summary>
    internal static class QuikFlags
    {
        /// <summary>
        /// Бит 0x4 - продажа
        /// </summary>
        public static Operation ToOperation(int flags)
        {
            return (flags & 0x4) != 0 ? Operation.Sell : Operation.Buy;
        }

        /// <summary>
        /// Бит 0x1 - активна, бит 0x2 - снята, иначе исполнена
        /// </summary>
        public static OrderState ToState(int flags)
        {
            if ((flags & 0x1) != 0) return OrderState.Active;
            if ((flags & 0x2) != 0) return OrderState.Canceled;
            return OrderState.Completed;
        }

        public static DateTime ToDateTime(Q.QuikDateTime dt)
        {
            return dt == null ? DateTime.MinValue : dt.ToDateTime();
        }
    }
}
