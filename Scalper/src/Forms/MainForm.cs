/*
 * Drives a one-instrument trading ladder window. Level-2 quotes for the selected security are
 * merged with its active orders and stop orders into bid and offer row lists, which are copied
 * into the fixed Rows list bound to the depth grid. Quotes flow from Connector_OnQuote or
 * RefreshData through PrepareData to DataUpdate, and the form-side work goes through the Invoke
 * overloads declared here. The selected security is kept in CurrentSecurity behind a reader-writer
 * lock and is replaced whenever the securities binding source changes position. Clicks, hot keys,
 * buttons and menus become connector or TradeHelper order calls, and settings changes re-lay out
 * the grid through Default_PropertyChanged.
 */
using Scalper.Connector;
using Scalper.Modules;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Connector;
using Scalper.Properties;
using Scalper.Components;
using Scalper.Components.Securities;
using Scalper.Components.Log;

namespace Scalper.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static handle to the running window. It is assigned only in MainForm_Load, so it stays
        /// null from construction until the form has loaded.
        /// </summary>
        public static MainForm Instance;

        /// <summary>
        /// Captures and restores the depth grid's column order and widths as a StringCollection,
        /// which is stored in the WinDOMColumnsState setting. It must exist before
        /// SetColumnsViewMode runs, because that method calls it without a null check.
        /// </summary>
        DataGridViewColumnSelector DGVColumnSelector;

        /// <summary>
        /// Price of the last clicked ladder cell; 0 means no click is being highlighted.
        /// CellMouseDown sets it, CellFormatting paints the matching price and column with the
        /// ClickedCell style, and UpdateTimer_Tick resets it once the click is older than 250 ms.
        /// </summary>
        Decimal CellClickPrice = 0;

        /// <summary>
        /// First price of a Shift+click pair on the stop column, or 0 when no first click is
        /// pending. A second Shift+click uses it to build a take-and-stop order. Releasing Shift or
        /// clicking while flat sets it back to 0. CellFormatting marks this price in an empty stop
        /// cell.
        /// </summary>
        Decimal DownStopLimitPrice = 0;

        /// <summary>
        /// Guards only _CurrentSecurity. With NoRecursion, entering the lock again on a thread that
        /// already holds it throws. The getter and setter each enter it once and hold it only for
        /// the field access.
        /// </summary>
        private readonly ReaderWriterLockSlim _CurrentSecurityLock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);

        /// <summary>
        /// Snapshot of the connector's active orders for the current security. UpdateActiveOrders
        /// rebuilds it and PrepareData reads it, both while locked on the list object itself, so a
        /// reader never sees a half-filled list.
        /// </summary>
        List<IOrder> ActiveOrders = new List<IOrder>();

        /// <summary>
        /// Same snapshot scheme as ActiveOrders, but for stop orders, rebuilt by
        /// UpdateActiveStopOrders and read by PrepareData under a lock on this list.
        /// </summary>
        List<IStopOrder> ActiveStopOrders = new List<IStopOrder>();

        /// <summary>
        /// Backing field for AltKeyIsDown, which only stores the value. In CellMouseDown it selects
        /// the take-profit branch on the stop column.
        /// </summary>
        private bool _AltKeyIsDown = false;

        /// <summary>
        /// Backing field for ControlKeyIsDown. When the key is released, the property setter calls
        /// RefreshData and repaints the grid, so the ladder leaves its frozen-price mode and
        /// re-centres.
        /// </summary>
        private bool _ControlKeyIsDown = false;

        /// <summary>
        /// Backing field for ShiftKeyIsDown. When the key is released, the setter clears
        /// DownStopLimitPrice and resets the current grid item, so a half-made Shift pair is
        /// dropped.
        /// </summary>
        private bool _ShiftKeyIsDown = false;

        /// <summary>
        /// Owns the Securities list bound to SecuritiesBindingSource. It is reloaded when it
        /// reports a list change and saved in FormClosing.
        /// </summary>
        SecuritiesHelper SecuritiesHelper;

        /// <summary>
        /// Current security behind the lock. It stays null until the binding source reaches a valid
        /// position or RestoreSelectedPosition finds an item.
        /// </summary>
        private ISecInfo _CurrentSecurity = null;

        /// <summary>
        /// Set as the last step of FormClosing. From then on both Invoke overloads drop every
        /// delegate they are given.
        /// </summary>
        bool FormIsClosing = false;

        /// <summary>
        /// Shared by both error handlers, so a message box raised by either one blocks new boxes
        /// from the other.
        /// </summary>
        bool error_message_shown = false;

        /// <summary>
        /// The only settings window; null while none is open. ConfigButton_Click activates the open
        /// one instead of creating a second, and Cform_FormClosed sets it back to null.
        /// </summary>
        ConfigForm cform = null;

        public MainForm()
        {
            // Must run first, because every line below touches controls and binding sources that
            // InitializeComponent creates.
            InitializeComponent();

            // Connector events are hooked here, before MainForm_Load starts the connector, and
            // unhooked in MainForm_FormClosing.
            Scalper.Connector.ConnectorHelper.Connector.StateChanged += Connector_StateChanged;
            Scalper.Connector.ConnectorHelper.Connector.TerminalConnectionStateChanged += Connector_TerminalConnectionStateChanged;
            Scalper.Connector.ConnectorHelper.Connector.ErrorException += Connector_ErrorException;
            Scalper.Connector.ConnectorHelper.Connector.Error += Connector_Error;
            Scalper.Connector.ConnectorHelper.Connector.OnQuote += Connector_OnQuote;
            Scalper.Connector.ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            Scalper.Connector.ConnectorHelper.Connector.OnStopOrder += Connector_OnStopOrder;
            Scalper.Connector.ConnectorHelper.Connector.CompleteAdding += Connector_CompleteAdding;
            // Hooked before DataSource is assigned, so assigning the list already raises
            // ListChanged and builds the securities menu.
            SecuritiesBindingSource.ListChanged += SecuritiesBindingSource_ListChanged;
            SecuritiesBindingSource.PositionChanged += SecuritiesBindingSource_PositionChanged;
            Scalper.Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;
            Scalper.Components.Authorization.NewVersionAvailable += Authorization_NewVersionAvailable;

            //подгружаем список 
            SecuritiesHelper = new SecuritiesHelper(true);
            // When the helper reports a changed list, the list is reloaded and the previous
            // selection is found again by SecCode through RestoreSelectedPosition.
            SecuritiesHelper.SecuritiesListChanged += (s, e) =>
            {
                SecuritiesHelper.Reload();
                RestoreSelectedPosition();
            };
            // The same list is read by Securities_DGV_RowPostPaint and
            // Securities_DGV_CellToolTipTextNeeded only when it implements IList<SecInfo>; for any
            // other list type those handlers return early.
            SecuritiesBindingSource.DataSource = SecuritiesHelper.Securities;
            // the instrument selected at the last exit, the first when it is gone
            SecuritiesBindingSource.Position = Math.Max(0, SecuritiesHelper.Securities.ToList().FindIndex(a => a.SecCode == Settings.Default.SelectedSecurity));

            //инициализация таблицы котировок
            foreach (DataGridViewColumn dgv_col in DOM_DataGridView.Columns)
            {
                // Keeps every column InitializeComponent created. SetColumnsViewMode clears the
                // grid's collection and re-adds only the subset for the chosen mode, so without
                // this copy the unused columns would be lost for a later mode switch.
                Columns.Add(dgv_col);
            }
            // Created before SetColumnsViewMode, which restores or records the column state
            // through it.
            DGVColumnSelector = new DataGridViewColumnSelector(DOM_DataGridView);
            SetColumnsViewMode();
            DOM_DataGridView.RowTemplate.Height = Settings.Default.DOMRowsHeight;
            FormHelper.SetDoubleBuffered(DOM_DataGridView);
            // Must run before the grid formats any cell: DOM_DataGridView_CellFormatting indexes
            // CellStyles by key, and a missing key throws KeyNotFoundException.
            SetCellStyles();
            // Binds the ladder to Rows, which is still empty here. ChangeNumberOfRows fills it
            // with DOMRowsNum blank rows in MainForm_Load.
            DGV_BindingSource.DataSource = Rows;

            //применить настройки таблицы котировок
            DOM_DataGridView.RowsDefaultCellStyle.Font = Settings.Default.DOMFont;
            // Cell borders follow DOMShowGrid: Single when set, None otherwise. The same rule is
            // reapplied when the setting changes.
            DOM_DataGridView.CellBorderStyle = Settings.Default.DOMShowGrid == true ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;

            //применить настройки таблицы инструментов
            Securities_DGV.RowsDefaultCellStyle.Font = Settings.Default.DOMFont;
            Securities_DGV.RowTemplate.Height = Settings.Default.DOMRowsHeight;

            //видимость панели таблицы инструментов
            Main_SplitContainer.Panel1Collapsed = Settings.Default.SecuritiesPanelVisible == false ? true : false;
            // Keeps the menu check mark in step with the saved panel visibility, because the click
            // handler toggles from the check state.
            SecPanelShow_ToolStripMenuItem.Checked = Settings.Default.SecuritiesPanelVisible;
            //ширина панели таблицы инструментов
            Main_SplitContainer.SplitterDistance = Settings.Default.SecuritiesPanelWidth;
            //поверх всех окон
            TopMost = Settings.Default.DOMOnTop;

            //установка позиции главного окна
            if (Settings.Default.Win_StartPosition.X == -1 && Settings.Default.Win_StartPosition.Y == -1)
            {
                // (-1, -1) is the saved marker for "no position stored", so the window is centred
                // instead.
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                // Pulls the window back inside the virtual screen width. For example, a saved X of
                // 1800 with width 257 on a 1920-pixel screen gives 1800 + 257 = 2057 > 1920, so x
                // becomes 1920 - 257 = 1663.
                int x = Settings.Default.Win_StartPosition.X + Settings.Default.Win_Width <= SystemInformation.VirtualScreen.Width
                    ? Settings.Default.Win_StartPosition.X : SystemInformation.VirtualScreen.Width - Settings.Default.Win_Width;

                // Same clamp as for x, using the saved height and the virtual screen height.
                int y = Settings.Default.Win_StartPosition.Y + Settings.Default.Win_Height <= SystemInformation.VirtualScreen.Height
                    ? Settings.Default.Win_StartPosition.Y : SystemInformation.VirtualScreen.Height - Settings.Default.Win_Height;

                // Negative results, such as a window wider than the screen, are raised to 0 on
                // each axis.
                Location = new Point(x > 0 ? x : 0, y > 0 ? y : 0);
            }

            // Builds the "Количество строк" submenu with the check mark on the saved row count.
            CreateRowsList();
        }

        private void Connector_TerminalConnectionStateChanged()
        {
            // Passes the terminal's current connection flag along; SetServerState moves the work
            // onto the form through Invoke.
            SetServerState(ConnectorHelper.Connector.IsTerminalConnected);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Published only here, so other code sees a non-null Instance only after the form has
            // loaded.
            Instance = this;
            // Started after the constructor has hooked every connector event, so no early
            // callbacks are missed.
            ConnectorHelper.Connector.Start();
            // The constructor may already have set CurrentSecurity through PositionChanged; this
            // call selects it again by SecCode and redraws.
            RestoreSelectedPosition();
            Size = new Size(Settings.Default.Win_Width, Settings.Default.Win_Height); //размер главного окна я меняю при выборе инструмента, поэтому здесь устанавливаю его правильный размер
            RestoreFlowLayoutPanelState();
            // Rows is empty on the first call, so this adds DOMRowsNum blank rows that DataUpdate
            // later fills in place.
            ChangeNumberOfRows();
            foreach (DataGridViewCell cell in DOM_DataGridView.SelectedCells) //убираю выделение ячеек таблицы котировок
            {
                cell.Selected = false;
            }

            // The update check runs only when CheckUpdate is enabled; a result comes back through
            // Authorization_NewVersionAvailable.
            if (Settings.Default.CheckUpdate)
                Authorization.CheckUpdateAsync();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every connector and Authorization handler is unhooked before the state is saved, so
            // no callbacks reach a closing form.
            ConnectorHelper.Connector.StateChanged -= Connector_StateChanged;
            ConnectorHelper.Connector.TerminalConnectionStateChanged -= Connector_TerminalConnectionStateChanged;
            ConnectorHelper.Connector.Error -= Connector_Error;
            ConnectorHelper.Connector.ErrorException -= Connector_ErrorException;
            ConnectorHelper.Connector.OnQuote -= Connector_OnQuote;
            ConnectorHelper.Connector.OnOrder -= Connector_OnOrder;
            ConnectorHelper.Connector.OnStopOrder -= Connector_OnStopOrder;
            ConnectorHelper.Connector.CompleteAdding -= Connector_CompleteAdding;
            Authorization.NewVersionAvailable -= Authorization_NewVersionAvailable;

            // Only a real security is saved; with an empty list Current is not an ISecInfo and the
            // old setting is kept.
            if (SecuritiesBindingSource.Current is ISecInfo item)
                Scalper.Properties.Settings.Default.SelectedSecurity = item.SecCode;

            Scalper.Properties.Settings.Default.Win_Width = Size.Width;
            Scalper.Properties.Settings.Default.Win_Height = Size.Height;
            Scalper.Properties.Settings.Default.Win_StartPosition = Location;
            // When no selector exists, an empty collection is stored. SetColumnsViewMode then
            // treats it as a count mismatch and applies the default layout.
            Scalper.Properties.Settings.Default.WinDOMColumnsState = DGVColumnSelector != null ? DGVColumnSelector.GetColumnState() : new System.Collections.Specialized.StringCollection();

            Scalper.Properties.Settings.Default.SecuritiesPanelVisible = !Main_SplitContainer.Panel1Collapsed;
            // Stores the splitter width so the constructor can restore it through
            // SecuritiesPanelWidth.
            Scalper.Properties.Settings.Default.SecuritiesPanelWidth = Main_SplitContainer.SplitterDistance;

            // Settings are saved first, then the securities list.
            Scalper.Properties.Settings.Default.Save(); //настройки
            SecuritiesHelper.Save(true);
            // Set last, so Invoke still works during the steps above and drops everything
            // afterwards.
            FormIsClosing = true;
        }

        /// <summary>
        /// Hides Control.Invoke(Delegate) for calls made through MainForm. Nothing is returned, and
        /// the delegate is passed to TryBeginInvoke only while the form is not closing.
        /// </summary>
        public new void Invoke(Delegate method)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method);
        }

        /// <summary>
        /// Overload with arguments; it follows the same closing rule as the one above.
        /// </summary>
        public void Invoke(Delegate method, params object[] args)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method, args);
        }

        /// <summary>
        /// Logging happens inside the delegate, so errors raised after FormIsClosing is set are
        /// neither logged nor shown.
        /// </summary>
        private void Connector_Error(object sender, global::Connector.ErrorEventArgs e)
        {
            Invoke(new Action(() =>
            {
                LogHelper.Error(e.ErrorMessage);

                // error_message_shown lets only one message box show at a time. Errors raised while
                // one is open are logged but not shown.
                if (error_message_shown == false)
                {
                    error_message_shown = true;
                    // MessageBox.Show is modal and returns only when the user dismisses it; the
                    // flag is cleared after that.
                    MessageBox.Show(this, e.ErrorMessage, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    error_message_shown = false;
                }
            }));
        }

        /// <summary>
        /// Same flow as Connector_Error, but it logs the exception with its stack. It shares
        /// error_message_shown, so at most one box from either handler is open.
        /// </summary>
        private void Connector_ErrorException(object sender, global::Connector.ExceptionEventArgs e)
        {
            Invoke(new Action(() =>
            {
                LogHelper.ErrorException(e.Exception.Message, e.Exception);

                if (error_message_shown == false)
                {
                    error_message_shown = true;
                    MessageBox.Show(this, e.Exception.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    error_message_shown = false;
                }
            }));
        }

        private void Authorization_NewVersionAvailable(object sender, NewVersionEventArgs e)
        {
            // The version info from the event is passed straight to the download dialog.
            DownloadNewVersion(e.VersionInfo);
        }

        private void DownloadNewVersion(Scalper.Components.LastVersion VersionInfo)
        {
            // The dialog is modal, owned by this form, and inherits TopMost so it is not hidden
            // behind an always-on-top main window.
            Invoke(new Action(() =>
            {
                using (Form DownloadForm = new DownloadForm(VersionInfo))
                {
                    DownloadForm.Owner = this;
                    DownloadForm.TopMost = this.TopMost;
                    DownloadForm.StartPosition = FormStartPosition.CenterScreen;
                    DownloadForm.ShowDialog();
                }
            }));
        }

        /// <summary>
        /// Matches by SecCode rather than by reference, so the selection holds even when the list
        /// contains other instances than CurrentSecurity. If the code is gone, it falls back to the
        /// first item; with no items, CurrentSecurity becomes null.
        /// </summary>
        private void RestoreSelectedPosition()
        {
            if (CurrentSecurity != null)
            {
                SecInfo sec_info = SecuritiesHelper.Securities.FirstOrDefault(a => a.SecCode == CurrentSecurity.SecCode);
                if (sec_info != null)
                {
                    // Changing Position raises PositionChanged, which resubscribes quotes. If the
                    // index is unchanged no event fires, so the next line assigns CurrentSecurity
                    // directly.
                    SecuritiesBindingSource.Position = SecuritiesHelper.Securities.IndexOf(sec_info);
                    CurrentSecurity = sec_info;
                }
                else
                {
                    // The saved code is no longer in the list, so the first security is taken;
                    // with an empty list this is null and the position is left alone.
                    CurrentSecurity = SecuritiesHelper.Securities.FirstOrDefault();
                    if (CurrentSecurity != null)
                        SecuritiesBindingSource.Position = 0;
                }
            }
            else if (SecuritiesBindingSource.Count > 0)
            {
                // Nothing was selected yet but the list has items, so the first one is selected.
                SecuritiesBindingSource.Position = 0;
            }
            // Redraws the ladder from the terminal's current book for whatever security is now
            // current.
            RefreshData();
        }

        private void Connector_CompleteAdding()
        {
            // Refreshes the status icons and reloads both order lists after the connector has
            // finished adding its data.
            SetConnectionState(ConnectorHelper.Connector.ConnectorState);
            UpdateActiveOrders();
            UpdateActiveStopOrders();
            // The module worker is started here, after the orders have been loaded.
            ModulesManager.StartWorker();
            Invoke(new Action(() =>
            {
                if (CurrentSecurity != null)
                    PriceNumericUpDown.Value = ConnectorHelper.Connector.getParam<decimal>(CurrentSecurity.ClassCode, CurrentSecurity.SecCode, SecurityParams.LAST);
                // Passing false makes the bound controls reread their values without reloading the
                // list's property metadata.
                SecuritiesBindingSource.ResetBindings(false);
            }));
        }

        private void Connector_OnOrder(IOrder order, bool is_new)
        {
            Invoke(new Action(() =>
            {
                ISecInfo item = CurrentSecurity;
                // Orders for another security, class, account or client code are ignored, so only
                // the current ladder's order list is rebuilt.
                if (item != null && item.SecCode == order.SecCode && item.ClassCode == order.ClassCode && order.Account == item.Account && order.ClientCode == item.ClientCode)
                {
                    UpdateActiveOrders();
                }
            }));
        }

        private void Connector_OnStopOrder(IStopOrder order, bool is_new)
        {
            Invoke(new Action(() =>
            {
                ISecInfo item = CurrentSecurity;
                // Stop orders are matched on the codes of item.Security, so a security without
                // loaded Security data never triggers a reload.
                if (item != null && item.Security != null && item.Security.SecCode == order.SecCode && item.Security.ClassCode == order.ClassCode && order.Account == item.Account && order.ClientCode == item.ClientCode)
                {
                    UpdateActiveStopOrders();
                }
            }));
        }

        private void UpdateActiveOrders()
        {
            // The whole list is replaced under its own lock. PrepareData, which Connector_OnQuote
            // calls outside Invoke, reads it under the same lock.
            Invoke(new Action(() =>
            {
                ISecInfo item = CurrentSecurity;
                if (item != null)
                {
                    lock (ActiveOrders)
                    {
                        ActiveOrders.Clear();
                        IOrder[] orders = ConnectorHelper.Connector.getActiveOrders(item);
                        // An empty array leaves ActiveOrders empty, so PrepareData adds no
                        // own-volume rows.
                        if (orders.Length != 0) ActiveOrders.AddRange(orders);
                    }
                    // Redraws at once so new or cancelled orders show without waiting for the next
                    // quote.
                    RefreshData();
                }
            }));
        }

        private void UpdateActiveStopOrders()
        {
            // Same rebuild as UpdateActiveOrders, using getActiveStopOrders and the
            // ActiveStopOrders lock.
            Invoke(new Action(() =>
            {
                ISecInfo item = CurrentSecurity;
                if (item != null)
                {
                    lock (ActiveStopOrders)
                    {
                        ActiveStopOrders.Clear();
                        IStopOrder[] orders = ConnectorHelper.Connector.getActiveStopOrders(item);
                        if (orders.Length != 0) ActiveStopOrders.AddRange(orders);
                    }
                    RefreshData();
                }
            }));
        }

        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Maps each changed setting name to the smallest refresh it needs: a column rebuild, a
            // data redraw, a style rebuild or a layout change. Names without a case are ignored.
            switch (e.PropertyName)
            {
                case "DOMViewMode":
                    SetColumnsViewMode();
                    break;
                case "DOMBuyOnTop":
                case "DOMDisperse":
                    RefreshData();
                    break;
                case "DOMRowsNum":
                    // Resizes Rows first, then refills it, so the new rows receive data at once.
                    ChangeNumberOfRows();
                    RefreshData();
                    break;
                case "DOMAlwaysShowOwnOrders":
                    RefreshData();
                    break;
                case "DOMRowsHeight":
                    // Only rows that already exist get the new height.
                    foreach (DataGridViewRow row in DOM_DataGridView.Rows)
                    {
                        row.Height = Settings.Default.DOMRowsHeight;
                    }
                    break;
                case "DOMFont":
                    DOM_DataGridView.RowsDefaultCellStyle.Font = Settings.Default.DOMFont;
                    Securities_DGV.RowsDefaultCellStyle.Font = Settings.Default.DOMFont;
                    // Styles are rebuilt because each one copies the font when it is created.
                    SetCellStyles();
                    break;
                case "DOMShowGrid":
                    DOM_DataGridView.CellBorderStyle = Settings.Default.DOMShowGrid == true ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
                    Securities_DGV.RowTemplate.Height = Settings.Default.DOMRowsHeight;
                    break;
                case "DOMBuyBackColor":
                case "DOMBuyTextColor":
                case "DOMSellBackColor":
                case "DOMSellTextColor":
                case "DOMSpreadBackColor":
                case "DOMSpreadTextColor":
                case "DOMLargeBuyOrderBackColor":
                case "DOMLargeBuyOrderTextColor":
                case "DOMLargeOrderBold":
                case "DOMLargeSellOrderBackColor":
                case "DOMLargeSellOrderTextColor":
                case "DOMAveragePositionPriceBackColor":
                case "DOMAveragePositionPriceTextColor":
                case "DOMAveragePositionPriceBold":
                    // New colours take effect only after the styles are rebuilt and every row is
                    // reformatted through ResetBindings.
                    SetCellStyles();
                    Rows.ResetBindings();
                    break;
                case "DOMMarkLargeOrders":
                    // Large-order marking is decided in CellFormatting, so a repaint is enough.
                    Rows.ResetBindings();
                    break;
                case "DOMOnTop":
                    TopMost = Settings.Default.DOMOnTop;
                    break;
                case "FlowLayoutPanelState":
                case "FlowLayoutPanelPosition":
                case "FlowLayoutPanelShowLabels":
                    // Panel order, visibility, dock side and label spacing all come from
                    // RestoreFlowLayoutPanelState.
                    RestoreFlowLayoutPanelState();
                    break;
                case "SecuritiesPanelVisible":
                    Main_SplitContainer.Panel1Collapsed = !Settings.Default.SecuritiesPanelVisible;
                    break;
            }
        }

        /// <summary>
        /// Mode 0 shows a five-column ladder with combined volume columns. Any other mode shows
        /// eight columns with buy and sell sides apart. Saved widths and order are applied only
        /// when their count fits the mode.
        /// </summary>
        private void SetColumnsViewMode()
        {
            // Clear only detaches the columns; the column objects stay in Columns for reuse.
            DOM_DataGridView.Columns.Clear();
            // Several columns start hidden in InitializeComponent, so every column is made visible
            // before the mode hides its own.
            Columns.ForEach(a => { a.Visible = true; });
            if (Settings.Default.DOMViewMode == 0)
            {
                // Single throws if a name is missing or repeated; each DataPropertyName appears
                // exactly once among the eleven columns.
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "TOTAL_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "PRICE"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "OWN_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "STOP_VOLUME"));
                // Hides TOTAL_VOLUME, the first column added above.
                DOM_DataGridView.Columns[0].Visible = false;
                // Sets the form width for this layout.
                Width = 220;
            }
            else
            {
                // Resulting order: OWN_SELL, TOTAL_BUY, BUY, PRICE, SELL, TOTAL_SELL, OWN_BUY,
                // STOP, with indexes 1 and 5 hidden below.
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "OWN_SELL_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "TOTAL_BUY_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "BUY_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "PRICE"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "SELL_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "TOTAL_SELL_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "OWN_BUY_VOLUME"));
                DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "STOP_VOLUME"));
                DOM_DataGridView.Columns[1].Visible = false;
                DOM_DataGridView.Columns[5].Visible = false;
                // Sets the form width for the wider layout.
                Width = 320;
            }

            //восстановление порядка отображения и ширины столбцов
            if (Settings.Default.WinDOMColumnsState != null)
            {
                // A saved state is used only if its entry count matches the mode: 5 for mode 0, 8
                // for mode 1. For example, switching from mode 0 to mode 1 with 5 saved entries
                // falls through to the defaults.
                if ((Settings.Default.DOMViewMode == 0 && Settings.Default.WinDOMColumnsState.Count == 5) || (Settings.Default.DOMViewMode == 1 && Settings.Default.WinDOMColumnsState.Count == 8))
                {
                    DGVColumnSelector.RestoreColumnState(Settings.Default.WinDOMColumnsState);
                    // Returning here keeps the restored layout and skips the default reset below.
                    return;
                }
            }

            // Default layout: display order follows the order the columns were added, and every
            // column is 50 px wide.
            int dindex = 0;
            foreach (DataGridViewColumn col in DOM_DataGridView.Columns)
            {
                col.DisplayIndex = dindex;
                col.Width = 50;
                dindex++;
            }
            // The default layout is saved at once, so the next start finds a state whose count
            // matches this mode.
            Settings.Default.WinDOMColumnsState = DGVColumnSelector != null ? DGVColumnSelector.GetColumnState() : new System.Collections.Specialized.StringCollection();
        }

        /// <summary>
        /// Hot-key actions fire on key release, not on press. Modifier tracking is updated before
        /// the hot-key lookup.
        /// </summary>
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey) ControlKeyIsDown = false;
            if (e.KeyCode == Keys.ShiftKey) ShiftKeyIsDown = false;
            // Alt is taken from the event's modifier flags on every key, so it is cleared by any
            // key released without Alt.
            AltKeyIsDown = e.Alt;

            // The first hot key whose key code and exact modifier set both match wins; with no
            // match nothing happens.
            Hkey hkey = HotKeysHelper.HKeys.FirstOrDefault(a => a.KeyCode == e.KeyCode && a.Modifier == e.Modifiers);
            // Every action needs a selected security. Without one, even the instrument-switching
            // keys do nothing.
            if (SecuritiesBindingSource.Current is ISecInfo item && hkey != null)
            {
                // Ids 0 to 3 send orders sized by the quantity box, 9 and 10 use the security's
                // Lots, and unknown ids are ignored.
                switch (hkey.Id)
                {
                    case 0: //купить по рыночной цене
                        // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves
                        // going to the even value.
                        TradeHelper.MarketDeal(item, Operation.Buy, Convert.ToInt32(QuantityNumericUpDown.Value));
                        break;
                    case 1: //продать по рыночной цене
                        TradeHelper.MarketDeal(item, Operation.Sell, Convert.ToInt32(QuantityNumericUpDown.Value));
                        break;
                    case 2: // купить по лучшей цене
                        TradeHelper.BestDeal(item, Operation.Buy, Convert.ToInt32(QuantityNumericUpDown.Value));
                        break;
                    case 3: // продать по лучшей цене
                        TradeHelper.BestDeal(item, Operation.Sell, Convert.ToInt32(QuantityNumericUpDown.Value));
                        break;
                    case 4: //закрыть всё
                        TradeHelper.ClosePosition(item, TransOwner.Manual, "форма, команда закрыть всё");
                        break;
                    case 5: //снять все заявки
                        ConnectorHelper.Connector.KillAllOrders(item);
                        break;
                    case 6: //снять все стоп-заявки
                        ConnectorHelper.Connector.KillAllStopOrders(item);
                        break;
                    case 7: //предыдущий инструмент
                        // Stops at the first security; there is no wrap-around.
                        if (SecuritiesBindingSource.Position > 0)
                            SecuritiesBindingSource.Position = SecuritiesBindingSource.Position - 1;
                        break;
                    case 8: //следующий инструмент
                        // Stops at the last security; there is no wrap-around.
                        if (SecuritiesBindingSource.Position < SecuritiesBindingSource.Count - 1)
                            SecuritiesBindingSource.Position = SecuritiesBindingSource.Position + 1;
                        break;
                    case 9: //покупать перед крупной
                        // Uses item.Lots, which the quantity box edits through its binding, rather
                        // than reading the box.
                        TradeHelper.FrontBuy(item, item.Lots);
                        break;
                    case 10: //продавать перед крупной
                        TradeHelper.FrontSell(item, item.Lots);
                        break;
                    case 11: //реверс
                        // The reverse command uses the same arguments as the Reverse button and
                        // menu item.
                        TradeHelper.ReversePosition(item, 0, TransOwner.Manual, "форма, команда реверс позиции");
                        break;
                    case 12: //снять всё
                        // Cancels plain orders first, then stop orders, as the "Снять всё" button
                        // does.
                        ConnectorHelper.Connector.KillAllOrders(item);
                        ConnectorHelper.Connector.KillAllStopOrders(item);
                        break;
                }
            }
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees these keys before the focused control.
            if (e.KeyCode == Keys.ControlKey) ControlKeyIsDown = true;
            if (e.KeyCode == Keys.ShiftKey) ShiftKeyIsDown = true;
            AltKeyIsDown = e.Alt;
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            // A key released while the window is inactive never reaches KeyUp, so both flags are
            // reset when focus leaves; their setters also refresh the ladder and drop a pending
            // Shift price.
            ControlKeyIsDown = false;
            ShiftKeyIsDown = false;
        }

        private void Securities_DGV_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true; //отменяет поиск по первой букве
        }

        private void Connector_StateChanged(object sender, ConnectorStateChangedEventArgs e)
        {
            // Passes along only the new state; SetConnectionState does the form-side work.
            SetConnectionState(e.NewState);
        }

        private void SetConnectionState(global::Connector.ConnectorState state)
        {
            Invoke(new Action(() =>
            {
                // Only Connected and Disconnected change data: Connected checks the terminal and
                // resubscribes, and Disconnected clears the ladder. The other two states only
                // change the icon.
                switch (state)
                {
                    case global::Connector.ConnectorState.Connected:
                        ConnectorStatus.Image = Resources.button_blank_green_10;
                        ConnectorStatus.ToolTipText = "Коннектор - подключен";
                        SetServerState(ConnectorHelper.Connector.IsTerminalConnected);
                        // Subscribes quotes again for the current security, since a new connection
                        // has no subscriptions of its own.
                        DOM_ReSubscribe();
                        break;
                    case global::Connector.ConnectorState.Connecting:
                        ConnectorStatus.Image = Resources.button_blank_yellow_10;
                        ConnectorStatus.ToolTipText = "Коннектор - идет подключение";
                        break;
                    case global::Connector.ConnectorState.Disconnected:
                        ConnectorStatus.Image = Resources.button_blank_red_10;
                        ConnectorStatus.ToolTipText = "Коннектор - отключен";
                        SetServerState(false);
                        // Blanks every row but keeps the row count.
                        ClearData();
                        break;
                    case global::Connector.ConnectorState.Disconnecting:
                        ConnectorStatus.Image = Resources.button_blank_gray_10;
                        ConnectorStatus.ToolTipText = "Коннектор - отключение";
                        break;
                }

            }));
        }

        private void SetServerState(bool isConnected)
        {
            Invoke(new Action(() =>
            {
                // Green icon when connected. When not connected, the icon turns red and the ladder
                // is cleared, so old quotes are not left on screen.
                if (isConnected)
                {
                    ServerStatus.Image = Resources.button_blank_green_10;
                    ServerStatus.ToolTipText = "Подключен к серверу QUIK";
                }
                else
                {
                    ServerStatus.Image = Resources.button_blank_red_10;
                    ServerStatus.ToolTipText = "Отсутствует подключение к серверу QUIK";
                    ClearData();
                }
            }));
        }

        private void CreateRowsList()
        {
            // Fixed row-count choices for the submenu. Each item keeps its number in Tag for
            // RowsNumberChanged; if the saved count is not in this list, no item is checked.
            var rowsArray = new[] { 10, 16, 20, 22, 26, 30, 36, 40, 46, 50, 60, 80, 100 };
            foreach (var number in rowsArray)
            {
                ToolStripMenuItem opMenuItem = new ToolStripMenuItem()
                {
                    Tag = number,
                    Text = number.ToString()
                };
                opMenuItem.Click += RowsNumberChanged;
                if (number == Settings.Default.DOMRowsNum)
                {
                    opMenuItem.Image = Resources.yes;
                    opMenuItem.ImageScaling = ToolStripItemImageScaling.None;
                }
                LinesMenuItem.DropDown.Items.Add(opMenuItem);
            }
        }

        private void RowsNumberChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Setting DOMRowsNum raises the settings PropertyChanged event, so
            // Default_PropertyChanged resizes and refills the rows.
            Settings.Default.DOMRowsNum = Convert.ToInt32(item.Text);
            Settings.Default.Save();
            foreach (ToolStripMenuItem menu_item in LinesMenuItem.DropDown.Items)
            {
                // Depends on every submenu item being a ToolStripMenuItem with an int Tag, which
                // is how CreateRowsList builds them.
                if ((int)menu_item.Tag == Settings.Default.DOMRowsNum)
                {
                    menu_item.Image = Resources.yes;
                    menu_item.ImageScaling = ToolStripItemImageScaling.None;
                }
                else
                {
                    menu_item.Image = null;
                }
            }
        }

        private void ChangeNumberOfRows()
        {
            // Adds blank rows at the end or removes rows from the start until the count equals
            // DOMRowsNum. For example, going from 20 to 16 removes 4 rows at the top. The next
            // DataUpdate refills the rows in place.
            if (Rows.Count < Settings.Default.DOMRowsNum)
            {
                var rows_to_add = Settings.Default.DOMRowsNum - Rows.Count;
                for (int i = 0; i < rows_to_add; i++)
                {
                    Rows.Add(new DGV_Row());
                }
            }
            else if (Rows.Count > Settings.Default.DOMRowsNum)
            {
                var rows_to_remove = Rows.Count - Settings.Default.DOMRowsNum;
                for (int i = 0; i < rows_to_remove; i++)
                {
                    Rows.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Builds the named styles CellFormatting picks from: Default, ClickedCell, DefBuy,
        /// DefSell, DefSpread, AveragePositionPrice, LargeBuy and LargeSell. Each one except
        /// Default starts as a copy of the grid's default style, and existing keys are overwritten
        /// so the method can run again.
        /// </summary>
        private void SetCellStyles()
        {
            //стиль по умолчанию
            if (CellStyles.ContainsKey("Default"))
            {
                // Stores the grid's own DefaultCellStyle object, not a copy.
                CellStyles["Default"] = DOM_DataGridView.DefaultCellStyle;
            }
            else
            {
                CellStyles.Add("Default", DOM_DataGridView.DefaultCellStyle);
            }

            //стиль для отображения ячейки с текстом по которой кликнули
            var cellClickStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            cellClickStyle.BackColor = Color.LemonChiffon;
            // Selection colours equal the normal colours here and in the styles below, so a
            // selected cell looks the same as an unselected one.
            cellClickStyle.SelectionBackColor = Color.LemonChiffon;
            cellClickStyle.ForeColor = SystemColors.WindowText;
            cellClickStyle.SelectionForeColor = SystemColors.WindowText;
            cellClickStyle.Font = Settings.Default.DOMFont;
            if (CellStyles.ContainsKey("ClickedCell"))
            {
                CellStyles["ClickedCell"] = cellClickStyle;
            }
            else
            {
                CellStyles.Add("ClickedCell", cellClickStyle);
            }

            //стиль по умолчанию для покупки
            var defBuyStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            defBuyStyle.BackColor = Settings.Default.DOMBuyBackColor;
            defBuyStyle.SelectionBackColor = Settings.Default.DOMBuyBackColor;
            defBuyStyle.ForeColor = Settings.Default.DOMBuyTextColor;
            defBuyStyle.SelectionForeColor = Settings.Default.DOMBuyTextColor;
            defBuyStyle.Font = Settings.Default.DOMFont;
            if (CellStyles.ContainsKey("DefBuy"))
            {
                CellStyles["DefBuy"] = defBuyStyle;
            }
            else
            {
                CellStyles.Add("DefBuy", defBuyStyle);
            }

            //стиль по умолчанию для продажи
            var defSellStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            defSellStyle.BackColor = Settings.Default.DOMSellBackColor;
            defSellStyle.SelectionBackColor = Settings.Default.DOMSellBackColor;
            defSellStyle.ForeColor = Settings.Default.DOMSellTextColor;
            defSellStyle.SelectionForeColor = Settings.Default.DOMSellTextColor;
            defSellStyle.Font = Settings.Default.DOMFont;
            if (CellStyles.ContainsKey("DefSell"))
            {
                CellStyles["DefSell"] = defSellStyle;
            }
            else
            {
                CellStyles.Add("DefSell", defSellStyle);
            }

            //стиль по умолчанию для разрыва между покупкой и продажей
            var defSpreadStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            defSpreadStyle.BackColor = Settings.Default.DOMSpreadBackColor;
            defSpreadStyle.SelectionBackColor = Settings.Default.DOMSpreadBackColor;
            defSpreadStyle.ForeColor = Settings.Default.DOMSpreadTextColor;
            defSpreadStyle.SelectionForeColor = Settings.Default.DOMSpreadTextColor;
            defSpreadStyle.Font = Settings.Default.DOMFont;
            if (CellStyles.ContainsKey("DefSpread"))
            {
                CellStyles["DefSpread"] = defSpreadStyle;
            }
            else
            {
                CellStyles.Add("DefSpread", defSpreadStyle);
            }

            //стиль для цены средней позиции
            var avPosPriceStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            avPosPriceStyle.BackColor = Settings.Default.DOMAveragePositionPriceBackColor;
            avPosPriceStyle.SelectionBackColor = Settings.Default.DOMAveragePositionPriceBackColor;
            avPosPriceStyle.ForeColor = Settings.Default.DOMAveragePositionPriceTextColor;
            avPosPriceStyle.SelectionForeColor = Settings.Default.DOMAveragePositionPriceTextColor;
            avPosPriceStyle.Font = Settings.Default.DOMFont;
            if (Settings.Default.DOMAveragePositionPriceBold)
                avPosPriceStyle.Font = new Font(avPosPriceStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("AveragePositionPrice"))
            {
                CellStyles["AveragePositionPrice"] = avPosPriceStyle;
            }
            else
            {
                CellStyles.Add("AveragePositionPrice", avPosPriceStyle);
            }

            //стиль для покупки на крупном объеме
            var largeBuyStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            largeBuyStyle.BackColor = Settings.Default.DOMLargeBuyOrderBackColor;
            largeBuyStyle.SelectionBackColor = Settings.Default.DOMLargeBuyOrderBackColor;
            largeBuyStyle.ForeColor = Settings.Default.DOMLargeBuyOrderTextColor;
            largeBuyStyle.SelectionForeColor = Settings.Default.DOMLargeBuyOrderTextColor;
            // The large-order styles keep the font of the grid's default style rather than
            // DOMFont; it is made bold when DOMLargeOrderBold is set.
            if (Settings.Default.DOMLargeOrderBold)
                largeBuyStyle.Font = new Font(largeBuyStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("LargeBuy"))
            {
                CellStyles["LargeBuy"] = largeBuyStyle;
            }
            else
            {
                CellStyles.Add("LargeBuy", largeBuyStyle);
            }

            //стиль для продажи на крупном объеме
            var largeSellStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle);
            largeSellStyle.BackColor = Settings.Default.DOMLargeSellOrderBackColor;
            largeSellStyle.SelectionBackColor = Settings.Default.DOMLargeSellOrderBackColor;
            largeSellStyle.ForeColor = Settings.Default.DOMLargeSellOrderTextColor;
            largeSellStyle.SelectionForeColor = Settings.Default.DOMLargeSellOrderTextColor;
            if (Settings.Default.DOMLargeOrderBold)
                largeSellStyle.Font = new Font(largeSellStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("LargeSell"))
            {
                CellStyles["LargeSell"] = largeSellStyle;
            }
            else
            {
                CellStyles.Add("LargeSell", largeSellStyle);
            }
        }

        private void DOM_DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // Handles only a grid bound through a BindingSource to an IList<DGV_Row>, which Rows
            // is.
            if (!(dgv?.DataSource is BindingSource bsource && bsource.DataSource is IList<DGV_Row> items))
                return;
            // Header cells and out-of-range indexes keep the grid's own formatting.
            if (e.RowIndex < 0 || e.RowIndex > items.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            var R = items[e.RowIndex];
            string coll = dgv.Columns[e.ColumnIndex].DataPropertyName;
            string format = e.CellStyle.Format;
            string CurName = "Default";

            ISecInfo item = CurrentSecurity;
            // Price decimals follow the security's Scale. For example, Scale 2 gives "F2", so
            // 101.5 shows as "101.50". A zero price gets ";;;", whose empty sections print
            // nothing.
            if (coll == "PRICE" && item != null && item.Security != null)
                format = R.PRICE != 0 ? "F" + item.Security.Scale.ToString() : ";;;";

            // The clicked cell wins over every other style, but only in the same column and at the
            // same price as the click.
            if (CellClickPrice > 0m && CellClickPrice == R.PRICE && CellClickColl == coll)
            {
                e.CellStyle = CellStyles["ClickedCell"];
                e.CellStyle.Format = format;
                return;
            }
            else if (R.ROW_TYPE == RowType.Spread)
                CurName = "DefSpread";
            else if (R.ROW_TYPE == RowType.Buy)
                CurName = "DefBuy";
            else if (R.ROW_TYPE == RowType.Sell)
                CurName = "DefSell";

            // The average position mark on the price column takes precedence over the large-order
            // and side colours.
            if (coll == "PRICE" && Settings.Default.DOMMarkAveragePositionPrice && R.IS_AV_POS_PRICE)
            {
                e.CellStyle = CellStyles["AveragePositionPrice"];
            }
            else if (coll == "PRICE"
                || coll == "VOLUME" || coll == "TOTAL_VOLUME"
                || (coll == "SELL_VOLUME" && R.SELL_VOLUME > 0) || (coll == "BUY_VOLUME" && R.BUY_VOLUME > 0)
                || (coll == "TOTAL_BUY_VOLUME" && R.TOTAL_BUY_VOLUME > 0) || (coll == "TOTAL_SELL_VOLUME" && R.TOTAL_SELL_VOLUME > 0))
            {
                // Volume and price cells are coloured only on rows with both VOLUME and
                // TOTAL_VOLUME above 0, or on spread rows.
                if ((R.VOLUME > 0 && R.TOTAL_VOLUME > 0) || R.ROW_TYPE == RowType.Spread)
                {
                    // A row counts as large when VOLUME is at least the security's LargeOrder.
                    // Spread rows match no case of the switch, so they keep the style they came
                    // with.
                    if (Settings.Default.DOMMarkLargeOrders && item != null && R.VOLUME >= item.LargeOrder)
                    {
                        switch (R.ROW_TYPE)
                        {
                            case RowType.Buy:
                                e.CellStyle = CellStyles["LargeBuy"];
                                break;

                            case RowType.Sell:
                                e.CellStyle = CellStyles["LargeSell"];
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        e.CellStyle = CellStyles[CurName];
                    }
                }
            }
            else if (coll == "OWN_BUY_VOLUME" && R.OWN_BUY_VOLUME > 0)
            {
                e.CellStyle = CellStyles[CurName];
            }
            else if (coll == "OWN_SELL_VOLUME" && R.OWN_SELL_VOLUME > 0)
            {
                e.CellStyle = CellStyles[CurName];
            }
            else if (coll == "OWN_VOLUME" && R.OWN_VOLUME > 0)
            {
                e.CellStyle = CellStyles[CurName];
            }
            else if (coll == "STOP_VOLUME" && R.STOP_VOLUME != 0)
            {
                // The sign of STOP_VOLUME carries the side: below 0 is painted in the sell style,
                // above 0 in the buy style.
                if (R.STOP_VOLUME < 0)
                {
                    e.CellStyle = CellStyles["DefSell"];
                }
                else if (R.STOP_VOLUME > 0)
                {
                    e.CellStyle = CellStyles["DefBuy"];
                }
                else
                {
                    e.CellStyle = CellStyles[CurName];
                }
            }
            else if (coll == "STOP_VOLUME" && R.PRICE > 0 && R.STOP_VOLUME == 0 && R.PRICE == DownStopLimitPrice)
            {
                e.CellStyle = CellStyles["ClickedCell"];
            }

            // Applies the price format, or the column's own format, to whichever style was chosen.
            e.CellStyle.Format = format;
        }

        private void DOM_DataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (e.RowIndex < 0 || e.RowIndex > dgv.Rows.Count - 1)
                return;

            // The line goes under the last row of the upper half. With 20 rows, ceil(20 / 2) - 1 =
            // 9, so it sits below the tenth row; with 21 rows, ceil(10.5) - 1 = 10.
            int index = Convert.ToInt32(Math.Ceiling(dgv.RowCount / 2.0)) - 1;
            // Skipped while Ctrl is held, because DataUpdate then keeps prices fixed per row
            // instead of centring them.
            if (!ControlKeyIsDown && e.RowIndex == index) //если зажат CTRL то не отображать горизонтальную линию
            {
                // The line spans only the visible columns, shifted by the horizontal scroll
                // offset.
                var width = dgv.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - dgv.HorizontalScrollingOffset;
                e.Graphics.DrawLine(Pens.Black, e.RowBounds.Left, e.RowBounds.Bottom - 1, width, e.RowBounds.Bottom - 1);
            }
        }

        private void DOM_ReSubscribe()
        {
            // Reads the binding source directly, so it works even before CurrentSecurity has been
            // updated.
            ISecInfo item = SecuritiesBindingSource.Current as ISecInfo;
            // Every level-2 subscription is dropped first, so only the selected security keeps
            // streaming quotes.
            ConnectorHelper.Connector.UnSubscribeAllL2Quotes(false);
            // Without a connection or a selection nothing is subscribed, and the ladder keeps its
            // last contents.
            if (item != null && ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected)
            {
                ConnectorHelper.Connector.SubscribeL2Quotes(item.ClassCode, item.SecCode);
                UpdateActiveOrders();
                UpdateActiveStopOrders();
                RefreshData();
            }
        }

        private void Connector_OnQuote(Connector.IQuoteL2 quotes)
        {
            ISecInfo item = CurrentSecurity;
            // Quotes for any other class or code are dropped. This path runs PrepareData without
            // Invoke; only DataUpdate and SetSpread move to the form.
            if (item != null && quotes.ClassCode == item.ClassCode && quotes.SecCode == item.SecCode)
                PrepareData(quotes);
        }

        private void RefreshData()
        {
            ISecInfo item = CurrentSecurity;
            // Pulls the terminal's current book so the ladder can be redrawn without waiting for a
            // quote event.
            if (item != null && ConnectorHelper.Connector.IsTerminalConnected)
            {
                Connector.IQuoteL2 quote = ConnectorHelper.Connector.getQuoteLevel2(item.ClassCode, item.SecCode);
                if (quote != null)
                    PrepareData(quote);
            }
        }

        private void PrepareData(Connector.IQuoteL2 DOM_Data)
        {
            ISecInfo item = CurrentSecurity;
            // A missing book, or one with no bids and no offers, blanks the ladder.
            if (DOM_Data == null || (DOM_Data.Bid.Length == 0 && DOM_Data.Offer.Length == 0))
            {
                ClearData();
                return;
            }
            // A zero StepPrice would break the price grid and the average-price rounding below, so
            // nothing is drawn.
            if (!Visible || item == null || item.Security == null || item.Security.StepPrice == 0)
                return;

            List<DGV_Row> bid_list = new List<DGV_Row>();
            List<DGV_Row> offer_list = new List<DGV_Row>();

            // With no bids, the best bid is placed one step below the best offer. For example,
            // offers 100.5 and 101 with step 0.5 give 100.
            decimal best_bid = DOM_Data.Bid.Length != 0 ? DOM_Data.Bid.Max(a => a.Price) : DOM_Data.Offer.Min(a => a.Price) - item.Security.StepPrice;

            // With no offers, the best offer is placed one step above the best bid.
            decimal best_offer = DOM_Data.Offer.Length != 0 ? DOM_Data.Offer.Min(a => a.Price) : best_bid + item.Security.StepPrice;

            // Disperse mode fills every price step, whether or not the book has a level there. For
            // example, 20 rows, best bid 100 and step 0.5 give bids 100, 99.5 down to 95.5;
            // missing levels get quantity 0. SingleOrDefault throws if the book holds two levels
            // at the same price.
            if (Settings.Default.DOMDisperse)
            {
                decimal stepPrice = item.Security.StepPrice;
                for (int i = 0; i < Settings.Default.DOMRowsNum / 2; i++)
                {
                    decimal b_price = best_bid - stepPrice * i;
                    var b_node = DOM_Data.Bid.SingleOrDefault(a => a.Price == b_price);
                    bid_list.Add(new DGV_Row(0, 0, 0, b_node != null ? b_node.Price : b_price, b_node != null ? b_node.Quantity : 0, 0, 0, 0, RowType.Buy, false));

                    decimal o_price = best_offer + stepPrice * i;
                    var o_node = DOM_Data.Offer.SingleOrDefault(a => a.Price == o_price);
                    offer_list.Add(new DGV_Row(1, 0, o_node != null ? o_node.Quantity : 0, o_node != null ? o_node.Price : o_price, 0, 0, 0, 0, RowType.Sell, false));
                }
            }
            else
            {
                // Without disperse, only levels present in the book become rows. Bids pass their
                // quantity as the fifth argument and offers as the third.
                bid_list = DOM_Data.Bid.Select(a => new DGV_Row(0, 0, 0, a.Price, a.Quantity, 0, 0, 0, RowType.Buy, false)).ToList();
                offer_list = DOM_Data.Offer.Select(a => new DGV_Row(0, 0, a.Quantity, a.Price, 0, 0, 0, 0, RowType.Sell, false)).ToList();
            }

            //метка цены средней позиции
            if (Settings.Default.DOMMarkAveragePositionPrice && item.Quantity != 0 && item.EffectivePositionPrice > 0)
            {
                // The average price is floored to the price step. For example, 100.37 with step
                // 0.25 gives floor(401.48) = 401, so the mark is at 100.25.
                decimal avPosPrice = Math.Floor(item.EffectivePositionPrice / item.Security.StepPrice) * item.Security.StepPrice;
                // At or below the best bid the mark goes to the bids, at or above the best offer
                // to the offers, and between them it becomes a spread row kept in the bid list.
                if (avPosPrice <= best_bid)
                {
                    var b_node_avprice = bid_list.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (b_node_avprice != null)
                    {
                        b_node_avprice.IS_AV_POS_PRICE = true;
                    }
                    else
                    {
                        bid_list.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Buy, true));
                    }
                }
                else if (avPosPrice >= best_offer)
                {
                    var o_node_avprice = offer_list.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (o_node_avprice != null)
                    {
                        o_node_avprice.IS_AV_POS_PRICE = true;
                    }
                    else
                    {
                        offer_list.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Sell, true));
                    }
                }
                else
                {
                    var s_node_avprice = bid_list.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (s_node_avprice != null)
                    {
                        s_node_avprice.IS_AV_POS_PRICE = true;
                    }
                    else
                    {
                        bid_list.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Spread, true));
                    }
                }
            }

            lock (ActiveOrders)
            {
                if (ActiveOrders != null && ActiveOrders.Count() > 0)
                {
                    foreach (var ord in ActiveOrders)
                    {
                        // Any operation other than Buy is put on the offer side.
                        if (ord.Operation == Operation.Buy)
                        {
                            // A matching price adds the order's balance to that row; otherwise a
                            // new row is added. For example, a buy order at 99 with balance 3 that
                            // is missing from the book adds a bid row at 99 with own buy volume 3.
                            var b_node = bid_list.SingleOrDefault(a => a.PRICE == ord.Price);
                            if (b_node != null)
                            {
                                b_node.OWN_BUY_VOLUME += ord.Balance;
                            }
                            else
                            {
                                bid_list.Add(new DGV_Row(0, 0, 0, ord.Price, 0, ord.Balance, 0, 0, RowType.Buy, false));
                            }
                        }
                        else
                        {
                            var o_node = offer_list.SingleOrDefault(a => a.PRICE == ord.Price);
                            if (o_node != null)
                            {
                                o_node.OWN_SELL_VOLUME += ord.Balance;
                            }
                            else
                            {
                                offer_list.Add(new DGV_Row(0, ord.Balance, 0, ord.Price, 0, 0, 0, 0, RowType.Sell, false));
                            }
                        }
                    }
                }
            }

            lock (ActiveStopOrders)
            {
                if (ActiveStopOrders != null && ActiveStopOrders.Count() > 0)
                {
                    foreach (var ord in ActiveStopOrders)
                    {
                        // Each stop order can mark two prices: StopPrice on the first pass and
                        // TakePrice on the second. Zero prices are skipped, and a LinkedStop's
                        // take price is never shown.
                        for (int i = 1; i <= 2; i++)
                        {
                            decimal Price = i == 1 ? ord.StopPrice : ord.TakePrice;

                            if (Price == 0) continue;
                            if (!(i == 2 && ord.StopOrderType == StopOrderType.LinkedStop))
                            {
                                // The ladder side is chosen by price against the best bid, not by
                                // the order's operation.
                                if (Price <= best_bid)
                                {
                                    var b_node = bid_list.SingleOrDefault(a => a.PRICE > 0 && a.PRICE == Price);
                                    if (b_node != null)
                                    {
                                        // Volumes at one price add up by absolute value, and the
                                        // sign comes from the order being added: buy positive,
                                        // sell negative. For example, a sell stop of 2 and then a
                                        // buy stop of 3 at 98 give -2 and then (2 + 3) × 1 = 5.
                                        b_node.STOP_VOLUME = (Math.Abs(b_node.STOP_VOLUME) + ord.Quantity) * (ord.Operation == Operation.Buy ? 1 : -1);
                                    }
                                    else
                                    {
                                        bid_list.Add(new DGV_Row(0, 0, 0, Price, 0, 0, 0, ord.Operation == Operation.Buy ? ord.Quantity : ord.Quantity * -1, RowType.Buy, false));
                                    }
                                }
                                else
                                {
                                    var o_node = offer_list.SingleOrDefault(a => a.PRICE > 0 && a.PRICE == Price);
                                    if (o_node != null)
                                    {
                                        o_node.STOP_VOLUME = (Math.Abs(o_node.STOP_VOLUME) + ord.Quantity) * (ord.Operation == Operation.Buy ? 1 : -1);
                                    }
                                    else
                                    {
                                        offer_list.Add(new DGV_Row(0, 0, 0, Price, 0, 0, 0, ord.Operation == Operation.Buy ? ord.Quantity : ord.Quantity * -1, RowType.Sell, false));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //расчет объема покупки
            decimal bid_total_volume = 0;
            // Running totals accumulate from the best price outward. A row with zero volume shows
            // 0 and does not reset the sum. For example, bid volumes 5, 0 and 7 give 5, 0 and 12.
            // The lists keep that order, so rows added for own orders, stop orders and the average
            // price take their place in the ladder.
            bid_list = bid_list.OrderByDescending(a => a.PRICE).ToList();
            bid_list.ForEach(a =>
            {
                a.TOTAL_BUY_VOLUME = a.VOLUME == 0 ? 0 : (bid_total_volume += a.VOLUME);
            });

            //расчет объема продажи
            decimal offer_total_volume = 0;
            // Offers sort upward from the best offer with the same running total; for example,
            // offers 101:4 and 101.5:6 get totals 4 and 10.
            offer_list = offer_list.OrderBy(a => a.PRICE).ToList();
            offer_list.ForEach(a =>
            {
                a.TOTAL_SELL_VOLUME = a.VOLUME == 0 ? 0 : (offer_total_volume += a.VOLUME);
            });

            //when the DOMAlwaysShowOwnOrders setting was enables, we have to check rows where the own order is placed
            //and remove extra ones
            if (!ControlKeyIsDown && Settings.Default.DOMAlwaysShowOwnOrders)
            {
                // Keeps at most half the rows per side. Rows with own volume come first, then rows
                // with stop volume, then prices nearest the spread, and the kept rows are
                // re-sorted by price. With 20 rows, 10 per side remain. Holding Ctrl skips this.
                int rowsCount = Settings.Default.DOMRowsNum / 2;

                bid_list =
                    bid_list.OrderByDescending(a => a.OWN_VOLUME)
                        .ThenByDescending(a => Math.Abs(a.STOP_VOLUME))
                        .ThenByDescending(a => a.PRICE)
                        .Take(rowsCount)
                        .OrderByDescending(a => a.PRICE)
                        .ToList();

                offer_list =
                    offer_list.OrderByDescending(a => a.OWN_VOLUME)
                        .ThenByDescending(a => Math.Abs(a.STOP_VOLUME))
                        .ThenBy(a => a.PRICE)
                        .Take(rowsCount)
                        .OrderBy(a => a.PRICE)
                        .ToList();
            }

            // The lists are passed as arrays, so DataUpdate works on a snapshot taken here.
            DataUpdate(bid_list.ToArray(), offer_list.ToArray(), item.Security.StepPrice);
            // The spread is best offer minus best bid; for example, 100.5 - 100 = 0.5 before
            // Normalize.
            SetSpread(TradeHelper.Normalize(best_offer - best_bid));
        }

        private void DataUpdate(DGV_Row[] Bid, DGV_Row[] Offer, decimal StepPrice)
        {
            Invoke(new Action(() =>
            {
                // While Ctrl is held, every row keeps its price and only takes fresh data for that
                // price, so the ladder stops moving under the mouse.
                if (ControlKeyIsDown)
                {
                    var book_rows = new List<DGV_Row>(Bid);
                    book_rows.AddRange(Offer);
                    // Duplicate prices keep their first row; bids are added before offers, so a
                    // bid row wins.
                    book_rows = book_rows.GroupBy(r => r.PRICE).Select(g => g.First()).ToList();

                    decimal best_bid = Bid.Length != 0 ? Bid.Max(a => a.PRICE) :
                        Offer.Min(a => a.PRICE) - StepPrice;

                    decimal best_offer = Offer.Length != 0 ? Offer.Min(a => a.PRICE) :
                        best_bid + StepPrice;

                    foreach (DGV_Row R in Rows)
                    {
                        int i = Rows.IndexOf(R);
                        DGV_Row r = book_rows.SingleOrDefault(a => a.PRICE == R.PRICE);
                        // A price that is not in the book is typed by where it sits: strictly
                        // between the best prices it is Spread, below the best bid Buy, above the
                        // best offer Sell, and equal to either one Unknown.
                        if (r == null)
                            r = new DGV_Row { PRICE = R.PRICE, ROW_TYPE = R.PRICE > best_bid && R.PRICE < best_offer ? RowType.Spread : R.PRICE < best_bid ? RowType.Buy : R.PRICE > best_offer ? RowType.Sell : RowType.Unknown };

                        // A row is copied and reset only when a field differs, so the grid
                        // repaints just the rows that changed.
                        if (R.TOTAL_BUY_VOLUME != r.TOTAL_BUY_VOLUME
                            || R.BUY_VOLUME != r.BUY_VOLUME
                            || R.OWN_BUY_VOLUME != r.OWN_BUY_VOLUME
                            || R.SELL_VOLUME != r.SELL_VOLUME
                            || R.OWN_SELL_VOLUME != r.OWN_SELL_VOLUME
                            || R.TOTAL_SELL_VOLUME != r.TOTAL_SELL_VOLUME
                            || R.PRICE != r.PRICE
                            || R.STOP_VOLUME != r.STOP_VOLUME
                            || R.ROW_TYPE != r.ROW_TYPE
                            || R.IS_AV_POS_PRICE != r.IS_AV_POS_PRICE)
                        {
                            R.TOTAL_BUY_VOLUME = r.TOTAL_BUY_VOLUME;
                            R.BUY_VOLUME = r.BUY_VOLUME;
                            R.OWN_BUY_VOLUME = r.OWN_BUY_VOLUME;
                            R.SELL_VOLUME = r.SELL_VOLUME;
                            R.OWN_SELL_VOLUME = r.OWN_SELL_VOLUME;
                            R.TOTAL_SELL_VOLUME = r.TOTAL_SELL_VOLUME;
                            R.PRICE = r.PRICE;
                            R.STOP_VOLUME = r.STOP_VOLUME;
                            R.ROW_TYPE = r.ROW_TYPE;
                            R.IS_AV_POS_PRICE = r.IS_AV_POS_PRICE;
                            Rows.ResetItem(i);
                        }
                    }
                }
                else
                {
                    // arr_ob fills the upper half and arr_lb the lower half. With DOMBuyOnTop set,
                    // bids go on top; otherwise offers do.
                    DGV_Row[] arr_ob = Settings.Default.DOMBuyOnTop == true ? Bid : Offer;
                    DGV_Row[] arr_lb = Settings.Default.DOMBuyOnTop == true ? Offer : Bid;

                    var arr_ob_cnt = arr_ob.Count();
                    var arr_lb_cnt = arr_lb.Count();
                    // m is the number of rows in the upper half; with an odd count the extra row
                    // goes to the lower half.
                    var m = Rows.Count / 2;
                    var index = 0;
                    foreach (DGV_Row r in Rows)
                    {
                        // The upper half counts outward from the middle. With 20 rows, row 9 gets
                        // pos 0, the best price of arr_ob, and row 0 gets pos 9. Row 10 gets pos
                        // -1, the best of arr_lb, and row 19 gets pos -10.
                        var pos = m - 1 - index;
                        if (pos >= 0)
                        {
                            // When arr_ob has no entry for this depth, the row is blanked instead.
                            if (arr_ob_cnt - 1 >= pos)
                            {
                                var ind = pos;
                                if (r.TOTAL_BUY_VOLUME != arr_ob[ind].TOTAL_BUY_VOLUME
                                    || r.BUY_VOLUME != arr_ob[ind].BUY_VOLUME
                                    || r.OWN_BUY_VOLUME != arr_ob[ind].OWN_BUY_VOLUME
                                    || r.SELL_VOLUME != arr_ob[ind].SELL_VOLUME
                                    || r.OWN_SELL_VOLUME != arr_ob[ind].OWN_SELL_VOLUME
                                    || r.TOTAL_SELL_VOLUME != arr_ob[ind].TOTAL_SELL_VOLUME
                                    || r.PRICE != arr_ob[ind].PRICE
                                    || r.STOP_VOLUME != arr_ob[ind].STOP_VOLUME
                                    || r.ROW_TYPE != arr_ob[ind].ROW_TYPE
                                    || r.IS_AV_POS_PRICE != arr_ob[ind].IS_AV_POS_PRICE)
                                {
                                    r.TOTAL_BUY_VOLUME = arr_ob[ind].TOTAL_BUY_VOLUME;
                                    r.BUY_VOLUME = arr_ob[ind].BUY_VOLUME;
                                    r.OWN_BUY_VOLUME = arr_ob[ind].OWN_BUY_VOLUME;
                                    r.SELL_VOLUME = arr_ob[ind].SELL_VOLUME;
                                    r.OWN_SELL_VOLUME = arr_ob[ind].OWN_SELL_VOLUME;
                                    r.TOTAL_SELL_VOLUME = arr_ob[ind].TOTAL_SELL_VOLUME;
                                    r.PRICE = arr_ob[ind].PRICE;
                                    r.STOP_VOLUME = arr_ob[ind].STOP_VOLUME;
                                    r.ROW_TYPE = arr_ob[ind].ROW_TYPE;
                                    r.IS_AV_POS_PRICE = arr_ob[ind].IS_AV_POS_PRICE;
                                    Rows.ResetItem(index);
                                }
                            }
                            else
                            {
                                // Rows that are already blank are left untouched, so they are not
                                // reset again on every quote.
                                if (r.TOTAL_BUY_VOLUME != 0
                                    || r.BUY_VOLUME != 0
                                    || r.OWN_BUY_VOLUME != 0
                                    || r.PRICE != 0
                                    || r.SELL_VOLUME != 0
                                    || r.OWN_SELL_VOLUME != 0
                                    || r.TOTAL_SELL_VOLUME != 0
                                    || r.STOP_VOLUME != 0
                                    || r.ROW_TYPE != RowType.Unknown
                                    || r.IS_AV_POS_PRICE)
                                {
                                    r.Clear();
                                    Rows.ResetItem(index);
                                }
                            }
                        }
                        else
                        {
                            // pos -1 maps to index 0, so the row is filled only if arr_lb has at
                            // least |pos| entries.
                            if (arr_lb_cnt >= Math.Abs(pos))
                            {
                                var ind = Math.Abs(pos) - 1;
                                if (r.TOTAL_BUY_VOLUME != arr_lb[ind].TOTAL_BUY_VOLUME
                                    || r.BUY_VOLUME != arr_lb[ind].BUY_VOLUME
                                    || r.OWN_BUY_VOLUME != arr_lb[ind].OWN_BUY_VOLUME
                                    || r.PRICE != arr_lb[ind].PRICE
                                    || r.SELL_VOLUME != arr_lb[ind].SELL_VOLUME
                                    || r.OWN_SELL_VOLUME != arr_lb[ind].OWN_SELL_VOLUME
                                    || r.TOTAL_SELL_VOLUME != arr_lb[ind].TOTAL_SELL_VOLUME
                                    || r.STOP_VOLUME != arr_lb[ind].STOP_VOLUME
                                    || r.ROW_TYPE != arr_lb[ind].ROW_TYPE
                                    || r.IS_AV_POS_PRICE != arr_lb[ind].IS_AV_POS_PRICE)
                                {
                                    r.TOTAL_BUY_VOLUME = arr_lb[ind].TOTAL_BUY_VOLUME;
                                    r.BUY_VOLUME = arr_lb[ind].BUY_VOLUME;
                                    r.OWN_BUY_VOLUME = arr_lb[ind].OWN_BUY_VOLUME;
                                    r.PRICE = arr_lb[ind].PRICE;
                                    r.SELL_VOLUME = arr_lb[ind].SELL_VOLUME;
                                    r.OWN_SELL_VOLUME = arr_lb[ind].OWN_SELL_VOLUME;
                                    r.TOTAL_SELL_VOLUME = arr_lb[ind].TOTAL_SELL_VOLUME;
                                    r.STOP_VOLUME = arr_lb[ind].STOP_VOLUME;
                                    r.ROW_TYPE = arr_lb[ind].ROW_TYPE;
                                    r.IS_AV_POS_PRICE = arr_lb[ind].IS_AV_POS_PRICE;
                                    Rows.ResetItem(index);
                                }
                            }
                            else
                            {
                                if (r.TOTAL_BUY_VOLUME != 0
                                    || r.BUY_VOLUME != 0
                                    || r.OWN_BUY_VOLUME != 0
                                    || r.PRICE != 0
                                    || r.SELL_VOLUME != 0
                                    || r.OWN_SELL_VOLUME != 0
                                    || r.TOTAL_SELL_VOLUME != 0
                                    || r.STOP_VOLUME != 0
                                    || r.ROW_TYPE != RowType.Unknown
                                    || r.IS_AV_POS_PRICE)
                                {
                                    r.Clear();
                                    Rows.ResetItem(index);
                                }
                            }
                        }
                        index++;
                    }
                }
            }));
        }

        private void ClearData()
        {
            // Blanks each row and resets it while keeping the row count, so a later DataUpdate can
            // fill the same objects.
            Invoke(new Action(() =>
            {
                var index = 0;
                foreach (DGV_Row r in Rows)
                {
                    r.Clear();
                    Rows.ResetItem(index);
                    index++;
                }
            }));
        }

        private void SetSpread(decimal spread)
        {
            Invoke(new Action(() =>
            {
                // The spread is shown as the plain decimal string.
                SpreadTextBox.Text = spread.ToString();
            }));
        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // The timer interval is 250 ms, so a click highlight stays on for roughly 250 to 500
            // ms before it is cleared.
            if (CellClickPrice > 0m)
            {
                if (CellClickTime < DateTime.Now.AddMilliseconds(-250))
                {
                    CellClickPrice = 0m;
                    DOM_DataGridView.Refresh();
                }
            }

            ISecInfo item = SecuritiesBindingSource.Current as ISecInfo;
            if (item != null && item.Security != null && ConnectorHelper.Connector.IsTerminalConnected)
            {
                decimal last = ConnectorHelper.Connector.getParam<decimal>(item.ClassCode, item.SecCode, SecurityParams.LAST);
                // The result is in price points per unit, not money: (last - entry) for a long
                // position and the reverse for a short one. It is rounded to the nearest step; for
                // example, long from 100.10 with last 100.37 and step 0.05 gives 0.27 / 0.05 =
                // 5.4, rounded to 5, so 0.25.
                decimal result = item.EffectivePositionPrice != 0 && item.Quantity != 0 ? (last - item.EffectivePositionPrice) * (item.Quantity > 0 ? 1 : -1) : 0;
                if (item.Security.StepPrice != 0 && result != 0)
                    result = Math.Round(result / item.Security.StepPrice, 0) * item.Security.StepPrice;
                string value = result.ToString();
                // Writes only on a change, so TextChanged and its recolouring do not run on every
                // tick.
                if (ResultInPointsTextBox.Text != value)
                    ResultInPointsTextBox.Text = value;
            }
        }

        private void DOM_DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (!(dgv?.DataSource is BindingSource bsource && bsource.DataSource is IList<DGV_Row> items))
                return;
            if (e.RowIndex < 0 || e.RowIndex > items.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            DGV_Row R = items[e.RowIndex];
            string coll = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // Reads the binding source directly rather than CurrentSecurity.
            ISecInfo item = SecuritiesBindingSource.Current as ISecInfo;

            // Orders are sent only for rows with a price, a security with a positive price step,
            // and a connected terminal. Spread and Unknown rows never send orders.
            if (R.PRICE > 0m && item != null && item.Security != null && item.Security.StepPrice > 0m && ConnectorHelper.Connector.IsTerminalConnected)
            {
                if (R.ROW_TYPE == RowType.Buy || R.ROW_TYPE == RowType.Sell)
                {
                    if (coll == "PRICE")
                    {
                        // A left click on a price sends a limit order on the opposite side at that
                        // price: a bid row sells and an offer row buys, using the quantity box.
                        if (e.Button == MouseButtons.Left)
                            ConnectorHelper.Connector.SendOrder(item, (R.ROW_TYPE == RowType.Buy ? Operation.Sell : Operation.Buy), R.PRICE, Convert.ToInt32(QuantityNumericUpDown.Value));
                    }
                    else if (coll == "OWN_VOLUME"
                        || (coll == "OWN_BUY_VOLUME" && R.ROW_TYPE == RowType.Buy)
                        || (coll == "OWN_SELL_VOLUME" && R.ROW_TYPE == RowType.Sell))
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // A left click places a same-side limit at the row price: a bid row
                            // buys and an offer row sells.
                            ConnectorHelper.Connector.SendOrder(item, (R.ROW_TYPE == RowType.Buy ? Operation.Buy : Operation.Sell), R.PRICE, Convert.ToInt32(QuantityNumericUpDown.Value));
                        }
                        else if (e.Button == MouseButtons.Middle)
                        {
                            var oper = R.ROW_TYPE == RowType.Buy ? Operation.Buy : Operation.Sell;
                            // A middle click prices the order one step toward the spread. For
                            // example, a bid row at 100 with step 0.5 buys at 100.5; an offer row
                            // at 101 sells at 100.5.
                            var price = R.PRICE + item.Security.StepPrice * (oper == Operation.Buy ? 1 : -1);
                            ConnectorHelper.Connector.SendOrder(item, oper, price, Convert.ToInt32(QuantityNumericUpDown.Value));
                        }
                        else if (e.Button == MouseButtons.Right)
                        {
                            // A right click fetches the active orders from the connector again and
                            // cancels every one at this price, on either side.
                            IOrder[] ords = ConnectorHelper.Connector.getActiveOrders(item).Where(a => a.Price == R.PRICE).ToArray();
                            foreach (IOrder ord in ords)
                            {
                                ConnectorHelper.Connector.KillOrder(item.Account, item.ClassCode, item.SecCode, ord.OrderNum);
                            }
                        }
                    }
                    else if (coll == "STOP_VOLUME")
                    {
                        if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
                        {
                            // A left click uses the quantity box; a middle click uses the absolute
                            // position size.
                            int quantity = e.Button == MouseButtons.Left ? Convert.ToInt32(QuantityNumericUpDown.Value) : Math.Abs(item.Quantity);
                            decimal last = ConnectorHelper.Connector.getParam<decimal>(item.ClassCode, item.SecCode, SecurityParams.LAST);
                            // Without a last price, no stop order is built.
                            if (last == 0) return;

                            // The first Shift+click only remembers a price. The second one builds
                            // a take-and-stop order around the open position. DownStopLimitPrice
                            // is kept after sending and is cleared when Shift is released.
                            if (ShiftKeyIsDown)
                            {
                                if (DownStopLimitPrice == 0m)
                                {
                                    DownStopLimitPrice = R.PRICE;
                                }
                                else
                                {
                                    // Best prices come from the rows currently shown, not from the
                                    // book, and are 0 when a side is empty.
                                    decimal best_bid =
                                        (from r in items
                                            where r.ROW_TYPE == RowType.Buy
                                            select r.PRICE).DefaultIfEmpty(0).Max();
                                    decimal best_offer =
                                        (from r in items
                                            where r.ROW_TYPE == RowType.Sell
                                            select r.PRICE).DefaultIfEmpty(0).Min();

                                    if (item.Quantity < 0)
                                    {
                                        // For a short position the higher click is the stop and
                                        // the lower one the take, and the order is sent only if
                                        // take < best offer <= stop.
                                        decimal StopPrice = DownStopLimitPrice > R.PRICE ? DownStopLimitPrice : R.PRICE;
                                        decimal TakeProfitPrice = DownStopLimitPrice > R.PRICE ? R.PRICE : DownStopLimitPrice;

                                        if (best_offer > 0 && TakeProfitPrice < best_offer && StopPrice >= best_offer)
                                        {
                                            // The limit price is set beyond the stop by
                                            // StopSpread, which is a percentage of last when
                                            // StopSpreadUnits is 0 and a number of steps
                                            // otherwise.
                                            decimal LimitPrice = StopPrice + (item.StopSpreadUnits == 0 ? TradeHelper.PercentToCurrency(item, last, item.StopSpread) : item.StopSpread * item.Security.StepPrice);
                                            ConnectorHelper.Connector.NewStopOrder(item, StopOrderType.TakeAndStop, Operation.Buy, TransOwner.Manual, string.Empty, LimitPrice, StopPrice, TakeProfitPrice, quantity, true);
                                        }
                                    }
                                    else if (item.Quantity > 0)
                                    {
                                        // For a long position the lower click is the stop and the
                                        // higher one the take. For example, clicks at 99 and 102
                                        // with best bid 100 give stop 99 and take 102, and 2 steps
                                        // of 0.5 put the limit at 98.
                                        decimal StopPrice = DownStopLimitPrice < R.PRICE ? DownStopLimitPrice : R.PRICE;
                                        decimal TakeProfitPrice = DownStopLimitPrice < R.PRICE ? R.PRICE : DownStopLimitPrice;

                                        if (best_bid > 0 && TakeProfitPrice > best_bid && StopPrice <= best_bid)
                                        {
                                            decimal LimitPrice = StopPrice - (item.StopSpreadUnits == 0 ? TradeHelper.PercentToCurrency(item, last, item.StopSpread) : item.StopSpread * item.Security.StepPrice);
                                            ConnectorHelper.Connector.NewStopOrder(item, StopOrderType.TakeAndStop, Operation.Sell, TransOwner.Manual, string.Empty, LimitPrice, StopPrice, TakeProfitPrice, quantity, true);
                                        }
                                    }
                                    else
                                    {
                                        // With no open position there is nothing to protect, so
                                        // the pending first click is dropped.
                                        DownStopLimitPrice = 0m;
                                    }
                                }
                            }
                            else if (AltKeyIsDown)
                            {
                                Operation oper = R.ROW_TYPE == RowType.Buy ? Operation.Buy : Operation.Sell;
                                // Alt+click places a take-profit at the row price on the row's own
                                // side: a bid row buys and an offer row sells.
                                ConnectorHelper.Connector.NewStopOrder(item, StopOrderType.TakeProfit, oper, TransOwner.Manual, string.Empty, 0, 0, R.PRICE, quantity, true);
                            }
                            else
                            {
                                Operation oper = R.ROW_TYPE == RowType.Buy ? Operation.Sell : Operation.Buy;
                                // A plain click places a stop-limit on the opposite side. A bid
                                // row gets a sell stop with its limit below, for example stop 99
                                // with 2 steps of 0.5 giving limit 98; an offer row gets a buy
                                // stop with its limit above.
                                decimal LimitPrice = R.PRICE + (oper == Operation.Sell ? -1 : 1) * (item.StopSpreadUnits == 0 ? TradeHelper.PercentToCurrency(item, last, item.StopSpread) : item.StopSpread * item.Security.StepPrice);
                                ConnectorHelper.Connector.NewStopOrder(item, StopOrderType.StopLimit, oper, TransOwner.Manual, string.Empty, LimitPrice, R.PRICE, 0, quantity, true);
                            }
                        }
                        else if (e.Button == MouseButtons.Right)
                        {
                            // A right click cancels every active stop order whose stop price or
                            // take price equals this row's price.
                            IStopOrder[] ords = ConnectorHelper.Connector.getActiveStopOrders(item).Where(a => a.StopPrice == R.PRICE || a.TakePrice == R.PRICE).ToArray();
                            foreach (IStopOrder ord in ords)
                            {
                                ConnectorHelper.Connector.KillStopOrder(item.Account, item.ClassCode, item.SecCode, ord.OrderNum);
                            }
                        }
                    }
                }
            }

            //устанавливаем цену по которой кликнули (нужно для окраса DOM и для подержки нажатий клавиатуры на активной строке)
            if (R.PRICE > 0m &&
                (e.Button == MouseButtons.Left
                || e.Button == MouseButtons.Middle
                || e.Button == MouseButtons.Right))
            {
                // Recorded even when no order was sent, as long as the row has a price.
                CellClickPrice = R.PRICE;
                CellClickTime = DateTime.Now;
                CellClickColl = coll;
            }
        }

        private void DOM_DataGridView_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            string coll = (sender as DataGridView).Columns[e.ColumnIndex].DataPropertyName;
            if (e.Button == MouseButtons.Left && coll == "PRICE")
            {
                // Flips DOMBuyOnTop. Saving the setting raises PropertyChanged, so the ladder
                // redraws with the sides swapped.
                Settings.Default.DOMBuyOnTop = Settings.Default.DOMBuyOnTop == false ? true : false;
                Settings.Default.Save();
            }
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            // The About dialog is modal and inherits TopMost from this window.
            using (Form AboutForm = new AboutForm())
            {
                AboutForm.Owner = this;
                AboutForm.TopMost = this.TopMost;
                AboutForm.StartPosition = FormStartPosition.CenterParent;
                AboutForm.ShowDialog();
            }
        }

        private void MenuExit_Click(object sender, EventArgs e)
        {
            // Closing goes through MainForm_FormClosing, which saves the window and securities
            // state.
            Close();
        }

        private void SecSelect_MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (sender as ToolStripMenuItem);
            if (item.Tag is ISecInfo)
            {
                // A security that is no longer in the list gives -1, and the selection is left
                // unchanged.
                int position = SecuritiesBindingSource.List.IndexOf(item.Tag as ISecInfo);
                if (position >= 0)
                {
                    SecuritiesBindingSource.Position = position;
                    // Saved at once, so the choice survives even if the program ends without
                    // FormClosing.
                    Scalper.Properties.Settings.Default.SelectedSecurity = (item.Tag as ISecInfo).SecCode;
                    Scalper.Properties.Settings.Default.Save(); //настройки
                }
            }
        }

        /// <summary>
        /// Item changes matter only for the current row: EffectivePositionPrice moves the average
        /// price mark, and each change reaches the controls bound to the row. List resets rebuild
        /// the securities menu and dispose the old items.
        /// </summary>
        private void SecuritiesBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null && e.NewIndex == SecuritiesBindingSource.Position)
            {
                if (e.PropertyDescriptor.Name == "EffectivePositionPrice")
                {
                    RefreshData();
                }
                // Mono does not push a change of the current item to the controls bound to it
                foreach (Binding binding in SecuritiesBindingSource.CurrencyManager.Bindings.Cast<Binding>().Where(b => b.BindingMemberInfo.BindingField == e.PropertyDescriptor.Name))
                    binding.ReadValue();
            }
            else if ((e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.ItemMoved))
            {
                ISecInfo item = SecuritiesBindingSource.Current as ISecInfo;
                // The matching items are copied to an array first, because the loop removes items
                // from the same collection. Items whose Tag is not a security, such as "Таблица"
                // and its separator, stay.
                foreach (ToolStripItem itm in SecMenuItem.DropDownItems.Cast<ToolStripItem>().ToList().Where(a => a.Tag is ISecInfo).ToArray())
                {
                    SecMenuItem.DropDownItems.Remove(itm);
                    itm.Dispose();
                }
                foreach (ISecInfo sec in SecuritiesBindingSource.List)
                {
                    ToolStripMenuItem menu_item = new ToolStripMenuItem(sec.SecCode, null, SecSelect_MenuItem_Click) { Tag = sec };
                    // The current security gets the check image, and every other item has none.
                    if (item != null && object.Equals(item, sec))
                    {
                        menu_item.Image = Resources.yes;
                        menu_item.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    else
                    {
                        menu_item.Image = null;
                    }
                    SecMenuItem.DropDownItems.Add(menu_item);
                }
            }
        }

        private void SecuritiesBindingSource_PositionChanged(object sender, EventArgs e)
        {
            // On a list reset Mono raises this first at position -1 with items in the list, where
            // Current throws, and again at the new position.
            if (SecuritiesBindingSource.Position < 0 && SecuritiesBindingSource.Count > 0)
                return;
            ISecInfo item = SecuritiesBindingSource.Current as ISecInfo;
            if (item != null)
            {
                // LAST must fit the price box range of 0 to 1 000 000 000, or the Value setter
                // throws.
                CurrentSecurity = item;
                PriceNumericUpDown.Value = ConnectorHelper.Connector.getParam<decimal>(item.ClassCode, item.SecCode, SecurityParams.LAST);
            }
            foreach (ISecInfo S in SecuritiesBindingSource.List)
            {
                // Finds the menu item for each security by Equals; SingleOrDefault throws if two
                // items match one security.
                var itm = SecMenuItem.DropDownItems.Cast<ToolStripItem>().Where(a => a.Tag is ISecInfo).SingleOrDefault(a => ((ISecInfo)a.Tag).Equals(S));
                if (itm != null)
                {
                    if (item != null && object.Equals(item, S))
                    {
                        itm.Image = Resources.yes;
                        itm.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    else
                    {
                        itm.Image = null;
                    }
                }
            }
            // Moves the quote subscription and the order lists to the newly selected security.
            DOM_ReSubscribe();
        }

        private void SecPanelShow_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SecPanelShow_ToolStripMenuItem.Checked = !SecPanelShow_ToolStripMenuItem.Checked;
            // Setting the value raises PropertyChanged, and Default_PropertyChanged collapses or
            // shows the panel.
            Scalper.Properties.Settings.Default.SecuritiesPanelVisible = SecPanelShow_ToolStripMenuItem.Checked;
            Scalper.Properties.Settings.Default.Save();
        }

        private void QuantityTextBox_TextChanged(object sender, EventArgs e)
        {
            var item = sender as AdvanceTextBox;

            // Text that does not parse leaves the look unchanged. Otherwise negative text is red,
            // positive green and zero black, with bold for any non-zero value; for example, "-3"
            // shows red and bold.
            if (item != null && decimal.TryParse(item.Text, out var quantity))
            {
                Color color;
                if (quantity < 0)
                    color = Color.Red;
                else if (quantity > 0)
                    color = Color.Green;
                else
                    color = Color.Black;

                // Font and colour are replaced only when the colour changes, so a change between
                // two positive values creates no new Font.
                if (color != item.ForeColor)
                {
                    item.ForeColor = color;
                    item.Font = new Font(item.Font, quantity != 0 ? FontStyle.Bold : FontStyle.Regular);
                }
            }
        }

        private void ResultInPointsTextBox_TextChanged(object sender, EventArgs e)
        {
            var item = sender as AdvanceTextBox;

            // Same colour rule as the quantity box, but the font stays as it is.
            if (item != null && decimal.TryParse(item.Text, out var result))
            {
                Color color;
                if (result < 0)
                    color = Color.Red;
                else if (result > 0)
                    color = Color.Green;
                else
                    color = Color.Black;

                if (color != item.ForeColor)
                {
                    item.ForeColor = color;
                }
            }
        }

        private void Securities_DGV_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // Handles only a list that implements IList<SecInfo>; for any other list type the rows
            // are left unmarked.
            if (!(dgv?.DataSource is BindingSource bsource && bsource.DataSource is IList<SecInfo> items))
                return;
            if (e.RowIndex < 0 || e.RowIndex > items.Count - 1)
                return;
            var item = items[e.RowIndex];
            // The left stripe is blue when automatic stop loss is on and orange otherwise. It is
            // drawn only when one of the three stop-related options is enabled.
            var stop_color = item.AutoStopLossEnabled ? Color.DodgerBlue : Color.DarkOrange;
            using (Brush PositionBrush = new SolidBrush((item.Quantity > 0 ? Color.LimeGreen : Color.Red)), StopBrush = new SolidBrush(stop_color))
            {
                if (item.AutoStopLossEnabled || item.ChangeStopOrderQuantity || item.KillStopOrdersWithoutQuantity)
                    e.Graphics.FillRectangle(StopBrush, e.RowBounds.X, e.RowBounds.Y, 4, e.RowBounds.Height - 1);
                // The right stripe marks an open position: green for long, red for short, none
                // when flat.
                if (item.Quantity != 0)
                    e.Graphics.FillRectangle(PositionBrush, e.RowBounds.X + e.RowBounds.Width - 5, e.RowBounds.Y, 4, e.RowBounds.Height - 1);
            }
        }

        private void Securities_DGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (e.RowIndex < 0 || e.RowIndex > dgv.Rows.Count - 1)
                return;
            // Adds a 3 px left padding to the first column, so the text does not overlap the 4 px
            // stop stripe.
            if (e.ColumnIndex == 0)
                e.CellStyle.Padding = new Padding(3, 0, 0, 0);
        }

        private void Securities_DGV_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (!(dgv?.DataSource is BindingSource bsource && bsource.DataSource is IList<SecInfo> items))
                return;
            if (e.RowIndex < 0 || e.RowIndex > items.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            var R = items[e.RowIndex];
            var coll = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // The name column shows the security code as its tooltip.
            if (coll == "SecName")
                e.ToolTipText = R.SecCode;
        }

        private void UserGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The guide is looked up next to the executable.
            var path = Path.Combine(Application.StartupPath, "UserGuide.pdf");
            if (File.Exists(path))
            {
                try
                {
                    // Opening failures are only logged as warnings and never shown to the user.
                    System.Diagnostics.Process.Start(path);
                }
                catch (Exception ex)
                {
                    LogHelper.WarnException(ex.Message, ex);
                }
            }
            else
            {
                // A missing file is reported in a message box.
                MessageBox.Show(this, string.Format("Ошибка. Файл справки {0} не найден.", Path.GetFileName(path)), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void RestoreFlowLayoutPanelState()
        {
            // Rebuilds the tool panel from FlowLayoutPanelState. Each entry splits on commas into
            // an order field, a control Name and a visibility flag, for example
            // "1,BuyButton,True". Entries are sorted as strings, matched controls are added in
            // that order with TabIndex counting from 1, and unknown names are skipped.
            var old_items = new List<Control>();
            int index;

            foreach (Control control in ToolsFlowLayoutPanel.Controls)
                old_items.Add(control);

            ToolsFlowLayoutPanel.SuspendLayout();
            ToolsFlowLayoutPanel.Controls.Clear();

            index = 1;
            try
            {
                System.Collections.Specialized.StringCollection states = Scalper.Properties.Settings.Default.FlowLayoutPanelState;
                if (states != null)
                {
                    var states_arr = new string[states.Count];
                    states.CopyTo(states_arr, 0);
                    Array.Sort(states_arr);

                    for (int i = 0; i < states_arr.Length; i++)
                    {
                        string[] parts = states_arr[i].Split(',');
                        int.Parse(parts[0]);
                        var element = old_items.SingleOrDefault(x => x.Name == parts[1]);
                        if (element != null)
                        {
                            element.TabIndex = index;
                            index++;
                            element.Visible = bool.Parse(parts[2]);
                            ToolsFlowLayoutPanel.Controls.Add(element);
                            old_items.Remove(element);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WarnException(ex.Message, ex);
            }

            // The panel is docked to the saved side.
            ToolsFlowLayoutPanel.Dock = Scalper.Properties.Settings.Default.FlowLayoutPanelPosition;
            ToolsFlowLayoutPanel.ResumeLayout();

            // Controls not named in the saved state are appended after the others with the
            // following TabIndex values, and their visibility is left as it was.
            foreach (Control control in old_items)
            {
                control.TabIndex = index;
                index++;
                ToolsFlowLayoutPanel.Controls.Add(control);
            }

            // With labels shown, the inner boxes move to x 16 to leave room for the letter label;
            // otherwise they move to x 3.
            if (Scalper.Properties.Settings.Default.FlowLayoutPanelShowLabels == true)
            {
                PriceNumericUpDown.Location = new Point(16, PriceNumericUpDown.Location.Y);
                QuantityNumericUpDown.Location = new Point(16, QuantityNumericUpDown.Location.Y);
                SpreadTextBox.Location = new Point(16, SpreadTextBox.Location.Y);
                QuantityTextBox.Location = new Point(16, QuantityTextBox.Location.Y);
                ResultInPointsTextBox.Location = new Point(16, ResultInPointsTextBox.Location.Y);
            }
            else
            {
                PriceNumericUpDown.Location = new Point(3, PriceNumericUpDown.Location.Y);
                QuantityNumericUpDown.Location = new Point(3, QuantityNumericUpDown.Location.Y);
                SpreadTextBox.Location = new Point(3, SpreadTextBox.Location.Y);
                QuantityTextBox.Location = new Point(3, QuantityTextBox.Location.Y);
                ResultInPointsTextBox.Location = new Point(3, ResultInPointsTextBox.Location.Y);
            }
        }

        private void ConfigButton_Click(object sender, EventArgs e)
        {
            // Only one settings window exists at a time. The hot-key menu item opens tab 3 and
            // every other caller opens tab 0, and the current security position is passed in.
            if (cform == null)
            {
                int tabindex = 0;
                if (sender.Equals(HotKeyToolStripMenuItem))
                    tabindex = 3;
                // создаем экземпляр окна настроек
                cform = new ConfigForm(tabindex, SecuritiesBindingSource.Position);
                {
                    cform.Owner = this;
                    cform.TopMost = this.TopMost;
                    //попытка установить позицию окна параметров справа от главного окна, иначе слева
                    var x = Location.X + this.Width + cform.Width <= SystemInformation.VirtualScreen.Width
                        ? Location.X + this.Width : Location.X - cform.Width >= 0
                        ? Location.X - cform.Width : 0;

                    var y = Location.Y > 0 ? Location.Y : 0;
                    // An x or y of 0 falls back to centring on the owner.
                    if (x == 0 || y == 0)
                    {
                        cform.StartPosition = FormStartPosition.CenterParent;
                    }
                    else
                    {
                        cform.StartPosition = FormStartPosition.Manual;
                        cform.Location = new Point(x, y);
                    }
                    cform.FormClosed += Cform_FormClosed;
                    // Shown without blocking, so the main window stays usable; Cform_FormClosed
                    // cleans up.
                    cform.Show();
                }
                return;
            }
            // An already open window is restored if minimized and then brought to the front.
            if (cform.WindowState == FormWindowState.Minimized)
                cform.WindowState = FormWindowState.Normal;
            cform.Activate();
        }

        private void Cform_FormClosed(object sender, FormClosedEventArgs e)
        {
            ConfigForm f = sender as ConfigForm; //получаем форму
            // Clearing the field lets the next click create a new window; the handler is unhooked
            // and the form disposed.
            cform = null;
            f.FormClosed -= Cform_FormClosed;
            f.Dispose();
        }

        private void KillAllOrdersButton_Click(object sender, EventArgs e)
        {
            // The button and menu commands below act only when a security is selected; otherwise
            // they do nothing.
            if (SecuritiesBindingSource.Current is ISecInfo item)
                ConnectorHelper.Connector.KillAllOrders(item);
        }

        private void KillStopButton_Click(object sender, EventArgs e)
        {
            if (SecuritiesBindingSource.Current is ISecInfo item)
                ConnectorHelper.Connector.KillAllStopOrders(item);
        }

        private void KillAllButton_Click(object sender, EventArgs e)
        {
            if (SecuritiesBindingSource.Current is ISecInfo item)
            {
                // Cancels plain orders first, then stop orders.
                ConnectorHelper.Connector.KillAllOrders(item);
                ConnectorHelper.Connector.KillAllStopOrders(item);
            }
        }

        private void ReverseButton_Click(object sender, EventArgs e)
        {
            // Same arguments as reverse hot key 11.
            if (SecuritiesBindingSource.Current is ISecInfo item)
                TradeHelper.ReversePosition(item, 0, TransOwner.Manual, "форма, команда реверс позиции");
        }

        private void CloseAllButton_Click(object sender, EventArgs e)
        {
            if (SecuritiesBindingSource.Current is ISecInfo item)
                TradeHelper.ClosePosition(item, TransOwner.Manual, "форма, команда закрыть всё");
        }

        private void FrontBuyButton_Click(object sender, EventArgs e)
        {
            // Sized by the security's Lots, like hot keys 9 and 10.
            if (SecuritiesBindingSource.Current is ISecInfo item)
                TradeHelper.FrontBuy(item, item.Lots);
        }

        private void FrontSellButton_Click(object sender, EventArgs e)
        {
            if (SecuritiesBindingSource.Current is ISecInfo item)
                TradeHelper.FrontSell(item, item.Lots);
        }

        private void BuyButton_Click(object sender, EventArgs e)
        {
            // A limit order at the price box value for the quantity box amount.
            if (SecuritiesBindingSource.Current is ISecInfo item)
                ConnectorHelper.Connector.SendOrder(item, Operation.Buy, PriceNumericUpDown.Value, Convert.ToInt32(QuantityNumericUpDown.Value));
        }

        private void SellButton_Click(object sender, EventArgs e)
        {
            // A sell limit with the same price and quantity sources as BuyButton_Click.
            if (SecuritiesBindingSource.Current is ISecInfo item)
                ConnectorHelper.Connector.SendOrder(item, Operation.Sell, PriceNumericUpDown.Value, Convert.ToInt32(QuantityNumericUpDown.Value));
        }
    }
}
