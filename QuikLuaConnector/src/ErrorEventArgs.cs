/*
 * Event data holding one connector error message, fixed at construction and read-only afterwards.
 */
using System;

namespace Connector
{
    /// <summary>
    /// Текст ошибки коннектора.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string error_message)
        {
            ErrorMessage = error_message;
        }

        public string ErrorMessage { get; private set; }
    }
}
