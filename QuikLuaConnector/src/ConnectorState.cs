namespace Connector
{
    /// <summary>
    /// Состояние подключения к lua скрипту.
    /// </summary>
    public enum ConnectorState
    {
        Connected,
        Connecting,
        Disconnected,
        Disconnecting
    }
}
