namespace Scalper.Components.Log
{
	/// <summary>
	/// Значок записи журнала
	/// </summary>
	public enum LogIcon
	{
		None,
		Warning,
		Error,
		Exception
	}
}
