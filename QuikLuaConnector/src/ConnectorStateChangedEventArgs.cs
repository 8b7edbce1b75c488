/*
 * Holds the state before and after one connector transition, set once in the constructor; Program
 * compares NewState with Connected to see that the connection is up.
 */
using System;

namespace Connector
{
    /// <summary>
    /// Смена состояния подключения: прежнее и новое состояние.
    /// </summary>
    public class ConnectorStateChangedEventArgs : EventArgs
    {
        public ConnectorStateChangedEventArgs(ConnectorState old_state, ConnectorState new_state)
        {
            OldState = old_state;
            NewState = new_state;
        }

        public ConnectorState OldState { get; private set; }
        public ConnectorState NewState { get; private set; }
    }
}
