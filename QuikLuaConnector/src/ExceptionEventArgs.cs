/*
 * Event data wrapping one exception the connector caught, fixed at construction and read-only
 * afterwards.
 */
using System;

namespace Connector
{
    /// <summary>
    /// Исключение, перехваченное коннектором.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
