/*
 * Holds one security's trading settings, which are saved to XML, together with live position data
 * marked XmlIgnore. Setters go through SetField, which stores a changed value and raises
 * PropertyChanged for the property and for any dependent names, so bound views refresh derived
 * texts such as Title. Security details are fetched lazily from the connector, and their Scale is
 * copied. Once Initialized is true, a change to any ...Units setter also resets the paired amount
 * to a default for that unit. Clone copies the object through an XML round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Custom.Xml.Serialization;
using Scalper.Connector;
using Scalper.Properties;

namespace Scalper.Components.Securities
{
	public class SecInfo : ISecInfo, ISettings, IXmlDeserializationCallback
	{
		/// <summary>
		/// Gates the amount reset in the ...Units setters. While it is false, units can be assigned
		/// without touching the amount, so a stored pair such as StopSpread 2.5 with
		/// StopSpreadUnits 0 keeps 2.5 whichever of the two is set first.
		/// </summary>
		private bool Initialized = false;

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Returns false and raises nothing when the default comparer finds the values equal, so
		/// assigning the same value twice fires no events. Related names are raised after
		/// propertyName, in array order.
		/// </summary>
		protected bool SetField<T>(ref T field, T value, string propertyName, string[] relatedProperties = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			OnPropertyChanged(propertyName);
			if (relatedProperties != null) {
				foreach (var item in relatedProperties) {
					OnPropertyChanged(item);
				}
			}
			return true;
		}

		/// <summary>
		/// From this call on, a change of units in the ...Units setters also resets the paired
		/// amount.
		/// </summary>
		public void OnXmlDeserialized()
		{
			Initialized = true;
		}

		#region ISecurityInfo

		private string _SecCode;
		private string _ClassCode;
		private int _Quantity = 0;
		private decimal _EffectivePositionPrice = 0;
		private ISecurityInfo _Security = null;
		private int _Scale = 2;

		/// <summary>
		/// Falls back to SecCode when the short-name setting is off or Security is null, for
		/// example before the terminal connects. FORTS securities show the full Name and all others
		/// show ShortName. Reading Security here can start the lazy fetch.
		/// </summary>
		public string SecName
		{
			get {
				if (!Properties.Settings.Default.ShowShortName || Security == null)
					return SecCode;
				if (ConnectorHelper.GetExchange(ClassCode) == ExchangeType.FORTS)
					return Security.Name;
				return Security.ShortName;
			}
		}

		[XmlAttribute]
		public string SecCode
		{
			get { return _SecCode; }
			// SecName, Title and both stop-order group names read SecCode, so they are announced
			// as changed too.
			set {
				SetField(ref _SecCode, value, nameof(SecCode),
					new string[] {
						nameof(SecName),
						nameof(Title),
						nameof(StopLossGroupName),
						nameof(AutoStopLossGroupName) });
			}
		}

		[XmlAttribute]
		public string ClassCode
		{
			get { return _ClassCode; }
			// Exchange is recomputed before the equality check, so it is refreshed even when the
			// same class code is assigned again. Exchange itself raises no PropertyChanged.
			set {
				Exchange = ConnectorHelper.GetExchange(value);
				SetField(ref _ClassCode, value, nameof(ClassCode));
			}
		}

		public string Account
		{
			// FORTS class codes use the FORTS account and all others use the general account; both
			// are read from settings on every call.
			get { return (ConnectorHelper.GetExchange(ClassCode) == ExchangeType.FORTS) ? Settings.Default.FortsAccount : Settings.Default.Account; }
		}

		public string ClientCode
		{
			// For FORTS the FORTS account doubles as the client code.
			get { return (ConnectorHelper.GetExchange(ClassCode) == ExchangeType.FORTS) ? Settings.Default.FortsAccount : Settings.Default.ClientCode; }
		}

		private int _Lots = 1;
		public int Lots
		{
			get { return _Lots; }
			// Values below 1 are stored as 1, so both 0 and -5 become 1. This setter raises no
			// PropertyChanged.
			set { _Lots = value >= 1 ? value : 1; }
		}

		private int _LargeOrder = 100;
		public int LargeOrder
		{
			get { return _LargeOrder; }
			set { SetField(ref _LargeOrder, value, nameof(LargeOrder)); }
		}

		[XmlIgnore]
		public int Quantity
		{
			get { return _Quantity; }
			// Title shows the quantity, so it is re-announced. SecuritiesHelper fills this value
			// from connector positions and zeroes it on disconnect.
			set { SetField(ref _Quantity, value, nameof(Quantity), new string[] { nameof(Title), nameof(SecCode), nameof(SecName) }); }
		}

		// Real position avg price used for pnl calcs
		[XmlIgnore]
		public decimal EffectivePositionPrice
		{
			get { return _EffectivePositionPrice; }
			set { SetField(ref _EffectivePositionPrice, value, nameof(EffectivePositionPrice)); }
		}

		[XmlIgnore]
		public string Title
		{
			// Example: SecName ABC with Quantity -10 gives "ABC -10".
			get { return String.Format("{0} {1}", SecName, Quantity); }
		}

		[XmlIgnore]
		public string StopLossGroupName
		{
			get { return String.Format("Стоп-заявки {0}", SecCode); }
		}

		[XmlIgnore]
		public string AutoStopLossGroupName
		{
			// A code longer than eight characters is left out, so a nine-character code yields
			// only the fixed label and a trailing space.
			get { return String.Format("Автоматические стоп-заявки {0}", SecCode.Length <= 8 ? SecCode : String.Empty); }
		}

		[XmlIgnore]
		public ISecurityInfo Security
		{
			// The connector is asked only while nothing is cached and the terminal is connected. A
			// null answer is not cached, so the next read asks again. Once found, the instance is
			// kept even after a disconnect, and its Scale overwrites the local value, which raises
			// PropertyChanged for Scale.
			get {
				if (_Security == null && ConnectorHelper.Connector.IsTerminalConnected) {
					// get new
					_Security = ConnectorHelper.Connector.getSecurityInfo(ClassCode, SecCode);
					if (_Security != null) Scale = _Security.Scale;
				}

				return _Security;
			}
		}

		[XmlIgnore]
		public ExchangeType Exchange { get; private set; }	// Private set for serialization purpose

		[XmlIgnore]
		public int Scale
		{
			get { return _Scale; }
			set { SetField(ref _Scale, value, nameof(Scale)); }
		}

		public int LimitKind
		{
			// Class code QJSIM always gets limit kind 0, and every other class code uses the
			// configured value.
			get { return (ClassCode != "QJSIM") ? Settings.Default.LimitKind : 0; }
		}
		#endregion

		#region AutoStopLoss

		private System.Drawing.Image _AutoStopLossStateImg = Resources.empty_16;
		[XmlIgnore]
		public System.Drawing.Image AutoStopLossStateImg
		{
			// Shows the yes icon while any one of the three automation switches is on. Each of
			// their setters re-announces this property, so the icon follows them.
			get { return (AutoStopLossEnabled || KillStopOrdersWithoutQuantity || ChangeStopOrderQuantity) ? Resources.yes : Resources.empty_16; }
		}

		private int _StopExpire = 1;
		/// <summary>
		/// Value 2 is the one case in which StopExpireDays applies, as StopExpireDaysUsed shows.
		/// </summary>
		[Range(0, 2)]
		public int StopExpire
		{
			get { return _StopExpire; }
			set { SetField(ref _StopExpire, value, nameof(StopExpire)); }
		}

		private uint _StopExpireDays = 7;
		public uint StopExpireDays
		{
			get { return _StopExpireDays; }
			set { SetField(ref _StopExpireDays, value, nameof(StopExpireDays)); }
		}

		[XmlIgnore]
		public bool StopExpireDaysUsed
		{
			get { return StopExpire == 2; }
		}

		private decimal _StopSpread = 1;
		public decimal StopSpread
		{
			get { return _StopSpread; }
			set { SetField(ref _StopSpread, value, nameof(StopSpread)); }
		}

		private int _StopSpreadUnits = 1;
		[Range(0, 1)]
		public int StopSpreadUnits
		{
			get { return _StopSpreadUnits; }
			set {
				// Example: after initialization, switching from 1 to 0 sets StopSpread to 1, and
				// switching from 0 to 1 sets it to 10. The amount is assigned before the units, so
				// listeners see StopSpread change first.
				if (Initialized) {
					if (_StopSpreadUnits != value) {
						StopSpread = (value == 0) ? 1M : 10M;
					}
				}
				SetField(ref _StopSpreadUnits, value, nameof(StopSpreadUnits));
			}
		}

		[XmlIgnore]
		public int StopSpreadDecimalPlaces
		{
			// Units 0 shows the amount with two decimals and units 1 as a whole number. The other
			// ...DecimalPlaces properties follow the same split.
			get { return (StopSpreadUnits == 0) ? 2 : 0; }
		}

		private decimal _TakeSpread = 1;
		public decimal TakeSpread
		{
			get { return _TakeSpread; }
			set { SetField(ref _TakeSpread, value, nameof(TakeSpread)); }
		}

		private int _TakeSpreadUnits = 1;
		[Range(0, 1)]
		public int TakeSpreadUnits
		{
			get { return _TakeSpreadUnits; }
			set {
				if (Initialized) {
					if (_TakeSpreadUnits != value) {
						TakeSpread = (value == 0) ? 1M : 10M;
					}
				}
				SetField(ref _TakeSpreadUnits, value, nameof(TakeSpreadUnits));
			}
		}

		[XmlIgnore]
		public int TakeSpreadDecimalPlaces
		{
			get { return (TakeSpreadUnits == 0) ? 2 : 0; }
		}

		private decimal _TakeOffset = 0;
		public decimal TakeOffset
		{
			get { return _TakeOffset; }
			set { SetField(ref _TakeOffset, value, nameof(TakeOffset)); }
		}

		private int _TakeOffsetUnits = 0;
		[Range(0, 1)]
		public int TakeOffsetUnits
		{
			get { return _TakeOffsetUnits; }
			set {
				if (Initialized) {
					if (_TakeOffsetUnits != value) {
						TakeOffset = (value == 0) ? 0M : 0M;
					}
				}
				SetField(ref _TakeOffsetUnits, value, nameof(TakeOffsetUnits));
			}
		}

		[XmlIgnore]
		public int TakeOffsetDecimalPlaces
		{
			get { return (TakeOffsetUnits == 0) ? 2 : 0; }
		}

		private bool _AutoStopLossEnabled = false;
		public bool AutoStopLossEnabled
		{
			get { return _AutoStopLossEnabled; }
			set { SetField(ref _AutoStopLossEnabled, value, nameof(AutoStopLossEnabled), new string[] { nameof(AutoStopLossStateImg) }); }
		}

		private int _StopType = 0;
		[Range(0, 3)]
		public int StopType
		{
			get { return _StopType; }
			set { SetField(ref _StopType, value, nameof(StopType)); }
		}

		private decimal _DeltaStop = 0.25M;
		public decimal DeltaStop
		{
			get { return _DeltaStop; }
			set { SetField(ref _DeltaStop, value, nameof(DeltaStop)); }
		}

		private int _DeltaStopUnits = 0;
		[Range(0, 1)]
		public int DeltaStopUnits
		{
			get { return _DeltaStopUnits; }
			set {
				if (Initialized) {
					if (_DeltaStopUnits != value) {
						// After initialization, a change of units resets DeltaStop to 0.25 for
						// units 0 or to 15 for units 1.
						DeltaStop = (value == 0) ? 0.25M : 15M;
					}
				}
				SetField(ref _DeltaStopUnits, value, nameof(DeltaStopUnits));
			}
		}

		[XmlIgnore]
		public int DeltaStopDecimalPlaces
		{
			get { return (DeltaStopUnits == 0) ? 2 : 0; }
		}

		[XmlIgnore]
		public int DeltaStopMaximum
		{
			// The allowed upper bound rises from 100 to 10000 when the units switch from 0 to 1.
			get { return (DeltaStopUnits == 0) ? 100 : 10000; }
		}

		private decimal _TakeStop = 1.3M;
		public decimal TakeStop
		{
			get { return _TakeStop; }
			set { SetField(ref _TakeStop, value, nameof(TakeStop)); }
		}

		private int _TakeStopUnits = 0;
		[Range(0, 1)]
		public int TakeStopUnits
		{
			get { return _TakeStopUnits; }
			set {
				if (Initialized) {
					if (_TakeStopUnits != value) {
						// Units 0 resets TakeStop to 1.3 and units 1 resets it to 55.
						TakeStop = (value == 0) ? 1.3M : 55M;
					}
				}
				SetField(ref _TakeStopUnits, value, nameof(TakeStopUnits));
			}
		}

		[XmlIgnore]
		public int TakeStopDecimalPlaces
		{
			get { return (TakeStopUnits == 0) ? 2 : 0; }
		}

		[XmlIgnore]
		public int TakeStopMaximum
		{
			get { return (TakeStopUnits == 0) ? 100 : 10000; }
		}

		private bool _UseZeroStop = false;
		public bool UseZeroStop
		{
			get { return _UseZeroStop; }
			set { SetField(ref _UseZeroStop, value, nameof(UseZeroStop)); }
		}

		private decimal _PriceStop = 0.3M;
		public decimal PriceStop
		{
			get { return _PriceStop; }
			set { SetField(ref _PriceStop, value, nameof(PriceStop)); }
		}

		private int _PriceStopUnits = 0;
		[Range(0, 1)]
		public int PriceStopUnits
		{
			get { return _PriceStopUnits; }
			set {
				if (Initialized) {
					if (_PriceStopUnits != value) {
						// Units 0 resets PriceStop to 0.3 and units 1 resets it to 15.
						PriceStop = (value == 0) ? 0.3M : 15M;
					}
				}
				SetField(ref _PriceStopUnits, value, nameof(PriceStopUnits));
			}
		}

		[XmlIgnore]
		public int PriceStopDecimalPlaces
		{
			get { return (PriceStopUnits == 0) ? 2 : 0; }
		}

		[XmlIgnore]
		public int PriceStopMaximum
		{
			get { return (PriceStopUnits == 0) ? 100 : 10000; }
		}

		private decimal _DealStep = 0.1M;
		public decimal DealStep
		{
			get { return _DealStep; }
			set { SetField(ref _DealStep, value, nameof(DealStep)); }
		}

		private int _DealStepUnits = 0;
		[Range(0,1)]
		public int DealStepUnits
		{
			get { return _DealStepUnits; }
			set {
				if (Initialized) {
					if (_DealStepUnits != value) {
						// Units 0 resets DealStep to 0.1 and units 1 resets it to 5.
						DealStep = (value == 0) ? 0.1M : 5M;
					}
				}
				SetField(ref _DealStepUnits, value, nameof(DealStepUnits));
			}
		}

		[XmlIgnore]
		public int DealStepDecimalPlaces
		{
			get { return (DealStepUnits == 0) ? 2 : 0; }
		}

		[XmlIgnore]
		public int DealStepMaximum
		{
			get { return (DealStepUnits == 0) ? 100 : 10000; }
		}

		private bool _KillStopOrdersWithoutQuantity = false;
		public bool KillStopOrdersWithoutQuantity
		{
			get { return _KillStopOrdersWithoutQuantity; }
			set { SetField(ref _KillStopOrdersWithoutQuantity, value, nameof(KillStopOrdersWithoutQuantity), new string[] { nameof(AutoStopLossStateImg) }); }
		}

		private bool _ChangeStopOrderQuantity = false;
		public bool ChangeStopOrderQuantity
		{
			get { return _ChangeStopOrderQuantity; }
			set { SetField(ref _ChangeStopOrderQuantity, value, nameof(ChangeStopOrderQuantity), new string[] { nameof(AutoStopLossStateImg) }); }
		}
		#endregion

		public SecInfo()
		{

		}

		/// <summary>
		/// Passing true enables the amount reset on unit changes at once, as for entries that
		/// SecuritiesHelper creates from server subscriptions.
		/// </summary>
		public SecInfo(bool IsInitialized)
		{
			Initialized = IsInitialized;
		}

		/// <summary>
		/// Serializes this instance into a memory stream and deserializes it with the same
		/// serializer type, so the copy holds what that serializer writes. The result is null if
		/// the stream does not yield a SecInfo.
		/// </summary>
		public object Clone()
		{
			SecInfo copy = null;
			using (var ms = new System.IO.MemoryStream()) {
				CustomXmlSerializer xs = new CustomXmlSerializer(typeof(SecInfo));
				xs.Serialize(ms, this);
				// Rewinding lets the reader start at the first byte written, not at the end of the
				// stream.
				ms.Position = 0;
				CustomXmlSerializer xser = new CustomXmlSerializer(typeof(SecInfo));
				copy = xser.Deserialize(ms) as SecInfo;
			}

			return copy;
		}
	}
}
