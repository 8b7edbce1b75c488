/*
 * Read-only view of one instrument set up in the program: its codes, account and client, limit
 * kind, lots, position data, and stop, take and expiry settings. Each spread or offset value has
 * an int Units selector. Implementers must also support cloning and property-change notification.
 */
using System;
using System.ComponentModel;
using Scalper.Connector;

namespace Scalper.Components.Securities
{
	/// <summary>
	/// Инструмент из списка программы: коды, счета и текущая позиция.
	/// </summary>
	public interface ISecInfo : ICloneable, INotifyPropertyChanged
	{
		string SecCode { get; }
		string ClassCode { get; }
		string Account { get; }
		string ClientCode { get; }
		int LimitKind { get; }
		int Lots { get; }
		int LargeOrder { get; }
		int Quantity { get; }
		decimal EffectivePositionPrice { get; }
		ISecurityInfo Security { get; }
		decimal StopSpread { get; }
		int StopSpreadUnits { get; }
		decimal TakeSpread { get; }
		int TakeSpreadUnits { get; }
		decimal TakeOffset { get; }
		int TakeOffsetUnits { get; }
		int StopExpire { get; }
		uint StopExpireDays { get; }
		bool AutoStopLossEnabled { get; }
		bool KillStopOrdersWithoutQuantity { get; }
		bool ChangeStopOrderQuantity { get; }
	}
}
