namespace Scalper.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            DOM_DataGridView.Dispose();
            DGV_BindingSource.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.ConnectorStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.ServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.SettingsMenuRoot = new System.Windows.Forms.ToolStripDropDownButton();
            this.SettingsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UserGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SecMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SecPanelShow_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.LinesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.HotKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.TradeMenuRoot = new System.Windows.Forms.ToolStripDropDownButton();
            this.OrdersMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CloseAll_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.Reverse_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.KillAllOrder_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.KillAllStopOrder_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.KillAll_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuantityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Main_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.Securities_DGV = new System.Windows.Forms.DataGridView();
            this.DOM_DataGridView = new System.Windows.Forms.DataGridView();
            this.TOTAL_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OWN_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.STOP_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ToolsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.PricePanel = new System.Windows.Forms.Panel();
            this.PriceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PriceLabel = new System.Windows.Forms.Label();
            this.QuantityPanel = new System.Windows.Forms.Panel();
            this.QuantityLabel = new System.Windows.Forms.Label();
            this.VolumePanel = new System.Windows.Forms.Panel();
            this.VolumeLabel = new System.Windows.Forms.Label();
            this.ResultPositionPanel = new System.Windows.Forms.Panel();
            this.ResultPositionLabel = new System.Windows.Forms.Label();
            this.SpreadPanel = new System.Windows.Forms.Panel();
            this.SpreadLabel = new System.Windows.Forms.Label();
            this.BuyButton = new System.Windows.Forms.Button();
            this.SellButton = new System.Windows.Forms.Button();
            this.FrontBuyButton = new System.Windows.Forms.Button();
            this.FrontSellButton = new System.Windows.Forms.Button();
            this.ReverseButton = new System.Windows.Forms.Button();
            this.CloseAllButton = new System.Windows.Forms.Button();
            this.KillAllOrdersButton = new System.Windows.Forms.Button();
            this.KillStopButton = new System.Windows.Forms.Button();
            this.KillAllButton = new System.Windows.Forms.Button();
            this.ConfigButton = new System.Windows.Forms.Button();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.SecuritiesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sELLVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRICEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bUYVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DGV_BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.QuantityTextBox = new Scalper.AdvanceTextBox();
            this.ResultInPointsTextBox = new Scalper.AdvanceTextBox();
            this.SpreadTextBox = new Scalper.AdvanceTextBox();
            this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusStrip.SuspendLayout();
            this.SettingsMenu.SuspendLayout();
            this.OrdersMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuantityNumericUpDown)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Main_SplitContainer)).BeginInit();
            this.Main_SplitContainer.Panel1.SuspendLayout();
            this.Main_SplitContainer.Panel2.SuspendLayout();
            this.Main_SplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Securities_DGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOM_DataGridView)).BeginInit();
            this.ToolsFlowLayoutPanel.SuspendLayout();
            this.PricePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PriceNumericUpDown)).BeginInit();
            this.QuantityPanel.SuspendLayout();
            this.VolumePanel.SuspendLayout();
            this.ResultPositionPanel.SuspendLayout();
            this.SpreadPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SecuritiesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_BindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectorStatus,
            this.ServerStatus,
            this.SettingsMenuRoot,
            this.TradeMenuRoot});
            this.StatusStrip.Location = new System.Drawing.Point(0, 365);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.ShowItemToolTips = true;
            this.StatusStrip.Size = new System.Drawing.Size(257, 22);
            this.StatusStrip.TabIndex = 2;
            this.StatusStrip.Text = "statusStrip1";
            // 
            // ConnectorStatus
            // 
            this.ConnectorStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ConnectorStatus.Image = global::Scalper.Properties.Resources.button_blank_gray_10;
            this.ConnectorStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ConnectorStatus.Margin = new System.Windows.Forms.Padding(4, 3, 0, 2);
            this.ConnectorStatus.Name = "ConnectorStatus";
            this.ConnectorStatus.Size = new System.Drawing.Size(10, 17);
            // 
            // ServerStatus
            // 
            this.ServerStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ServerStatus.Image = global::Scalper.Properties.Resources.button_blank_gray_10;
            this.ServerStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ServerStatus.Margin = new System.Windows.Forms.Padding(4, 3, 0, 2);
            this.ServerStatus.Name = "ServerStatus";
            this.ServerStatus.Size = new System.Drawing.Size(10, 17);
            // 
            // SettingsMenuRoot
            // 
            this.SettingsMenuRoot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SettingsMenuRoot.DropDown = this.SettingsMenu;
            this.SettingsMenuRoot.Image = ((System.Drawing.Image)(resources.GetObject("SettingsMenuRoot.Image")));
            this.SettingsMenuRoot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SettingsMenuRoot.Name = "SettingsMenuRoot";
            this.SettingsMenuRoot.Size = new System.Drawing.Size(54, 20);
            this.SettingsMenuRoot.Text = "Меню";
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutMenuItem,
            this.UserGuideToolStripMenuItem,
            this.toolStripSeparator1,
            this.SecMenuItem,
            this.LinesMenuItem,
            this.toolStripSeparator2,
            this.HotKeyToolStripMenuItem,
            this.SettingsMenuItem,
            this.toolStripSeparator4,
            this.MenuExit});
            this.SettingsMenu.Name = "contextMenuStrip1";
            this.SettingsMenu.OwnerItem = this.SettingsMenuRoot;
            this.SettingsMenu.Size = new System.Drawing.Size(174, 176);
            // 
            // AboutMenuItem
            // 
            this.AboutMenuItem.Image = global::Scalper.Properties.Resources.button_info_16;
            this.AboutMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AboutMenuItem.Name = "AboutMenuItem";
            this.AboutMenuItem.Size = new System.Drawing.Size(173, 22);
            this.AboutMenuItem.Text = "О программе";
            this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // UserGuideToolStripMenuItem
            // 
            this.UserGuideToolStripMenuItem.Image = global::Scalper.Properties.Resources.button_help_01;
            this.UserGuideToolStripMenuItem.Name = "UserGuideToolStripMenuItem";
            this.UserGuideToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.UserGuideToolStripMenuItem.Text = "Справка";
            this.UserGuideToolStripMenuItem.Click += new System.EventHandler(this.UserGuideToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // SecMenuItem
            // 
            this.SecMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SecPanelShow_ToolStripMenuItem,
            this.toolStripSeparator6});
            this.SecMenuItem.Image = global::Scalper.Properties.Resources.briefcase_01;
            this.SecMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SecMenuItem.Name = "SecMenuItem";
            this.SecMenuItem.Size = new System.Drawing.Size(173, 22);
            this.SecMenuItem.Text = "Инструмент";
            // 
            // SecPanelShow_ToolStripMenuItem
            // 
            this.SecPanelShow_ToolStripMenuItem.Checked = true;
            this.SecPanelShow_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SecPanelShow_ToolStripMenuItem.Name = "SecPanelShow_ToolStripMenuItem";
            this.SecPanelShow_ToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.SecPanelShow_ToolStripMenuItem.Text = "Таблица";
            this.SecPanelShow_ToolStripMenuItem.Click += new System.EventHandler(this.SecPanelShow_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(117, 6);
            // 
            // LinesMenuItem
            // 
            this.LinesMenuItem.Image = global::Scalper.Properties.Resources.text_linespacing;
            this.LinesMenuItem.Name = "LinesMenuItem";
            this.LinesMenuItem.Size = new System.Drawing.Size(173, 22);
            this.LinesMenuItem.Text = "Количество строк";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(170, 6);
            // 
            // HotKeyToolStripMenuItem
            // 
            this.HotKeyToolStripMenuItem.Image = global::Scalper.Properties.Resources.keyboard_key;
            this.HotKeyToolStripMenuItem.Name = "HotKeyToolStripMenuItem";
            this.HotKeyToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.HotKeyToolStripMenuItem.Text = "Горячие клавиши";
            this.HotKeyToolStripMenuItem.Click += new System.EventHandler(this.ConfigButton_Click);
            // 
            // SettingsMenuItem
            // 
            this.SettingsMenuItem.Image = global::Scalper.Properties.Resources.button_settings_16;
            this.SettingsMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SettingsMenuItem.Name = "SettingsMenuItem";
            this.SettingsMenuItem.Size = new System.Drawing.Size(173, 22);
            this.SettingsMenuItem.Text = "Параметры";
            this.SettingsMenuItem.Click += new System.EventHandler(this.ConfigButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(170, 6);
            // 
            // MenuExit
            // 
            this.MenuExit.Image = global::Scalper.Properties.Resources.button_turn_off_16;
            this.MenuExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuExit.Name = "MenuExit";
            this.MenuExit.Size = new System.Drawing.Size(173, 22);
            this.MenuExit.Text = "Выход";
            this.MenuExit.Click += new System.EventHandler(this.MenuExit_Click);
            // 
            // TradeMenuRoot
            // 
            this.TradeMenuRoot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TradeMenuRoot.DropDown = this.OrdersMenu;
            this.TradeMenuRoot.Image = ((System.Drawing.Image)(resources.GetObject("TradeMenuRoot.Image")));
            this.TradeMenuRoot.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TradeMenuRoot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TradeMenuRoot.Name = "TradeMenuRoot";
            this.TradeMenuRoot.Size = new System.Drawing.Size(76, 20);
            this.TradeMenuRoot.Text = "Операции";
            // 
            // OrdersMenu
            // 
            this.OrdersMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CloseAll_MenuItem,
            this.toolStripSeparator5,
            this.Reverse_MenuItem,
            this.toolStripSeparator3,
            this.KillAllOrder_MenuItem,
            this.KillAllStopOrder_MenuItem,
            this.KillAll_MenuItem});
            this.OrdersMenu.Name = "OrdersMenu";
            this.OrdersMenu.OwnerItem = this.TradeMenuRoot;
            this.OrdersMenu.Size = new System.Drawing.Size(197, 126);
            // 
            // CloseAll_MenuItem
            // 
            this.CloseAll_MenuItem.Image = global::Scalper.Properties.Resources.close_all_red_16;
            this.CloseAll_MenuItem.Name = "CloseAll_MenuItem";
            this.CloseAll_MenuItem.Size = new System.Drawing.Size(196, 22);
            this.CloseAll_MenuItem.Text = "Закрыть все";
            this.CloseAll_MenuItem.Click += new System.EventHandler(this.CloseAllButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(193, 6);
            // 
            // Reverse_MenuItem
            // 
            this.Reverse_MenuItem.Image = global::Scalper.Properties.Resources.reverse_green_red_16;
            this.Reverse_MenuItem.Name = "Reverse_MenuItem";
            this.Reverse_MenuItem.Size = new System.Drawing.Size(196, 22);
            this.Reverse_MenuItem.Text = "Реверс";
            this.Reverse_MenuItem.Click += new System.EventHandler(this.ReverseButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(193, 6);
            // 
            // KillAllOrder_MenuItem
            // 
            this.KillAllOrder_MenuItem.Image = global::Scalper.Properties.Resources.kill_all_orders_16;
            this.KillAllOrder_MenuItem.Name = "KillAllOrder_MenuItem";
            this.KillAllOrder_MenuItem.Size = new System.Drawing.Size(196, 22);
            this.KillAllOrder_MenuItem.Text = "Снять все заявки";
            this.KillAllOrder_MenuItem.Click += new System.EventHandler(this.KillAllOrdersButton_Click);
            // 
            // KillAllStopOrder_MenuItem
            // 
            this.KillAllStopOrder_MenuItem.Image = global::Scalper.Properties.Resources.kill_stop_16;
            this.KillAllStopOrder_MenuItem.Name = "KillAllStopOrder_MenuItem";
            this.KillAllStopOrder_MenuItem.Size = new System.Drawing.Size(196, 22);
            this.KillAllStopOrder_MenuItem.Text = "Снять все стоп-заявки";
            this.KillAllStopOrder_MenuItem.Click += new System.EventHandler(this.KillStopButton_Click);
            // 
            // KillAll_MenuItem
            // 
            this.KillAll_MenuItem.Image = global::Scalper.Properties.Resources.kill_all_16;
            this.KillAll_MenuItem.Name = "KillAll_MenuItem";
            this.KillAll_MenuItem.Size = new System.Drawing.Size(196, 22);
            this.KillAll_MenuItem.Text = "Снять все";
            this.KillAll_MenuItem.Click += new System.EventHandler(this.KillAllButton_Click);
            // 
            // QuantityNumericUpDown
            // 
            this.QuantityNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecuritiesBindingSource, "Lots", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.QuantityNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.QuantityNumericUpDown.InterceptArrowKeys = false;
            this.QuantityNumericUpDown.Location = new System.Drawing.Point(16, 5);
            this.QuantityNumericUpDown.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.QuantityNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.QuantityNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.QuantityNumericUpDown.Name = "QuantityNumericUpDown";
            this.QuantityNumericUpDown.Size = new System.Drawing.Size(57, 21);
            this.QuantityNumericUpDown.TabIndex = 0;
            this.QuantityNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Main_SplitContainer);
            this.panel2.Controls.Add(this.ToolsFlowLayoutPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(257, 365);
            this.panel2.TabIndex = 5;
            // 
            // Main_SplitContainer
            // 
            this.Main_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Main_SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.Main_SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.Main_SplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.Main_SplitContainer.Name = "Main_SplitContainer";
            // 
            // Main_SplitContainer.Panel1
            // 
            this.Main_SplitContainer.Panel1.Controls.Add(this.Securities_DGV);
            // 
            // Main_SplitContainer.Panel2
            // 
            this.Main_SplitContainer.Panel2.Controls.Add(this.DOM_DataGridView);
            this.Main_SplitContainer.Size = new System.Drawing.Size(257, 275);
            this.Main_SplitContainer.SplitterDistance = 40;
            this.Main_SplitContainer.TabIndex = 6;
            this.Main_SplitContainer.TabStop = false;
            // 
            // Securities_DGV
            // 
            this.Securities_DGV.AllowUserToAddRows = false;
            this.Securities_DGV.AllowUserToDeleteRows = false;
            this.Securities_DGV.AllowUserToResizeRows = false;
            this.Securities_DGV.AutoGenerateColumns = false;
            this.Securities_DGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.Securities_DGV.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.Securities_DGV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Securities_DGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;            
            this.Securities_DGV.ColumnHeadersHeight = 20;
            this.Securities_DGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Securities_DGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.secCodeDataGridViewTextBoxColumn});
            this.Securities_DGV.DataBindings.Add(new System.Windows.Forms.Binding("GridColor", global::Scalper.Properties.Settings.Default, "DOMGridColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Securities_DGV.DataSource = this.SecuritiesBindingSource;
            this.Securities_DGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Securities_DGV.GridColor = global::Scalper.Properties.Settings.Default.DOMGridColor;
            this.Securities_DGV.Location = new System.Drawing.Point(0, 0);
            this.Securities_DGV.MultiSelect = false;
            this.Securities_DGV.Name = "Securities_DGV";
            this.Securities_DGV.ReadOnly = true;
            this.Securities_DGV.RowHeadersVisible = false;
            this.Securities_DGV.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.Securities_DGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.Securities_DGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.Securities_DGV.RowTemplate.Height = 15;
            this.Securities_DGV.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Securities_DGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Securities_DGV.Size = new System.Drawing.Size(40, 275);
            this.Securities_DGV.TabIndex = 1;
            this.Securities_DGV.TabStop = false;
            this.Securities_DGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.Securities_DGV_CellFormatting);
            this.Securities_DGV.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.Securities_DGV_CellToolTipTextNeeded);
            this.Securities_DGV.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.Securities_DGV_RowPostPaint);
            this.Securities_DGV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Securities_DGV_KeyDown);
            // 
            // DOM_DataGridView
            // 
            this.DOM_DataGridView.AllowUserToAddRows = false;
            this.DOM_DataGridView.AllowUserToDeleteRows = false;
            this.DOM_DataGridView.AllowUserToOrderColumns = true;
            this.DOM_DataGridView.AllowUserToResizeRows = false;
            this.DOM_DataGridView.AutoGenerateColumns = false;
            this.DOM_DataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.DOM_DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DOM_DataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DOM_DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DOM_DataGridView.ColumnHeadersHeight = 20;
            this.DOM_DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DOM_DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn,
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn,
            this.sELLVOLUMEDataGridViewTextBoxColumn,
            this.pRICEDataGridViewTextBoxColumn,
            this.bUYVOLUMEDataGridViewTextBoxColumn,
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn,
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn,
            this.TOTAL_VOLUME,
            this.VOLUME,
            this.OWN_VOLUME,
            this.STOP_VOLUME});
            this.DOM_DataGridView.DataBindings.Add(new System.Windows.Forms.Binding("GridColor", global::Scalper.Properties.Settings.Default, "DOMGridColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DOM_DataGridView.DataSource = this.DGV_BindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DOM_DataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.DOM_DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DOM_DataGridView.GridColor = global::Scalper.Properties.Settings.Default.DOMGridColor;
            this.DOM_DataGridView.Location = new System.Drawing.Point(0, 0);
            this.DOM_DataGridView.MultiSelect = false;
            this.DOM_DataGridView.Name = "DOM_DataGridView";
            this.DOM_DataGridView.ReadOnly = true;
            this.DOM_DataGridView.RowHeadersVisible = false;
            this.DOM_DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DOM_DataGridView.RowTemplate.Height = 15;
            this.DOM_DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DOM_DataGridView.ShowCellErrors = false;
            this.DOM_DataGridView.ShowCellToolTips = false;
            this.DOM_DataGridView.ShowEditingIcon = false;
            this.DOM_DataGridView.ShowRowErrors = false;
            this.DOM_DataGridView.Size = new System.Drawing.Size(213, 275);
            this.DOM_DataGridView.TabIndex = 4;
            this.DOM_DataGridView.TabStop = false;
            this.DOM_DataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DOM_DataGridView_CellFormatting);
            this.DOM_DataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DOM_DataGridView_CellMouseDown);
            this.DOM_DataGridView.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DOM_DataGridView_ColumnHeaderMouseDoubleClick);
            this.DOM_DataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.DOM_DataGridView_RowPostPaint);
            // 
            // TOTAL_VOLUME
            // 
            this.TOTAL_VOLUME.DataPropertyName = "TOTAL_VOLUME";
            dataGridViewCellStyle3.Format = "#";
            this.TOTAL_VOLUME.DefaultCellStyle = dataGridViewCellStyle3;
            this.TOTAL_VOLUME.HeaderText = "Сумма лучших";
            this.TOTAL_VOLUME.Name = "TOTAL_VOLUME";
            this.TOTAL_VOLUME.ReadOnly = true;
            this.TOTAL_VOLUME.Width = 50;
            // 
            // VOLUME
            // 
            this.VOLUME.DataPropertyName = "VOLUME";
            dataGridViewCellStyle4.Format = "#";
            this.VOLUME.DefaultCellStyle = dataGridViewCellStyle4;
            this.VOLUME.HeaderText = "Объем";
            this.VOLUME.Name = "VOLUME";
            this.VOLUME.ReadOnly = true;
            this.VOLUME.Width = 50;
            // 
            // OWN_VOLUME
            // 
            this.OWN_VOLUME.DataPropertyName = "OWN_VOLUME";
            dataGridViewCellStyle5.Format = "#";
            this.OWN_VOLUME.DefaultCellStyle = dataGridViewCellStyle5;
            this.OWN_VOLUME.HeaderText = "Свой";
            this.OWN_VOLUME.Name = "OWN_VOLUME";
            this.OWN_VOLUME.ReadOnly = true;
            this.OWN_VOLUME.Width = 50;
            // 
            // STOP_VOLUME
            // 
            this.STOP_VOLUME.DataPropertyName = "STOP_VOLUME";
            dataGridViewCellStyle6.Format = "#;#; ";
            this.STOP_VOLUME.DefaultCellStyle = dataGridViewCellStyle6;
            this.STOP_VOLUME.HeaderText = "Стоп-заявки";
            this.STOP_VOLUME.Name = "STOP_VOLUME";
            this.STOP_VOLUME.ReadOnly = true;
            this.STOP_VOLUME.Width = 50;
            // 
            // ToolsFlowLayoutPanel
            // 
            this.ToolsFlowLayoutPanel.AutoSize = true;
            this.ToolsFlowLayoutPanel.Controls.Add(this.PricePanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.QuantityPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.VolumePanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ResultPositionPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.SpreadPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.BuyButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.SellButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.FrontBuyButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.FrontSellButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ReverseButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.CloseAllButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillAllOrdersButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillStopButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillAllButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ConfigButton);
            this.ToolsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolsFlowLayoutPanel.Location = new System.Drawing.Point(0, 275);
            this.ToolsFlowLayoutPanel.Name = "ToolsFlowLayoutPanel";
            this.ToolsFlowLayoutPanel.Size = new System.Drawing.Size(257, 90);
            this.ToolsFlowLayoutPanel.TabIndex = 5;
            // 
            // PricePanel
            // 
            this.PricePanel.AccessibleName = "Поле «Цена» ";
            this.PricePanel.AutoSize = true;
            this.PricePanel.Controls.Add(this.PriceNumericUpDown);
            this.PricePanel.Controls.Add(this.PriceLabel);
            this.PricePanel.Location = new System.Drawing.Point(0, 0);
            this.PricePanel.Margin = new System.Windows.Forms.Padding(0);
            this.PricePanel.Name = "PricePanel";
            this.PricePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.PricePanel.Size = new System.Drawing.Size(104, 30);
            this.PricePanel.TabIndex = 5;
            // 
            // PriceNumericUpDown
            // 
            this.PriceNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecuritiesBindingSource, "Scale", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.PriceNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.PriceNumericUpDown.Location = new System.Drawing.Point(16, 5);
            this.PriceNumericUpDown.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.PriceNumericUpDown.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.PriceNumericUpDown.Name = "PriceNumericUpDown";
            this.PriceNumericUpDown.Size = new System.Drawing.Size(85, 21);
            this.PriceNumericUpDown.TabIndex = 1;
            // 
            // PriceLabel
            // 
            this.PriceLabel.AutoSize = true;
            this.PriceLabel.Location = new System.Drawing.Point(2, 10);
            this.PriceLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new System.Drawing.Size(14, 13);
            this.PriceLabel.TabIndex = 7;
            this.PriceLabel.Text = "P";
            // 
            // QuantityPanel
            // 
            this.QuantityPanel.AccessibleName = "Поле «Количество»";
            this.QuantityPanel.AutoSize = true;
            this.QuantityPanel.Controls.Add(this.QuantityNumericUpDown);
            this.QuantityPanel.Controls.Add(this.QuantityLabel);
            this.QuantityPanel.Location = new System.Drawing.Point(104, 0);
            this.QuantityPanel.Margin = new System.Windows.Forms.Padding(0);
            this.QuantityPanel.Name = "QuantityPanel";
            this.QuantityPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.QuantityPanel.Size = new System.Drawing.Size(76, 30);
            this.QuantityPanel.TabIndex = 1;
            // 
            // QuantityLabel
            // 
            this.QuantityLabel.AutoSize = true;
            this.QuantityLabel.Location = new System.Drawing.Point(2, 10);
            this.QuantityLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.QuantityLabel.Name = "QuantityLabel";
            this.QuantityLabel.Size = new System.Drawing.Size(15, 13);
            this.QuantityLabel.TabIndex = 6;
            this.QuantityLabel.Text = "Q";
            // 
            // VolumePanel
            // 
            this.VolumePanel.AccessibleName = "Поле «Лоты» ";
            this.VolumePanel.AutoSize = true;
            this.VolumePanel.Controls.Add(this.QuantityTextBox);
            this.VolumePanel.Controls.Add(this.VolumeLabel);
            this.VolumePanel.Location = new System.Drawing.Point(180, 0);
            this.VolumePanel.Margin = new System.Windows.Forms.Padding(0);
            this.VolumePanel.Name = "VolumePanel";
            this.VolumePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.VolumePanel.Size = new System.Drawing.Size(76, 30);
            this.VolumePanel.TabIndex = 2;
            // 
            // VolumeLabel
            // 
            this.VolumeLabel.AutoSize = true;
            this.VolumeLabel.Location = new System.Drawing.Point(2, 10);
            this.VolumeLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.VolumeLabel.Name = "VolumeLabel";
            this.VolumeLabel.Size = new System.Drawing.Size(13, 13);
            this.VolumeLabel.TabIndex = 6;
            this.VolumeLabel.Text = "L";
            // 
            // ResultPositionPanel
            // 
            this.ResultPositionPanel.AccessibleName = "Поле «Рез. сделки, пп» ";
            this.ResultPositionPanel.AutoSize = true;
            this.ResultPositionPanel.Controls.Add(this.ResultInPointsTextBox);
            this.ResultPositionPanel.Controls.Add(this.ResultPositionLabel);
            this.ResultPositionPanel.Location = new System.Drawing.Point(0, 30);
            this.ResultPositionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ResultPositionPanel.Name = "ResultPositionPanel";
            this.ResultPositionPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ResultPositionPanel.Size = new System.Drawing.Size(76, 30);
            this.ResultPositionPanel.TabIndex = 3;
            // 
            // ResultPositionLabel
            // 
            this.ResultPositionLabel.AutoSize = true;
            this.ResultPositionLabel.Location = new System.Drawing.Point(2, 10);
            this.ResultPositionLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ResultPositionLabel.Name = "ResultPositionLabel";
            this.ResultPositionLabel.Size = new System.Drawing.Size(15, 13);
            this.ResultPositionLabel.TabIndex = 6;
            this.ResultPositionLabel.Text = "R";
            // 
            // SpreadPanel
            // 
            this.SpreadPanel.AccessibleName = "Поле «Спрэд»";
            this.SpreadPanel.AutoSize = true;
            this.SpreadPanel.Controls.Add(this.SpreadTextBox);
            this.SpreadPanel.Controls.Add(this.SpreadLabel);
            this.SpreadPanel.Location = new System.Drawing.Point(76, 30);
            this.SpreadPanel.Margin = new System.Windows.Forms.Padding(0);
            this.SpreadPanel.Name = "SpreadPanel";
            this.SpreadPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.SpreadPanel.Size = new System.Drawing.Size(76, 30);
            this.SpreadPanel.TabIndex = 4;
            // 
            // SpreadLabel
            // 
            this.SpreadLabel.AutoSize = true;
            this.SpreadLabel.Location = new System.Drawing.Point(2, 10);
            this.SpreadLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.SpreadLabel.Name = "SpreadLabel";
            this.SpreadLabel.Size = new System.Drawing.Size(14, 13);
            this.SpreadLabel.TabIndex = 6;
            this.SpreadLabel.Text = "S";
            // 
            // BuyButton
            // 
            this.BuyButton.AccessibleName = "Купить";
            this.BuyButton.Image = global::Scalper.Properties.Resources.buy_16;
            this.BuyButton.Location = new System.Drawing.Point(154, 32);
            this.BuyButton.Margin = new System.Windows.Forms.Padding(2);
            this.BuyButton.Name = "BuyButton";
            this.BuyButton.Size = new System.Drawing.Size(26, 26);
            this.BuyButton.TabIndex = 6;
            this.BuyButton.Click += new System.EventHandler(this.BuyButton_Click);
            // 
            // SellButton
            // 
            this.SellButton.AccessibleName = "Продать";
            this.SellButton.Image = global::Scalper.Properties.Resources.sell_16;
            this.SellButton.Location = new System.Drawing.Point(184, 32);
            this.SellButton.Margin = new System.Windows.Forms.Padding(2);
            this.SellButton.Name = "SellButton";
            this.SellButton.Size = new System.Drawing.Size(26, 26);
            this.SellButton.TabIndex = 9;
            this.SellButton.Click += new System.EventHandler(this.SellButton_Click);
            // 
            // FrontBuyButton
            // 
            this.FrontBuyButton.AccessibleName = "Покупать перед крупной";
            this.FrontBuyButton.Image = global::Scalper.Properties.Resources.front_buy;
            this.FrontBuyButton.Location = new System.Drawing.Point(214, 32);
            this.FrontBuyButton.Margin = new System.Windows.Forms.Padding(2);
            this.FrontBuyButton.Name = "FrontBuyButton";
            this.FrontBuyButton.Size = new System.Drawing.Size(26, 26);
            this.FrontBuyButton.TabIndex = 25;
            this.FrontBuyButton.Click += new System.EventHandler(this.FrontBuyButton_Click);
            // 
            // FrontSellButton
            // 
            this.FrontSellButton.AccessibleName = "Продавать перед крупной";
            this.FrontSellButton.Image = global::Scalper.Properties.Resources.front_sell;
            this.FrontSellButton.Location = new System.Drawing.Point(2, 62);
            this.FrontSellButton.Margin = new System.Windows.Forms.Padding(2);
            this.FrontSellButton.Name = "FrontSellButton";
            this.FrontSellButton.Size = new System.Drawing.Size(26, 26);
            this.FrontSellButton.TabIndex = 26;
            this.FrontSellButton.Click += new System.EventHandler(this.FrontSellButton_Click);
            // 
            // ReverseButton
            // 
            this.ReverseButton.AccessibleName = "Реверс";
            this.ReverseButton.Image = global::Scalper.Properties.Resources.reverse_green_red_16;
            this.ReverseButton.Location = new System.Drawing.Point(32, 62);
            this.ReverseButton.Margin = new System.Windows.Forms.Padding(2);
            this.ReverseButton.Name = "ReverseButton";
            this.ReverseButton.Size = new System.Drawing.Size(26, 26);
            this.ReverseButton.TabIndex = 15;
            this.ReverseButton.Click += new System.EventHandler(this.ReverseButton_Click);
            // 
            // CloseAllButton
            // 
            this.CloseAllButton.AccessibleName = "Закрыть все";
            this.CloseAllButton.Image = global::Scalper.Properties.Resources.close_all_red_16;
            this.CloseAllButton.Location = new System.Drawing.Point(62, 62);
            this.CloseAllButton.Margin = new System.Windows.Forms.Padding(2);
            this.CloseAllButton.Name = "CloseAllButton";
            this.CloseAllButton.Size = new System.Drawing.Size(26, 26);
            this.CloseAllButton.TabIndex = 24;
            this.CloseAllButton.Click += new System.EventHandler(this.CloseAllButton_Click);
            // 
            // KillAllOrdersButton
            // 
            this.KillAllOrdersButton.AccessibleName = "Снять все заявки";
            this.KillAllOrdersButton.Image = global::Scalper.Properties.Resources.kill_all_orders_16;
            this.KillAllOrdersButton.Location = new System.Drawing.Point(92, 62);
            this.KillAllOrdersButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillAllOrdersButton.Name = "KillAllOrdersButton";
            this.KillAllOrdersButton.Size = new System.Drawing.Size(26, 26);
            this.KillAllOrdersButton.TabIndex = 16;
            this.KillAllOrdersButton.Click += new System.EventHandler(this.KillAllOrdersButton_Click);
            // 
            // KillStopButton
            // 
            this.KillStopButton.AccessibleName = "Снять все стоп-заявки";
            this.KillStopButton.Image = global::Scalper.Properties.Resources.kill_stop_16;
            this.KillStopButton.Location = new System.Drawing.Point(122, 62);
            this.KillStopButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillStopButton.Name = "KillStopButton";
            this.KillStopButton.Size = new System.Drawing.Size(26, 26);
            this.KillStopButton.TabIndex = 17;
            this.KillStopButton.Click += new System.EventHandler(this.KillStopButton_Click);
            // 
            // KillAllButton
            // 
            this.KillAllButton.AccessibleName = "Снять всё";
            this.KillAllButton.Image = global::Scalper.Properties.Resources.kill_all_16;
            this.KillAllButton.Location = new System.Drawing.Point(152, 62);
            this.KillAllButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillAllButton.Name = "KillAllButton";
            this.KillAllButton.Size = new System.Drawing.Size(26, 26);
            this.KillAllButton.TabIndex = 18;
            this.KillAllButton.Click += new System.EventHandler(this.KillAllButton_Click);
            // 
            // ConfigButton
            // 
            this.ConfigButton.AccessibleName = "Параметры";
            this.ConfigButton.Image = global::Scalper.Properties.Resources.button_settings_16;
            this.ConfigButton.Location = new System.Drawing.Point(182, 62);
            this.ConfigButton.Margin = new System.Windows.Forms.Padding(2);
            this.ConfigButton.Name = "ConfigButton";
            this.ConfigButton.Size = new System.Drawing.Size(26, 26);
            this.ConfigButton.TabIndex = 23;
            this.ConfigButton.Click += new System.EventHandler(this.ConfigButton_Click);
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Enabled = true;
            this.UpdateTimer.Interval = 250;
            this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
            // 
            // SecuritiesBindingSource
            // 
            this.SecuritiesBindingSource.DataSource = typeof(Scalper.Components.Securities.ISecInfo);
            // 
            // tOTALSELLVOLUMEDataGridViewTextBoxColumn
            // 
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "TOTAL_SELL_VOLUME";
            dataGridViewCellStyle7.Format = "#";
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.HeaderText = "Сумма лучшей продажи";
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.Name = "tOTALSELLVOLUMEDataGridViewTextBoxColumn";
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // oWNSELLVOLUMEDataGridViewTextBoxColumn
            // 
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "OWN_SELL_VOLUME";
            dataGridViewCellStyle8.Format = "#";
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.HeaderText = "Своя продажа";
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.Name = "oWNSELLVOLUMEDataGridViewTextBoxColumn";
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // sELLVOLUMEDataGridViewTextBoxColumn
            // 
            this.sELLVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "SELL_VOLUME";
            dataGridViewCellStyle9.Format = "#";
            this.sELLVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.sELLVOLUMEDataGridViewTextBoxColumn.HeaderText = "Продажа";
            this.sELLVOLUMEDataGridViewTextBoxColumn.Name = "sELLVOLUMEDataGridViewTextBoxColumn";
            this.sELLVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.sELLVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.sELLVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // pRICEDataGridViewTextBoxColumn
            // 
            this.pRICEDataGridViewTextBoxColumn.DataPropertyName = "PRICE";
            dataGridViewCellStyle10.Format = "0.00; ; ";
            this.pRICEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.pRICEDataGridViewTextBoxColumn.HeaderText = "Цена";
            this.pRICEDataGridViewTextBoxColumn.Name = "pRICEDataGridViewTextBoxColumn";
            this.pRICEDataGridViewTextBoxColumn.ReadOnly = true;
            this.pRICEDataGridViewTextBoxColumn.Width = 50;
            // 
            // bUYVOLUMEDataGridViewTextBoxColumn
            // 
            this.bUYVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "BUY_VOLUME";
            var dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle11.Format = "#";
            this.bUYVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.bUYVOLUMEDataGridViewTextBoxColumn.HeaderText = "Покупка";
            this.bUYVOLUMEDataGridViewTextBoxColumn.Name = "bUYVOLUMEDataGridViewTextBoxColumn";
            this.bUYVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.bUYVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.bUYVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // oWNBUYVOLUMEDataGridViewTextBoxColumn
            // 
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "OWN_BUY_VOLUME";
            var dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle12.Format = "#";
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.HeaderText = "Своя покупка";
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.Name = "oWNBUYVOLUMEDataGridViewTextBoxColumn";
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // tOTALBUYVOLUMEDataGridViewTextBoxColumn
            // 
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "TOTAL_BUY_VOLUME";
            var dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle13.Format = "#";
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.HeaderText = "Сумма лучшей покупки";
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.Name = "tOTALBUYVOLUMEDataGridViewTextBoxColumn";
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // DGV_BindingSource
            // 
            this.DGV_BindingSource.DataSource = typeof(Scalper.DGV_Row);
            // 
            // QuantityTextBox
            // 
            this.QuantityTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.QuantityTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SecuritiesBindingSource, "Quantity", true));
            this.QuantityTextBox.Enabled = false;
            this.QuantityTextBox.Location = new System.Drawing.Point(16, 5);
            this.QuantityTextBox.Name = "QuantityTextBox";
            this.QuantityTextBox.ReadOnly = true;
            this.QuantityTextBox.Size = new System.Drawing.Size(57, 20);
            this.QuantityTextBox.TabIndex = 1;
            this.QuantityTextBox.Text = "0";
            this.QuantityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QuantityTextBox.TextChanged += new System.EventHandler(this.QuantityTextBox_TextChanged);
            // 
            // ResultInPointsTextBox
            // 
            // Top, not Bottom: Mono leaves a bottom-anchored box out of the AutoSize panel and shrinks the panel to its label
            this.ResultInPointsTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.ResultInPointsTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ResultInPointsTextBox.Enabled = false;
            this.ResultInPointsTextBox.Location = new System.Drawing.Point(16, 5);
            this.ResultInPointsTextBox.Name = "ResultInPointsTextBox";
            this.ResultInPointsTextBox.ReadOnly = true;
            this.ResultInPointsTextBox.ShortcutsEnabled = false;
            this.ResultInPointsTextBox.Size = new System.Drawing.Size(57, 20);
            this.ResultInPointsTextBox.TabIndex = 2;
            this.ResultInPointsTextBox.Text = "0";
            this.ResultInPointsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ResultInPointsTextBox.TextChanged += new System.EventHandler(this.ResultInPointsTextBox_TextChanged);
            // 
            // SpreadTextBox
            // 
            this.SpreadTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SpreadTextBox.Enabled = false;
            this.SpreadTextBox.Location = new System.Drawing.Point(16, 5);
            this.SpreadTextBox.Name = "SpreadTextBox";
            this.SpreadTextBox.ReadOnly = true;
            this.SpreadTextBox.ShortcutsEnabled = false;
            this.SpreadTextBox.Size = new System.Drawing.Size(57, 20);
            this.SpreadTextBox.TabIndex = 2;
            this.SpreadTextBox.Text = "0";
            this.SpreadTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // secCodeDataGridViewTextBoxColumn
            // 
            this.secCodeDataGridViewTextBoxColumn.DataPropertyName = "SecName";
            this.secCodeDataGridViewTextBoxColumn.HeaderText = "Инструмент";
            
            this.secCodeDataGridViewTextBoxColumn.Name = "secCodeDataGridViewTextBoxColumn";
            this.secCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 387);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.StatusStrip);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SecuritiesBindingSource, "Title", true));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(160, 150);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scalper Lite";
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.SettingsMenu.ResumeLayout(false);
            this.OrdersMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QuantityNumericUpDown)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.Main_SplitContainer.Panel1.ResumeLayout(false);
            this.Main_SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Main_SplitContainer)).EndInit();
            this.Main_SplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Securities_DGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOM_DataGridView)).EndInit();
            this.ToolsFlowLayoutPanel.ResumeLayout(false);
            this.ToolsFlowLayoutPanel.PerformLayout();
            this.PricePanel.ResumeLayout(false);
            this.PricePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PriceNumericUpDown)).EndInit();
            this.QuantityPanel.ResumeLayout(false);
            this.QuantityPanel.PerformLayout();
            this.VolumePanel.ResumeLayout(false);
            this.VolumePanel.PerformLayout();
            this.ResultPositionPanel.ResumeLayout(false);
            this.ResultPositionPanel.PerformLayout();
            this.SpreadPanel.ResumeLayout(false);
            this.SpreadPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SecuritiesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_BindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel ConnectorStatus;
        private System.Windows.Forms.ToolStripDropDownButton TradeMenuRoot;
        private AdvanceTextBox QuantityTextBox;
        private System.Windows.Forms.NumericUpDown QuantityNumericUpDown;
        private System.Windows.Forms.ToolStripStatusLabel ServerStatus;
        private System.Windows.Forms.ContextMenuStrip SettingsMenu;
        private System.Windows.Forms.ToolStripMenuItem SettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HotKeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem LinesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SecMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem MenuExit;
        private System.Windows.Forms.ToolStripMenuItem AboutMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton SettingsMenuRoot;
        private System.Windows.Forms.ContextMenuStrip OrdersMenu;
        private System.Windows.Forms.ToolStripMenuItem CloseAll_MenuItem;
        private System.Windows.Forms.ToolStripMenuItem KillAllOrder_MenuItem;
        private bool AltKeyIsDown
        {
            get { return _AltKeyIsDown; }
            set
            {
                if (_AltKeyIsDown != value)
                {
                    _AltKeyIsDown = value;
                }
            }
        }

        private bool ControlKeyIsDown
        {
            get { return _ControlKeyIsDown; }
            set
            {
                if (_ControlKeyIsDown != value)
                {
                    _ControlKeyIsDown = value;
                    if (_ControlKeyIsDown != true)
                        RefreshData();
                    DOM_DataGridView.Refresh();
                }
            }
        }

        private bool ShiftKeyIsDown
        {
            get { return _ShiftKeyIsDown; }
            set
            {
                if (_ShiftKeyIsDown != value)
                {
                    _ShiftKeyIsDown = value;

                    if (_ShiftKeyIsDown != true)
                    {
                        DownStopLimitPrice = 0;
                        DGV_BindingSource.ResetCurrentItem();
                    }
                }
            }
        }

        private Components.Securities.ISecInfo CurrentSecurity
        {
            get
            {
                _CurrentSecurityLock.EnterReadLock();
                try
                {
                    return _CurrentSecurity;
                }
                finally
                {
                    _CurrentSecurityLock.ExitReadLock();
                }
            }
            set
            {
                _CurrentSecurityLock.EnterWriteLock();
                try
                {
                    _CurrentSecurity = value;
                }
                finally
                {
                    _CurrentSecurityLock.ExitWriteLock();
                }
            }
        }

        System.ComponentModel.BindingList<DGV_Row> Rows = new System.ComponentModel.BindingList<DGV_Row>();

        System.Collections.Generic.List<System.Windows.Forms.DataGridViewColumn> Columns
            = new System.Collections.Generic.List<System.Windows.Forms.DataGridViewColumn>();

        readonly System.Collections.Generic.Dictionary<string, System.Windows.Forms.DataGridViewCellStyle> CellStyles
            = new System.Collections.Generic.Dictionary<string, System.Windows.Forms.DataGridViewCellStyle>();

        string CellClickColl = string.Empty;

        System.DateTime CellClickTime = System.DateTime.Now;

        private System.Windows.Forms.BindingSource SecuritiesBindingSource;
        private System.Windows.Forms.BindingSource DGV_BindingSource;
        private System.Windows.Forms.DataGridView DOM_DataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn tOTALSELLVOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oWNSELLVOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sELLVOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRICEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bUYVOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oWNBUYVOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tOTALBUYVOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TOTAL_VOLUME;
        private System.Windows.Forms.DataGridViewTextBoxColumn VOLUME;
        private System.Windows.Forms.DataGridViewTextBoxColumn OWN_VOLUME;
        private System.Windows.Forms.DataGridViewTextBoxColumn STOP_VOLUME;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Timer UpdateTimer;
        private AdvanceTextBox SpreadTextBox;
        private System.Windows.Forms.ToolStripMenuItem KillAllStopOrder_MenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private AdvanceTextBox ResultInPointsTextBox;
        private System.Windows.Forms.ToolStripMenuItem UserGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Panel QuantityPanel;
        private System.Windows.Forms.Panel VolumePanel;
        private System.Windows.Forms.Label QuantityLabel;
        private System.Windows.Forms.Label VolumeLabel;
        private System.Windows.Forms.Panel ResultPositionPanel;
        private System.Windows.Forms.Label ResultPositionLabel;
        private System.Windows.Forms.Panel SpreadPanel;
        private System.Windows.Forms.Label SpreadLabel;
        private System.Windows.Forms.Panel PricePanel;
        private System.Windows.Forms.NumericUpDown PriceNumericUpDown;
        private System.Windows.Forms.Label PriceLabel;
        private System.Windows.Forms.Button BuyButton;
        private System.Windows.Forms.Button SellButton;
        private System.Windows.Forms.Button ReverseButton;
        private System.Windows.Forms.Button KillAllOrdersButton;
        private System.Windows.Forms.Button KillStopButton;
        private System.Windows.Forms.Button KillAllButton;
        private System.Windows.Forms.Button ConfigButton;
        private System.Windows.Forms.Button CloseAllButton;
        private System.Windows.Forms.Button FrontBuyButton;
        private System.Windows.Forms.Button FrontSellButton;
        internal System.Windows.Forms.FlowLayoutPanel ToolsFlowLayoutPanel;
        private System.Windows.Forms.ToolStripMenuItem KillAll_MenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem Reverse_MenuItem;
        private System.Windows.Forms.SplitContainer Main_SplitContainer;
        private System.Windows.Forms.DataGridView Securities_DGV;
        private System.Windows.Forms.ToolStripMenuItem SecPanelShow_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn;

        static MainForm()
        {
        }
    }
}
