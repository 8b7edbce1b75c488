/*
 * Keeps the bindable list of configured securities, loads and saves it as an XML file in the
 * config folder, and keeps positions in step with the connector. With live set, it subscribes to
 * three connector events. When adding completes, quantities are refreshed and AutoConfig runs.
 * Position updates are copied into matching entries, and a change from Connected to Disconnected
 * zeroes every position. Each of these handlers changes Securities inside MainForm.Instance.Invoke
 * and does nothing when there is no main form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Custom.Xml.Serialization;
using Scalper.Components.Log;
using Scalper.Connector;
using Scalper.Forms;
using Scalper.Properties;

namespace Scalper.Components.Securities
{
	public class SecuritiesHelper
	{
		public BindingList<SecInfo> Securities { get; private set; }
		private string ConfigFile = Path.Combine(Program.ConfigPath, "Securities.cfg");

		public static event EventHandler<SecuritiesListChangedEventArgs> SecuritiesListChanged;

		public SecuritiesHelper(bool live)
		{
			// Both branches load the same list; only a live helper attaches the connector
			// handlers.
			if (live) {
				Securities = new BindingList<SecInfo>(Load());

				ConnectorHelper.Connector.CompleteAdding += Connector_CompleteAdding;
				ConnectorHelper.Connector.OnPositionChanged += Connector_OnPositionChanged;
				ConnectorHelper.Connector.StateChanged += Connector_StateChanged;
			} else {
				Securities = new BindingList<SecInfo>(Load());
			}
		}

		/// <summary>
		/// A FORTS entry matches on account and code, while any other entry must also match the
		/// client code. Every matching entry gets the same quantity, and then its effective price
		/// is recomputed.
		/// </summary>
		private void Connector_OnPositionChanged(IPositionInfo pos)
		{
			MainForm.Instance?.Invoke(new Action(() => {
				// Обновляем позицию
				var secs = Securities.Where(a =>
					(a.Exchange == ExchangeType.FORTS || a.ClientCode == pos.ClientCode)
					&& a.Account == pos.Account && a.SecCode == pos.SecCode);
				if (secs != null) {
					foreach (var sec in secs) {
						sec.Quantity = pos.Quantity;
						sec.EffectivePositionPrice = TradeHelper.GetEffectivePricePosition(sec);
					}
				}
			}));
		}

		/// <summary>
		/// Quantities are refreshed before AutoConfig, which can then fill an empty list from
		/// server subscriptions.
		/// </summary>
		private void Connector_CompleteAdding()
		{
			UpdateQuantity();
			AutoConfig();
		}

		/// <summary>
		/// Only entries whose Security resolves are queried, and reading it may start the lazy
		/// fetch. An entry with no position keeps its previous quantity and price.
		/// </summary>
		private void UpdateQuantity()
		{
			MainForm.Instance?.Invoke(new Action(() => {
				foreach (var sec in Securities) {
					if (sec.Security != null) {
						var position = ConnectorHelper.Connector.getPosition(sec);
						if (position != null) {
							sec.Quantity = position.Quantity;
							sec.EffectivePositionPrice = TradeHelper.GetEffectivePricePosition(sec);
						}
					}
				}
			}));
		}

		private void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e)
		{
			// Only the change from Connected to Disconnected zeroes positions; other state changes
			// leave them as they are.
			if (e.OldState == global::Connector.ConnectorState.Connected
				&& e.NewState == global::Connector.ConnectorState.Disconnected) {
				MainForm.Instance?.Invoke(new Action(() => {
					// Обнуляем позиции
					foreach (var sec in Securities) {
						sec.Quantity = 0;
						sec.EffectivePositionPrice = 0;
					}
				}));
			}
		}

		/// <summary>
		/// Each of the three settings is replaced only while it still equals its default, so a
		/// value the user chose is never overwritten. Account takes the first trade account whose
		/// class codes include QJSIM or TQBR, ClientCode takes the first money limit's code, and
		/// FortsAccount takes the first account with SPBFUT. Settings are saved once if any lookup
		/// returned data, even when nothing was assigned.
		/// </summary>
		public void AutoConfig()
		{
			MainForm.Instance?.Invoke(new Action(() => {
				if (ConnectorHelper.Connector.IsTerminalConnected) {
					// get default account
					bool defaults_were_changed = false;
					if (Settings.Default.Properties.GetDefault<string>("Account") == Settings.Default.Account) {
						var accounts = ConnectorHelper.Connector.getTradeAccounts(TradeMode.Real);
						if (accounts.Length > 0) {
							var defacc = accounts.Where(a => a.ClassCodes.Contains("QJSIM") || a.ClassCodes.Contains("TQBR")).Select(a => a.TrdAccId).FirstOrDefault();
							if (defacc != null) {
								Settings.Default.Account = defacc;
							}
							defaults_were_changed = true;
						}
					}

					// get default client code
					if (Settings.Default.Properties.GetDefault<string>("ClientCode") == Settings.Default.ClientCode) {
						var limits = ConnectorHelper.Connector.GetMoneyLimits();
						if (limits.Length > 0) {
							var defcode = limits.Select(a => a.ClientCode).FirstOrDefault();
							if (defcode != null) {
								Settings.Default.ClientCode = defcode;
							}
							defaults_were_changed = true;
						}
					}

					// get default forts account
					if (Settings.Default.Properties.GetDefault<string>("FortsAccount") == Settings.Default.FortsAccount) {
						var accounts = ConnectorHelper.Connector.getTradeAccounts(TradeMode.Real);
						if (accounts != null) {
							var defacc = accounts.Where(a => a.ClassCodes.Contains("SPBFUT")).Select(a => a.TrdAccId).FirstOrDefault();
							if (defacc != null) {
								Settings.Default.FortsAccount = defacc;
							}
							defaults_were_changed = true;
						}
					}

					if (defaults_were_changed) {
						Settings.Default.Save();
					}

					// add subscriptions
					if (Securities.Count == 0) {
						// The fetch runs on a pool task so the Invoke callback, and with it the UI
						// thread, is not held while the server answers.
						Task<List<ISecurityInfo>>.Factory.StartNew(() => {
							return ConnectorHelper.Connector.GetServerQuoteLevel2Subscriptions();
						}).ContinueWith((t) => {
							// A failed fetch is logged, and the list stays as it is.
							if (t.IsFaulted)
								LogHelper.WarnException(t.Exception.InnerException.Message, t.Exception.InnerException);
							else
								GetSubscriptionsQuoteLevel2Completed(t.Result);
						});
					}
				}
			}));
		}

		private void GetSubscriptionsQuoteLevel2Completed(List<ISecurityInfo> Subscriptions)
		{
			if (Subscriptions.Count == 0) {
				return;
			}

			MainForm.Instance?.Invoke(new Action(() => {
				// The list is checked again on the UI thread, because entries may have been added
				// while the fetch ran. The new entries are saved, and Save(false) also raises
				// SecuritiesListChanged.
				if (Securities.Count == 0) {
					foreach (var sec in Subscriptions) {
						Securities.Add(new SecInfo(true) { SecCode = sec.SecCode, ClassCode = sec.ClassCode });
					}
					Save(false);
				}
			}));
		}

		/// <summary>
		/// A write error is logged and shown in a message box. The notification below is still
		/// raised unless dont_notify is true.
		/// </summary>
		public void Save(bool dont_notify = false)
		{
			try {
				using (StreamWriter stream = new StreamWriter(File.Open(ConfigFile, FileMode.Create, FileAccess.ReadWrite))) {
					CustomXmlSerializer xmlser = new CustomXmlSerializer(typeof(SecInfo[]));
					xmlser.Serialize(stream.BaseStream, Securities.ToArray());
				}
			}
			catch (Exception ex) {
				LogHelper.ErrorException(ex.Message, ex);
				MessageBox.Show(ex.Message, "При сохранении списка инструментов произошла ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			if (!dont_notify) {
				SecuritiesListChanged?.Invoke(this, new SecuritiesListChangedEventArgs(Securities.ToArray()));
			}
		}

		/// <summary>
		/// A missing file, a read or parse error, or content that is not a SecInfo array all give
		/// an empty list. Only errors are logged.
		/// </summary>
		private List<SecInfo> Load()
		{
			SecInfo[] securities = new SecInfo[] { };

			if (File.Exists(ConfigFile)) {
				try {
					using (StreamReader stream = new StreamReader(File.Open(ConfigFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))) {
						CustomXmlSerializer xmlser = new CustomXmlSerializer(typeof(SecInfo[]));
						var o = xmlser.Deserialize(stream.BaseStream);
						if (o is SecInfo[]) {
							securities = o as SecInfo[];
						}
					}
				}
				catch (Exception ex)
				{
					LogHelper.ErrorException(ex.Message, ex);
				}
			}

			return securities.ToList();
		}

		public void Reload()
		{
			var list = Load();
			// List events are off while the list is refilled, so bound controls do not react to
			// each item. ResetBindings then sends one reset after quantities have been refreshed.
			Securities.RaiseListChangedEvents = false;
			Securities.Clear();
			foreach (var item in list) {
				Securities.Add(item);
			}
			Securities.RaiseListChangedEvents = true;
			UpdateQuantity();
			Securities.ResetBindings();
		}
	}

	public class SecuritiesListChangedEventArgs : EventArgs
	{
		public ISecInfo[] Securities;

		public SecuritiesListChangedEventArgs(ISecInfo[] Securities)
		{
			// Each entry is cloned, so handlers receive a snapshot that later edits to the list do
			// not change.
			this.Securities = (from a in Securities select (ISecInfo)a.Clone()).ToArray();
		}
	}
}
