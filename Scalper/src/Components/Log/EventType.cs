namespace Scalper.Components.Log
{
	/// <summary>
	/// Источник записи журнала
	/// </summary>
	public enum EventType
	{
		System,
		Connector,
		Strategy,
		StopLoss,
		Emulator,
		RiskManagement
	}
}
