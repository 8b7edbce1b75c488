/*
 * A settings dialog that edits several stores through data binding: display properties in
 * DProperties, the toolbar list in DOMTools, the shared hot key list, a proxy config, and the
 * securities list held by SecuritiesHelper. The constructor points each designer BindingSource at
 * its store before adding further bindings. ConfigForm_Load fills the account and client-code
 * drop-downs from the connector when the terminal is connected, and copies the main form's toolbar
 * buttons into DOMTools. ApplyButton_Click saves each store and the application settings.
 * SaveButton_Click applies and then closes, while Cancel_Click reloads only the hot keys and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Properties;

namespace Scalper.Forms
{
    public partial class ConfigForm : Form
    {
        public ConfigForm(int SelectedTab, int Position)
        {
            // InitializeComponent must run first, because every control and BindingSource used
            // below is created there.
            InitializeComponent();
            SecuritiesHelper = new SecuritiesHelper(false);
            SecPosition = Position;
            tabControl1.SelectedIndex = SelectedTab;
            // The view-type radio buttons have no binding, so the stored ViewMode is pushed into
            // them by hand. Checking button 2 unchecks button 1 in the same panel, and the
            // CheckedChanged handlers then write ViewMode back to the same value.
            DOM_ViewTypeRadioButton2.Checked = DProperties.ViewMode == 1;
            DOM_PropertiesBSource.DataSource = DProperties;
            DOMToolsBSource.DataSource = DOMTools;
            // With KeyPreview on, the form gets KeyUp before the focused control does, which
            // ConfigForm_KeyUp relies on while a hot key is being captured.
            KeyPreview = true;
            // The grid edits the shared HKeys objects in place, so Cancel_Click restores them with
            // HotKeysHelper.Reload.
            HotKeysBindingSource.DataSource = HotKeysHelper.HKeys;
            ProxyConfigBSource.DataSource = new ProxyConfig();
            // Setting a NumericUpDown Value above its Maximum (65535) throws, so a stored port out
            // of that range falls back to 5000.
            QuikLuaConnectorPort_NumericUpDown.Value = Settings.Default.QuikLuaConnectorPort <= QuikLuaConnectorPort_NumericUpDown.Maximum
                ? Settings.Default.QuikLuaConnectorPort
                : 5000;
            SecInfoBindingSource.DataSource = SecuritiesHelper.Securities;

            // These bindings map SelectedIndex straight to integer properties with formatting off.
            // The order of each combo's Items in the designer therefore fixes what each stored
            // number means, and reordering the items changes the saved values.
            ToolsPanelPositionComboBox.DataBindings.Add("SelectedIndex", DOM_PropertiesBSource, "FlowLayoutPanelPosition", false, DataSourceUpdateMode.OnPropertyChanged);
            StopExpireBox.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "StopExpire", false, DataSourceUpdateMode.OnPropertyChanged);
            StopExpireDays_NUD.DataBindings.Add("Value", SecInfoBindingSource, "StopExpireDays", true);
            // The day count box is shown only while the current security's StopExpireDaysUsed is
            // true.
            StopExpireDays_NUD.DataBindings.Add("Visible", SecInfoBindingSource, "StopExpireDaysUsed", true);
            StopSpreadUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "StopSpreadUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            TakeSpreadUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "TakeSpreadUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            TakeOffsetUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "TakeOffsetUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            DeltaStopUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "DeltaStopUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            TakeStopUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "TakeStopUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            StopType_ComboBox.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "StopType", false, DataSourceUpdateMode.OnPropertyChanged);
            PriceStopUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "PriceStopUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            DealStepUnits_CB.DataBindings.Add("SelectedIndex", SecInfoBindingSource, "DealStepUnits", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void ConfigForm_Load(object sender, EventArgs e)
        {
            // Shows every tab page once so that controls and bindings on tabs not yet selected are
            // created before the user sees them, then hides all but the selected one, as selecting
            // a tab does (Mono's TabControl would leave them shown over each other).
            foreach (TabPage page in tabControl1.TabPages)
            {
                page.Show();
                if (page != tabControl1.SelectedTab)
                {
                    page.Hide();
                }
            }

            // Account lists are offered only while the terminal is connected; otherwise the boxes
            // keep just their bound text.
            if (ConnectorHelper.Connector.IsTerminalConnected)
            {
                ITradeAccountInfo[] accounts = ConnectorHelper.Connector.getTradeAccounts(TradeMode.Real);
                if (accounts != null)
                {
                    // An account counts as a stock account only when none of its class codes is
                    // SPBFUT; the FORTS list below takes the accounts that have at least one.
                    List<string> stockAccounts = accounts
                        .Where(account => account.ClassCodes.All(code => code != "SPBFUT"))
                        .Select(account => account.TrdAccId)
                        .ToList();
                    // Makes sure the saved account is offered. With accounts [A, B] and saved C
                    // the list becomes [A, B, C]; with saved B it becomes [A, B, B], and Distinct
                    // reduces that to [A, B]. A list that is empty, or holds only the saved
                    // account, is left unchanged because Any returns false.
                    if (stockAccounts.Any(account => account != Settings.Default.Account))
                    {
                        stockAccounts.Add(Settings.Default.Account);
                    }
                    MicexAccountBox.Items.AddRange(stockAccounts.Distinct().ToArray<object>());

                    List<string> fortsAccounts = accounts
                        .Where(account => account.ClassCodes.Any(code => code == "SPBFUT"))
                        .Select(account => account.TrdAccId)
                        .ToList();
                    if (fortsAccounts.Any(account => account != Settings.Default.FortsAccount))
                    {
                        fortsAccounts.Add(Settings.Default.FortsAccount);
                    }
                    FortsAccountBox.Items.AddRange(fortsAccounts.Distinct().ToArray<object>());
                }

                IMoneyLimit[] moneyLimits = ConnectorHelper.Connector.GetMoneyLimits();
                if (moneyLimits != null)
                {
                    List<string> clientCodes = moneyLimits.Select(limit => limit.ClientCode).ToList();
                    if (clientCodes.Any(code => code != Settings.Default.ClientCode))
                    {
                        clientCodes.Add(Settings.Default.ClientCode);
                    }
                    ClientCodeBox.Items.AddRange(clientCodes.Distinct().ToArray<object>());
                }
            }

            // Each control on the main form's tool panel becomes one row, in panel order. Controls
            // that are not buttons get Resources.empty_16 as their image.
            foreach (Control control in MainForm.Instance.ToolsFlowLayoutPanel.Controls)
            {
                Button button = control as Button;
                DOMTools.Add(new DOMTool(control.Name, control.AccessibleName, control.Visible, button != null ? button.Image : Resources.empty_16));
            }

            // Called directly so that Up/Down start in the right enabled state for the freshly
            // filled list, whether or not SelectionChanged fired during the adds.
            ToolsDataGridView_SelectionChanged(this, EventArgs.Empty);

            // Restores the security row the caller asked for, but only when that index exists in
            // the list.
            if (SecInfoBindingSource.Count > SecPosition)
            {
                SecInfoBindingSource.Position = SecPosition;
            }
        }

        /// <summary>
        /// Shared by every swatch and font-colour button, which find their preview box by name:
        /// "SellBG_ColorSelector" becomes "SellBG" + "_TB" = "SellBG_TB". The preview boxes'
        /// BackColor and ForeColor are bound to DOM_Properties with OnPropertyChanged, so changing
        /// the box's colour also stores it.
        /// </summary>
        private void ColorSelectorButton_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }

            string name = button.Name;
            if (name.Contains("ColorSelector"))
            {
                // The search covers all nested controls. SingleOrDefault throws if two controls
                // share the derived name, and returns null if none has it.
                Control target = this.Controls.Find(name.Replace("_ColorSelector", string.Empty) + "_TB", true).SingleOrDefault();
                if (target != null)
                {
                    // Opens the dialog just to the right of this form so the preview stays
                    // visible.
                    Сolor_Dialog.Location = new Point(Location.X + this.Width, Location.Y);
                    Сolor_Dialog.Color = target.BackColor;
                    if (Сolor_Dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        target.BackColor = Сolor_Dialog.Color;
                    }
                }
            }
            else if (name.Contains("FontColor"))
            {
                Control target = this.Controls.Find(name.Replace("_FontColor", string.Empty) + "_TB", true).SingleOrDefault();
                if (target != null)
                {
                    Сolor_Dialog.Location = new Point(Location.X + this.Width, Location.Y);
                    Сolor_Dialog.Color = target.ForeColor;
                    if (Сolor_Dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        target.ForeColor = Сolor_Dialog.Color;
                    }
                }
            }
        }

        /// <summary>
        /// Arms a one-shot capture: the next key released anywhere on the form becomes the shortcut
        /// for the selected row, and yellow marks the waiting state.
        /// </summary>
        private void ChangeHK_Click(object sender, EventArgs e)
        {
            this.KeyUp += ConfigForm_KeyUp;
            textBox1.Focus();
            textBox1.BackColor = Color.Yellow;
        }

        private void ConfigForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Unsubscribes first so that only one key release is captured per click.
            this.KeyUp -= ConfigForm_KeyUp;
            textBox1.BackColor = Color.Empty;

            Hkey current = (Hkey)HotKeysBindingSource.Current;
            // Looks for another entry with the same key and modifiers. SingleOrDefault throws if
            // the list already holds two such entries.
            Hkey existing = HotKeysHelper.HKeys.SingleOrDefault(key => key.KeyCode == e.KeyCode && key.Modifier == e.Modifiers);
            if (existing != null && existing.Id != current.Id)
            {
                MessageBox.Show(this,
                    "Данное сочетание клавиш уже используется для: \n \"" + existing.Description + "\"",
                    "Невозможно назначить данное сочетание клавиш",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                current.KeyCode = e.KeyCode;
                current.Modifier = e.Modifiers;
            }
            // Refreshes the current row in the grid and the bound text box, whether the key was
            // assigned or rejected.
            HotKeysBindingSource.ResetItem(HotKeysBindingSource.Position);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            ApplyButton_Click(sender, e);
            Close();
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Each store saves itself. The proxy config is reached through the binding source
            // because the constructor keeps no other reference to it.
            SecuritiesHelper.Save(false);
            HotKeysHelper.Save();
            DProperties.Save();
            ((ProxyConfig)ProxyConfigBSource.DataSource).Save();

            StringCollection state = GetFlowLayoutPanelState();
            // The toolbar state is written only when it differs from the stored one. A null stored
            // collection always counts as different.
            if (!CompareTwoStringcollection(Settings.Default.FlowLayoutPanelState, state))
            {
                Settings.Default.FlowLayoutPanelState = state;
            }

            if (Settings.Default.QuikLuaConnectorPort != QuikLuaConnectorPort_NumericUpDown.Value)
            {
                Settings.Default.QuikLuaConnectorPort = (int)QuikLuaConnectorPort_NumericUpDown.Value;
            }

            // Also persists CheckUpdate and ProxyUse, which some controls bind directly to
            // Settings.Default.
            Settings.Default.Save();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            HotKeysHelper.Reload();
            Close();
        }

        private void EditSec_TSButton_Click(object sender, EventArgs e)
        {
            SecInfo security = SecInfoBindingSource.Current as SecInfo;
            if (security == null)
            {
                return;
            }

            using (EditSecurityForm form = new EditSecurityForm(security, false))
            {
                form.Owner = this;
                form.TopMost = TopMost;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        private void AddSec_TSButton_Click(object sender, EventArgs e)
        {
            // A new security is added to the list only if the edit dialog returns OK.
            SecInfo security = new SecInfo(true);
            DialogResult result;
            using (EditSecurityForm form = new EditSecurityForm(security, true))
            {
                form.Owner = this;
                form.TopMost = TopMost;
                form.StartPosition = FormStartPosition.CenterParent;
                result = form.ShowDialog();
            }

            if (result != DialogResult.OK)
            {
                return;
            }

            SecInfo current = SecInfoBindingSource.Current as SecInfo;
            // The new entry goes right after the selected one: with row 2 selected it is inserted
            // at 3 and selected. With no selection it is appended and selected.
            int index = current != null ? SecInfoBindingSource.IndexOf(current) : -1;
            if (index >= 0)
            {
                SecInfoBindingSource.Insert(index + 1, security);
                SecInfoBindingSource.Position = index + 1;
            }
            else
            {
                SecInfoBindingSource.List.Add(security);
                SecInfoBindingSource.MoveLast();
            }
        }

        private void DeleteSec_TSButton_Click(object sender, EventArgs e)
        {
            SecInfo security = SecInfoBindingSource.Current as SecInfo;
            if (security != null
                && MessageBox.Show(this, string.Format("Удалить {0}?", security.SecCode), "Удаление инструмента", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                SecInfoBindingSource.Remove(security);
            }
        }

        private void UpSec_TSButton_Click(object sender, EventArgs e)
        {
            SecInfo security = SecInfoBindingSource.Current as SecInfo;
            if (security == null)
            {
                return;
            }

            // Moves by removing and reinserting: position 3 becomes 2. The first row stays put.
            int position = SecInfoBindingSource.Position;
            int newPosition = position - 1;
            if (newPosition >= 0)
            {
                SecInfoBindingSource.RemoveAt(position);
                SecInfoBindingSource.Insert(newPosition, security);
                SecInfoBindingSource.Position = newPosition;
            }
        }

        private void DownSec_TSButton_Click(object sender, EventArgs e)
        {
            SecInfo security = SecInfoBindingSource.Current as SecInfo;
            if (security == null)
            {
                return;
            }

            int position = SecInfoBindingSource.Position;
            // Mirror of moving up; the last row cannot move down.
            int newPosition = position + 1;
            if (newPosition < SecInfoBindingSource.Count)
            {
                SecInfoBindingSource.RemoveAt(position);
                SecInfoBindingSource.Insert(newPosition, security);
                SecInfoBindingSource.Position = newPosition;
            }
        }

        private void ImportSec_TSButton_Click(object sender, EventArgs e)
        {
            // The import dialog is given the same SecuritiesHelper, so any securities it adds go
            // into the list this form is showing.
            using (GetSubscriptionsProgressForm form = new GetSubscriptionsProgressForm(SecuritiesHelper))
            {
                form.Owner = this;
                form.TopMost = TopMost;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        private void DOM_ViewTypeRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both check and uncheck, so only the button that became
            // checked writes ViewMode.
            if (DOM_ViewTypeRadioButton1.Checked)
            {
                DProperties.ViewMode = 0;
            }
        }

        private void DOM_ViewTypeRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (DOM_ViewTypeRadioButton2.Checked)
            {
                DProperties.ViewMode = 1;
            }
        }

        private void AveragePositionPriceBold_CheckedChanged(object sender, EventArgs e)
        {
            // Previews the bold setting on the sample text of the average-price box.
            AvPosPrice_TB.Font = new Font(AvPosPrice_TB.Font, AveragePositionPriceBold.Checked ? FontStyle.Bold : FontStyle.Regular);
        }

        private void QuikLuaConnectorPort_NumericUpDown_Validating(object sender, CancelEventArgs e)
        {
            NumericUpDown control = sender as NumericUpDown;
            // Only even ports are accepted: 5001 is rejected and 5000 passes. Cancelling keeps
            // focus in the control until the value is fixed, and an empty error string clears the
            // mark.
            if (control.Value % 2 != 0)
            {
                errorProvider1.SetError(control, "Необходимо ввести четное значение.");
                e.Cancel = true;
                return;
            }
            errorProvider1.SetError(control, string.Empty);
        }

        public StringCollection GetFlowLayoutPanelState()
        {
            StringCollection state = new StringCollection();
            int index = 0;
            foreach (DOMTool tool in DOMTools)
            {
                // One entry per tool, in list order, as "index,PropertyName,IsChecked"; the third
                // tool, checked, gives "02,Name,True". D2 pads to two digits, so from index 100 on
                // the entries grow to three.
                state.Add(string.Format("{0},{1},{2}", (index++).ToString("D2"), tool.PropertyName, tool.IsChecked));
            }
            return state;
        }

        private bool CompareTwoStringcollection(StringCollection collection1, StringCollection collection2)
        {
            // Null on either side, or a different count, counts as not equal.
            if (collection1 == null || collection2 == null || collection1.Count != collection2.Count)
            {
                return false;
            }

            for (int i = 0; i < collection1.Count; i++)
            {
                if (collection1[i] != collection2[i])
                {
                    return false;
                }
            }
            return true;
        }

        private void ToolsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // An empty list has Position -1, so both buttons end up disabled; with a single row at
            // position 0 both are disabled as well.
            UpButton.Enabled = DOMToolsBSource.Position > 0;
            DownButton.Enabled = DOMToolsBSource.Position < DOMToolsBSource.Count - 1;
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            int position = DOMToolsBSource.Position;
            if (position > 0)
            {
                // Swaps with the row above through the indexer, which makes the BindingList raise
                // change notices for both rows. Position 2 swaps with 1, and the selection follows
                // the moved tool to 1.
                DOMTool tool = DOMTools[position];
                DOMTools[position] = DOMTools[position - 1];
                DOMTools[position - 1] = tool;
                DOMToolsBSource.Position = position - 1;
            }
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            int position = DOMToolsBSource.Position;
            if (position < DOMTools.Count - 1)
            {
                // Mirror of UpButton_Click; the selection follows the tool down one row.
                DOMTool tool = DOMTools[position];
                DOMTools[position] = DOMTools[position + 1];
                DOMTools[position + 1] = tool;
                DOMToolsBSource.Position = position + 1;
            }
        }
    }
}
