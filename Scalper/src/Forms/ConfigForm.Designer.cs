namespace Scalper.Forms
{
    partial class ConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SaveButton = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.MainTab = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.SecInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DealStep_NUD = new System.Windows.Forms.NumericUpDown();
            this.PriceStopUnits_CB = new System.Windows.Forms.ComboBox();
            this.PriceStop_NUD = new System.Windows.Forms.NumericUpDown();
            this.DealStepUnits_CB = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.AutoStopLossPanel = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.TakeStopUnits_CB = new System.Windows.Forms.ComboBox();
            this.StopType_ComboBox = new System.Windows.Forms.ComboBox();
            this.DeltaStopUnits_CB = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.TakeStop_NUD = new System.Windows.Forms.NumericUpDown();
            this.DeltaStopUnits_NUD = new System.Windows.Forms.NumericUpDown();
            this.panel5 = new System.Windows.Forms.Panel();
            this.AutoStopLossEnabled_CheckBox = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.StopExpireDays_NUD = new System.Windows.Forms.NumericUpDown();
            this.TakeOffsetUnits_CB = new System.Windows.Forms.ComboBox();
            this.TakeSpreadUnits_CB = new System.Windows.Forms.ComboBox();
            this.StopSpreadUnits_CB = new System.Windows.Forms.ComboBox();
            this.StopExpireBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.TakeOffset_NUD = new System.Windows.Forms.NumericUpDown();
            this.TakeSpread_NUD = new System.Windows.Forms.NumericUpDown();
            this.StopSpread_NUD = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.SecuritiesDGV = new System.Windows.Forms.DataGridView();
            this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LargeOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoStopLossStateImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddSec_TSButton = new System.Windows.Forms.ToolStripButton();
            this.EditSec_TSButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteSec_TSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportSec_TSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.UpSec_TSButton = new System.Windows.Forms.ToolStripButton();
            this.DownSec_TSButton = new System.Windows.Forms.ToolStripButton();
            this.AccountsTab = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.FortsAccountBox = new System.Windows.Forms.ComboBox();
            this.DOM_PropertiesBSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.LimitKind_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LimitKind_label = new System.Windows.Forms.Label();
            this.ClientCodeBox = new System.Windows.Forms.ComboBox();
            this.MicexAccountBox = new System.Windows.Forms.ComboBox();
            this.StylesTab = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.ToolsPanelPositionComboBox = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.ToolsDataGridView = new System.Windows.Forms.DataGridView();
            this.isCheckedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.buttonImgDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DOMToolsBSource = new System.Windows.Forms.BindingSource(this.components);
            this.UpButton = new System.Windows.Forms.Button();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.DownButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numericUpDown6 = new System.Windows.Forms.NumericUpDown();
            this.RowsHeight_NUD = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.DOMDisperseCheckBox = new System.Windows.Forms.CheckBox();
            this.OnTopCheckBox = new System.Windows.Forms.CheckBox();
            this.DOM_BuyOnTopCheckBox = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.DOM_ViewTypeRadioButton2 = new System.Windows.Forms.RadioButton();
            this.DOM_ViewTypeRadioButton1 = new System.Windows.Forms.RadioButton();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.LargeOrderBold = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.LargeSO_FontColor = new System.Windows.Forms.Button();
            this.LargeSO_ColorSelector = new System.Windows.Forms.Button();
            this.LargeSO_TB = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.LargeBO_FontColor = new System.Windows.Forms.Button();
            this.LargeBO_ColorSelector = new System.Windows.Forms.Button();
            this.LargeBO_TB = new System.Windows.Forms.TextBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.GridColor_ColorSelector = new System.Windows.Forms.Button();
            this.GridColor_TB = new System.Windows.Forms.TextBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.AveragePositionPriceBold = new System.Windows.Forms.CheckBox();
            this.AvPosPrice_FontColor = new System.Windows.Forms.Button();
            this.AvPosPrice_ColorSelector = new System.Windows.Forms.Button();
            this.AvPosPrice_TB = new System.Windows.Forms.TextBox();
            this.MarkAveragePositionPrice = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SpreadBG_FontColor = new System.Windows.Forms.Button();
            this.SellBG_FontColor = new System.Windows.Forms.Button();
            this.BuyBG_FontColor = new System.Windows.Forms.Button();
            this.SpreadBG_ColorSelector = new System.Windows.Forms.Button();
            this.SellBG_ColorSelector = new System.Windows.Forms.Button();
            this.SpreadBG_TB = new System.Windows.Forms.TextBox();
            this.SellBG_TB = new System.Windows.Forms.TextBox();
            this.BuyBG_ColorSelector = new System.Windows.Forms.Button();
            this.BuyBG_TB = new System.Windows.Forms.TextBox();
            this.HotKeysTab = new System.Windows.Forms.TabPage();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.HotKeysBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ChangeHK = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.HKGridView = new System.Windows.Forms.DataGridView();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ТetworkTab = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ProxyConfigBSource = new System.Windows.Forms.BindingSource(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.ProxyPasswordTextBox = new System.Windows.Forms.TextBox();
            this.ProxyLoginTextBox = new System.Windows.Forms.TextBox();
            this.UseProxyLoginPassCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.HttpProxyPortNumericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.HttpProxyTextBox = new System.Windows.Forms.TextBox();
            this.UseProxyCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.CheckUpdateCB = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.QuikLuaConnectorPort_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.Сolor_Dialog = new Scalper.Forms.ColorDialogExtension();
            this.tabControl1.SuspendLayout();
            this.MainTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SecInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DealStep_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PriceStop_NUD)).BeginInit();
            this.groupBox8.SuspendLayout();
            this.AutoStopLossPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TakeStop_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeltaStopUnits_NUD)).BeginInit();
            this.panel5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopExpireDays_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakeOffset_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakeSpread_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopSpread_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecuritiesDGV)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.AccountsTab.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DOM_PropertiesBSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitKind_NumericUpDown)).BeginInit();
            this.StylesTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOMToolsBSource)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RowsHeight_NUD)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.HotKeysTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HotKeysBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HKGridView)).BeginInit();
            this.ТetworkTab.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProxyConfigBSource)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HttpProxyPortNumericUpDown1)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuikLuaConnectorPort_NumericUpDown)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Код клиента:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Торговый счет:";
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveButton.Location = new System.Drawing.Point(145, 6);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 27);
            this.SaveButton.TabIndex = 6;
            this.SaveButton.Text = "Сохранить";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Cancel.Location = new System.Drawing.Point(228, 6);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 27);
            this.Cancel.TabIndex = 7;
            this.Cancel.Text = "Отмена";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.MainTab);
            this.tabControl1.Controls.Add(this.AccountsTab);
            this.tabControl1.Controls.Add(this.StylesTab);
            this.tabControl1.Controls.Add(this.HotKeysTab);
            this.tabControl1.Controls.Add(this.ТetworkTab);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(528, 385);
            this.tabControl1.TabIndex = 9;
            // 
            // MainTab
            // 
            this.MainTab.Controls.Add(this.splitContainer1);
            this.MainTab.Location = new System.Drawing.Point(4, 22);
            this.MainTab.Name = "MainTab";
            this.MainTab.Padding = new System.Windows.Forms.Padding(3);
            this.MainTab.Size = new System.Drawing.Size(520, 359);
            this.MainTab.TabIndex = 0;
            this.MainTab.Text = "Инструменты";
            this.MainTab.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.SecuritiesDGV);
            this.splitContainer1.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainer1.Size = new System.Drawing.Size(514, 353);
            this.splitContainer1.SplitterDistance = 267;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 8;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.groupBox12);
            this.panel3.Controls.Add(this.groupBox8);
            this.panel3.Controls.Add(this.groupBox4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.panel3.Size = new System.Drawing.Size(267, 353);
            this.panel3.TabIndex = 9;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.checkBox5);
            this.groupBox12.Controls.Add(this.DealStep_NUD);
            this.groupBox12.Controls.Add(this.PriceStopUnits_CB);
            this.groupBox12.Controls.Add(this.PriceStop_NUD);
            this.groupBox12.Controls.Add(this.DealStepUnits_CB);
            this.groupBox12.Controls.Add(this.label21);
            this.groupBox12.Controls.Add(this.label22);
            this.groupBox12.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SecInfoBindingSource, "AutoStopLossEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox12.Location = new System.Drawing.Point(0, 266);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(263, 86);
            this.groupBox12.TabIndex = 12;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Стоп-лосс в безубыток";
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SecInfoBindingSource, "UseZeroStop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox5.Location = new System.Drawing.Point(8, 16);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(143, 17);
            this.checkBox5.TabIndex = 7;
            this.checkBox5.Text = "Стоп-лосс в безубыток";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // SecInfoBindingSource
            // 
            this.SecInfoBindingSource.DataSource = typeof(Scalper.Components.Securities.SecInfo);
            // 
            // DealStep_NUD
            // 
            this.DealStep_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "DealStep", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DealStep_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "DealStepDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.DealStep_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Maximum", this.SecInfoBindingSource, "DealStepMaximum", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.DealStep_NUD.Location = new System.Drawing.Point(142, 60);
            this.DealStep_NUD.Name = "DealStep_NUD";
            this.DealStep_NUD.Size = new System.Drawing.Size(55, 20);
            this.DealStep_NUD.TabIndex = 10;
            // 
            // PriceStopUnits_CB
            // 
            this.PriceStopUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PriceStopUnits_CB.FormattingEnabled = true;
            this.PriceStopUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.PriceStopUnits_CB.Location = new System.Drawing.Point(201, 36);
            this.PriceStopUnits_CB.Name = "PriceStopUnits_CB";
            this.PriceStopUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.PriceStopUnits_CB.TabIndex = 9;
            // 
            // PriceStop_NUD
            // 
            this.PriceStop_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "PriceStop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.PriceStop_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "PriceStopDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.PriceStop_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Maximum", this.SecInfoBindingSource, "PriceStopMaximum", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.PriceStop_NUD.Location = new System.Drawing.Point(142, 37);
            this.PriceStop_NUD.Name = "PriceStop_NUD";
            this.PriceStop_NUD.Size = new System.Drawing.Size(55, 20);
            this.PriceStop_NUD.TabIndex = 8;
            // 
            // DealStepUnits_CB
            // 
            this.DealStepUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DealStepUnits_CB.FormattingEnabled = true;
            this.DealStepUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.DealStepUnits_CB.Location = new System.Drawing.Point(201, 59);
            this.DealStepUnits_CB.Name = "DealStepUnits_CB";
            this.DealStepUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.DealStepUnits_CB.TabIndex = 11;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(5, 39);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(70, 13);
            this.label21.TabIndex = 9;
            this.label21.Text = "Порог цены:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 62);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(119, 13);
            this.label22.TabIndex = 11;
            this.label22.Text = "Смещение стоп-цены:";
            // 
            // groupBox8
            // 
            this.groupBox8.AutoSize = true;
            this.groupBox8.Controls.Add(this.AutoStopLossPanel);
            this.groupBox8.Controls.Add(this.panel5);
            this.groupBox8.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SecInfoBindingSource, "AutoStopLossGroupName", true));
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.Location = new System.Drawing.Point(0, 111);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox8.Size = new System.Drawing.Size(263, 155);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Автоматические стоп-заявки";
            // 
            // AutoStopLossPanel
            // 
            this.AutoStopLossPanel.AutoSize = true;
            this.AutoStopLossPanel.Controls.Add(this.label17);
            this.AutoStopLossPanel.Controls.Add(this.TakeStopUnits_CB);
            this.AutoStopLossPanel.Controls.Add(this.StopType_ComboBox);
            this.AutoStopLossPanel.Controls.Add(this.DeltaStopUnits_CB);
            this.AutoStopLossPanel.Controls.Add(this.label18);
            this.AutoStopLossPanel.Controls.Add(this.label20);
            this.AutoStopLossPanel.Controls.Add(this.TakeStop_NUD);
            this.AutoStopLossPanel.Controls.Add(this.DeltaStopUnits_NUD);
            this.AutoStopLossPanel.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SecInfoBindingSource, "AutoStopLossEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.AutoStopLossPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.AutoStopLossPanel.Location = new System.Drawing.Point(0, 81);
            this.AutoStopLossPanel.Name = "AutoStopLossPanel";
            this.AutoStopLossPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.AutoStopLossPanel.Size = new System.Drawing.Size(263, 74);
            this.AutoStopLossPanel.TabIndex = 42;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(5, 5);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(94, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Тип стоп-заявки:";
            // 
            // TakeStopUnits_CB
            // 
            this.TakeStopUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TakeStopUnits_CB.FormattingEnabled = true;
            this.TakeStopUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.TakeStopUnits_CB.Location = new System.Drawing.Point(201, 48);
            this.TakeStopUnits_CB.Name = "TakeStopUnits_CB";
            this.TakeStopUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.TakeStopUnits_CB.TabIndex = 6;
            // 
            // StopType_ComboBox
            // 
            this.StopType_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopType_ComboBox.FormattingEnabled = true;
            this.StopType_ComboBox.Items.AddRange(new object[] {
            "Стоп-лосс",
            "Тейк-профит",
            "Стоп-лосс и тейк-профит",
            "Стоп-лосс со связ. заявкой"});
            this.StopType_ComboBox.Location = new System.Drawing.Point(105, 2);
            this.StopType_ComboBox.Name = "StopType_ComboBox";
            this.StopType_ComboBox.Size = new System.Drawing.Size(152, 21);
            this.StopType_ComboBox.TabIndex = 2;
            // 
            // DeltaStopUnits_CB
            // 
            this.DeltaStopUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeltaStopUnits_CB.FormattingEnabled = true;
            this.DeltaStopUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.DeltaStopUnits_CB.Location = new System.Drawing.Point(201, 25);
            this.DeltaStopUnits_CB.Name = "DeltaStopUnits_CB";
            this.DeltaStopUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.DeltaStopUnits_CB.TabIndex = 4;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(5, 28);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(98, 13);
            this.label18.TabIndex = 6;
            this.label18.Text = "Отступ стоп-лосс:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(5, 51);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(111, 13);
            this.label20.TabIndex = 7;
            this.label20.Text = "Отступ тейк-профит:";
            // 
            // TakeStop_NUD
            // 
            this.TakeStop_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "TakeStop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TakeStop_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "TakeStopDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.TakeStop_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Maximum", this.SecInfoBindingSource, "TakeStopMaximum", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.TakeStop_NUD.Location = new System.Drawing.Point(142, 49);
            this.TakeStop_NUD.Name = "TakeStop_NUD";
            this.TakeStop_NUD.Size = new System.Drawing.Size(55, 20);
            this.TakeStop_NUD.TabIndex = 5;
            // 
            // DeltaStopUnits_NUD
            // 
            this.DeltaStopUnits_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "DeltaStop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DeltaStopUnits_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "DeltaStopDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.DeltaStopUnits_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Maximum", this.SecInfoBindingSource, "DeltaStopMaximum", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.DeltaStopUnits_NUD.Location = new System.Drawing.Point(142, 26);
            this.DeltaStopUnits_NUD.Name = "DeltaStopUnits_NUD";
            this.DeltaStopUnits_NUD.Size = new System.Drawing.Size(55, 20);
            this.DeltaStopUnits_NUD.TabIndex = 3;
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.Controls.Add(this.AutoStopLossEnabled_CheckBox);
            this.panel5.Controls.Add(this.checkBox2);
            this.panel5.Controls.Add(this.checkBox4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 13);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(263, 68);
            this.panel5.TabIndex = 43;
            // 
            // AutoStopLossEnabled_CheckBox
            // 
            this.AutoStopLossEnabled_CheckBox.AutoSize = true;
            this.AutoStopLossEnabled_CheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SecInfoBindingSource, "AutoStopLossEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AutoStopLossEnabled_CheckBox.Location = new System.Drawing.Point(8, 4);
            this.AutoStopLossEnabled_CheckBox.Name = "AutoStopLossEnabled_CheckBox";
            this.AutoStopLossEnabled_CheckBox.Size = new System.Drawing.Size(225, 17);
            this.AutoStopLossEnabled_CheckBox.TabIndex = 1;
            this.AutoStopLossEnabled_CheckBox.Text = "Создавать стоп-заявки автоматически";
            this.AutoStopLossEnabled_CheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SecInfoBindingSource, "KillStopOrdersWithoutQuantity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox2.Location = new System.Drawing.Point(8, 26);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(201, 17);
            this.checkBox2.TabIndex = 12;
            this.checkBox2.Text = "Снимать стоп-заявки без позиции";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.SecInfoBindingSource, "ChangeStopOrderQuantity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox4.Location = new System.Drawing.Point(8, 48);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(210, 17);
            this.checkBox4.TabIndex = 13;
            this.checkBox4.Text = "Корректировать на размер позиции";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.StopExpireDays_NUD);
            this.groupBox4.Controls.Add(this.TakeOffsetUnits_CB);
            this.groupBox4.Controls.Add(this.TakeSpreadUnits_CB);
            this.groupBox4.Controls.Add(this.StopSpreadUnits_CB);
            this.groupBox4.Controls.Add(this.StopExpireBox);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label34);
            this.groupBox4.Controls.Add(this.label33);
            this.groupBox4.Controls.Add(this.TakeOffset_NUD);
            this.groupBox4.Controls.Add(this.TakeSpread_NUD);
            this.groupBox4.Controls.Add(this.StopSpread_NUD);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SecInfoBindingSource, "StopLossGroupName", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(263, 111);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Стоп-заявки";
            // 
            // StopExpireDays_NUD
            // 
            this.StopExpireDays_NUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StopExpireDays_NUD.Location = new System.Drawing.Point(105, 15);
            this.StopExpireDays_NUD.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.StopExpireDays_NUD.Name = "StopExpireDays_NUD";
            this.StopExpireDays_NUD.Size = new System.Drawing.Size(55, 20);
            this.StopExpireDays_NUD.TabIndex = 2;
            // 
            // TakeOffsetUnits_CB
            // 
            this.TakeOffsetUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TakeOffsetUnits_CB.FormattingEnabled = true;
            this.TakeOffsetUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.TakeOffsetUnits_CB.Location = new System.Drawing.Point(201, 83);
            this.TakeOffsetUnits_CB.Name = "TakeOffsetUnits_CB";
            this.TakeOffsetUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.TakeOffsetUnits_CB.TabIndex = 8;
            // 
            // TakeSpreadUnits_CB
            // 
            this.TakeSpreadUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TakeSpreadUnits_CB.FormattingEnabled = true;
            this.TakeSpreadUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.TakeSpreadUnits_CB.Location = new System.Drawing.Point(201, 60);
            this.TakeSpreadUnits_CB.Name = "TakeSpreadUnits_CB";
            this.TakeSpreadUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.TakeSpreadUnits_CB.TabIndex = 6;
            // 
            // StopSpreadUnits_CB
            // 
            this.StopSpreadUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopSpreadUnits_CB.FormattingEnabled = true;
            this.StopSpreadUnits_CB.Items.AddRange(new object[] {
            "%",
            "Шаг"});
            this.StopSpreadUnits_CB.Location = new System.Drawing.Point(201, 37);
            this.StopSpreadUnits_CB.Name = "StopSpreadUnits_CB";
            this.StopSpreadUnits_CB.Size = new System.Drawing.Size(56, 21);
            this.StopSpreadUnits_CB.TabIndex = 4;
            // 
            // StopExpireBox
            // 
            this.StopExpireBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopExpireBox.FormattingEnabled = true;
            this.StopExpireBox.Items.AddRange(new object[] {
            "До отмены",
            "Сегодня",
            "Число дней"});
            this.StopExpireBox.Location = new System.Drawing.Point(164, 14);
            this.StopExpireBox.Name = "StopExpireBox";
            this.StopExpireBox.Size = new System.Drawing.Size(93, 21);
            this.StopExpireBox.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 39;
            this.label4.Text = "Срок действия:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(5, 86);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(124, 13);
            this.label34.TabIndex = 38;
            this.label34.Text = "Отступ от min/max т/п.:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(5, 63);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(107, 13);
            this.label33.TabIndex = 37;
            this.label33.Text = "Спрэд тейк-профит:";
            // 
            // TakeOffset_NUD
            // 
            this.TakeOffset_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "TakeOffset", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TakeOffset_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "TakeOffsetDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.TakeOffset_NUD.Location = new System.Drawing.Point(142, 84);
            this.TakeOffset_NUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.TakeOffset_NUD.Name = "TakeOffset_NUD";
            this.TakeOffset_NUD.Size = new System.Drawing.Size(55, 20);
            this.TakeOffset_NUD.TabIndex = 7;
            // 
            // TakeSpread_NUD
            // 
            this.TakeSpread_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "TakeSpread", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TakeSpread_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "TakeSpreadDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.TakeSpread_NUD.Location = new System.Drawing.Point(142, 61);
            this.TakeSpread_NUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.TakeSpread_NUD.Name = "TakeSpread_NUD";
            this.TakeSpread_NUD.Size = new System.Drawing.Size(55, 20);
            this.TakeSpread_NUD.TabIndex = 5;
            // 
            // StopSpread_NUD
            // 
            this.StopSpread_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SecInfoBindingSource, "StopSpread", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.StopSpread_NUD.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SecInfoBindingSource, "StopSpreadDecimalPlaces", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.StopSpread_NUD.Location = new System.Drawing.Point(142, 38);
            this.StopSpread_NUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.StopSpread_NUD.Name = "StopSpread_NUD";
            this.StopSpread_NUD.Size = new System.Drawing.Size(55, 20);
            this.StopSpread_NUD.TabIndex = 3;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(5, 40);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(94, 13);
            this.label32.TabIndex = 35;
            this.label32.Text = "Спрэд стоп-лосс:";
            // 
            // SecuritiesDGV
            // 
            this.SecuritiesDGV.AllowUserToAddRows = false;
            this.SecuritiesDGV.AllowUserToDeleteRows = false;
            this.SecuritiesDGV.AllowUserToOrderColumns = true;
            this.SecuritiesDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SecuritiesDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.SecuritiesDGV.AutoGenerateColumns = false;
            this.SecuritiesDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.SecuritiesDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.SecuritiesDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SecuritiesDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SecuritiesDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.SecuritiesDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SecuritiesDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.secCodeDataGridViewTextBoxColumn,
            this.classCodeDataGridViewTextBoxColumn,
            this.LargeOrder,
            this.AutoStopLossStateImg});
            this.SecuritiesDGV.DataSource = this.SecInfoBindingSource;
            this.SecuritiesDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SecuritiesDGV.GridColor = System.Drawing.Color.LightGray;
            this.SecuritiesDGV.Location = new System.Drawing.Point(0, 25);
            this.SecuritiesDGV.Margin = new System.Windows.Forms.Padding(0);
            this.SecuritiesDGV.MultiSelect = false;
            this.SecuritiesDGV.Name = "SecuritiesDGV";
            this.SecuritiesDGV.ReadOnly = true;
            this.SecuritiesDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.SecuritiesDGV.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.ForestGreen;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            this.SecuritiesDGV.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.SecuritiesDGV.RowTemplate.Height = 18;
            this.SecuritiesDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SecuritiesDGV.ShowEditingIcon = false;
            this.SecuritiesDGV.Size = new System.Drawing.Size(246, 328);
            this.SecuritiesDGV.TabIndex = 4;
            // 
            // secCodeDataGridViewTextBoxColumn
            // 
            this.secCodeDataGridViewTextBoxColumn.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn.FillWeight = 39F;
            this.secCodeDataGridViewTextBoxColumn.HeaderText = "Код бумаги";
            this.secCodeDataGridViewTextBoxColumn.Name = "secCodeDataGridViewTextBoxColumn";
            this.secCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // classCodeDataGridViewTextBoxColumn
            // 
            this.classCodeDataGridViewTextBoxColumn.DataPropertyName = "ClassCode";
            this.classCodeDataGridViewTextBoxColumn.FillWeight = 39F;
            this.classCodeDataGridViewTextBoxColumn.HeaderText = "Код класса";
            this.classCodeDataGridViewTextBoxColumn.Name = "classCodeDataGridViewTextBoxColumn";
            this.classCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // LargeOrder
            // 
            this.LargeOrder.DataPropertyName = "LargeOrder";
            this.LargeOrder.FillWeight = 22F;
            this.LargeOrder.HeaderText = "Крупная заявка";
            this.LargeOrder.Name = "LargeOrder";
            this.LargeOrder.ReadOnly = true;
            // 
            // AutoStopLossStateImg
            // 
            this.AutoStopLossStateImg.DataPropertyName = "AutoStopLossStateImg";
            this.AutoStopLossStateImg.FillWeight = 10F;
            this.AutoStopLossStateImg.HeaderText = "Стоп-заявки";
            this.AutoStopLossStateImg.Name = "AutoStopLossStateImg";
            this.AutoStopLossStateImg.ReadOnly = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSec_TSButton,
            this.EditSec_TSButton,
            this.DeleteSec_TSButton,
            this.toolStripSeparator1,
            this.ImportSec_TSButton,
            this.toolStripSeparator2,
            this.UpSec_TSButton,
            this.DownSec_TSButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(246, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // AddSec_TSButton
            // 
            this.AddSec_TSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddSec_TSButton.Image = global::Scalper.Properties.Resources.plus_16;
            this.AddSec_TSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSec_TSButton.Name = "AddSec_TSButton";
            this.AddSec_TSButton.Size = new System.Drawing.Size(23, 22);
            this.AddSec_TSButton.Text = "Добавить";
            this.AddSec_TSButton.Click += new System.EventHandler(this.AddSec_TSButton_Click);
            // 
            // EditSec_TSButton
            // 
            this.EditSec_TSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditSec_TSButton.Image = global::Scalper.Properties.Resources.edit_16;
            this.EditSec_TSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditSec_TSButton.Name = "EditSec_TSButton";
            this.EditSec_TSButton.Size = new System.Drawing.Size(23, 22);
            this.EditSec_TSButton.Text = "Редактировать";
            this.EditSec_TSButton.Click += new System.EventHandler(this.EditSec_TSButton_Click);
            // 
            // DeleteSec_TSButton
            // 
            this.DeleteSec_TSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteSec_TSButton.Image = global::Scalper.Properties.Resources.close_all_red_16;
            this.DeleteSec_TSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSec_TSButton.Name = "DeleteSec_TSButton";
            this.DeleteSec_TSButton.Size = new System.Drawing.Size(23, 22);
            this.DeleteSec_TSButton.Text = "Удалить";
            this.DeleteSec_TSButton.Click += new System.EventHandler(this.DeleteSec_TSButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ImportSec_TSButton
            // 
            this.ImportSec_TSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ImportSec_TSButton.Image = global::Scalper.Properties.Resources.import;
            this.ImportSec_TSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportSec_TSButton.Name = "ImportSec_TSButton";
            this.ImportSec_TSButton.Size = new System.Drawing.Size(23, 22);
            this.ImportSec_TSButton.Text = "Импорт из QUIK";
            this.ImportSec_TSButton.Click += new System.EventHandler(this.ImportSec_TSButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // UpSec_TSButton
            // 
            this.UpSec_TSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.UpSec_TSButton.Image = global::Scalper.Properties.Resources.br_up_16;
            this.UpSec_TSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UpSec_TSButton.Name = "UpSec_TSButton";
            this.UpSec_TSButton.Size = new System.Drawing.Size(23, 22);
            this.UpSec_TSButton.Text = "Переместить вверх";
            this.UpSec_TSButton.Click += new System.EventHandler(this.UpSec_TSButton_Click);
            // 
            // DownSec_TSButton
            // 
            this.DownSec_TSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DownSec_TSButton.Image = global::Scalper.Properties.Resources.br_down_16;
            this.DownSec_TSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownSec_TSButton.Name = "DownSec_TSButton";
            this.DownSec_TSButton.Size = new System.Drawing.Size(23, 22);
            this.DownSec_TSButton.Text = "Переместить вниз";
            this.DownSec_TSButton.Click += new System.EventHandler(this.DownSec_TSButton_Click);
            // 
            // AccountsTab
            // 
            this.AccountsTab.Controls.Add(this.groupBox3);
            this.AccountsTab.Controls.Add(this.groupBox1);
            this.AccountsTab.Location = new System.Drawing.Point(4, 22);
            this.AccountsTab.Name = "AccountsTab";
            this.AccountsTab.Padding = new System.Windows.Forms.Padding(3);
            this.AccountsTab.Size = new System.Drawing.Size(520, 359);
            this.AccountsTab.TabIndex = 4;
            this.AccountsTab.Text = "Счета";
            this.AccountsTab.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.FortsAccountBox);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(3, 123);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(514, 48);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Срочный рынок";
            // 
            // FortsAccountBox
            // 
            this.FortsAccountBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DOM_PropertiesBSource, "FortsAccount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FortsAccountBox.FormattingEnabled = true;
            this.FortsAccountBox.Location = new System.Drawing.Point(303, 16);
            this.FortsAccountBox.Name = "FortsAccountBox";
            this.FortsAccountBox.Size = new System.Drawing.Size(126, 21);
            this.FortsAccountBox.TabIndex = 4;
            this.FortsAccountBox.Text = "SPBFUT000000";
            // 
            // DOM_PropertiesBSource
            // 
            this.DOM_PropertiesBSource.DataSource = typeof(Scalper.Forms.DOM_Properties);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Торговый счет:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.LimitKind_NumericUpDown);
            this.groupBox1.Controls.Add(this.LimitKind_label);
            this.groupBox1.Controls.Add(this.ClientCodeBox);
            this.groupBox1.Controls.Add(this.MicexAccountBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(514, 120);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Фондовый рынок";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "LimitsInPieces", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox1.Location = new System.Drawing.Point(10, 91);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(396, 17);
            this.checkBox1.TabIndex = 9;
            this.checkBox1.Text = "Размер позиции в таблице лимитов по бумагам транслируется в штуках";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // LimitKind_NumericUpDown
            // 
            this.LimitKind_NumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.DOM_PropertiesBSource, "LimitKind", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LimitKind_NumericUpDown.Location = new System.Drawing.Point(303, 64);
            this.LimitKind_NumericUpDown.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.LimitKind_NumericUpDown.Name = "LimitKind_NumericUpDown";
            this.LimitKind_NumericUpDown.Size = new System.Drawing.Size(55, 20);
            this.LimitKind_NumericUpDown.TabIndex = 8;
            // 
            // LimitKind_label
            // 
            this.LimitKind_label.AutoSize = true;
            this.LimitKind_label.Location = new System.Drawing.Point(7, 67);
            this.LimitKind_label.Name = "LimitKind_label";
            this.LimitKind_label.Size = new System.Drawing.Size(91, 13);
            this.LimitKind_label.TabIndex = 7;
            this.LimitKind_label.Text = "Вид лимита (T+):";
            // 
            // ClientCodeBox
            // 
            this.ClientCodeBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DOM_PropertiesBSource, "ClientCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ClientCodeBox.FormattingEnabled = true;
            this.ClientCodeBox.Location = new System.Drawing.Point(303, 16);
            this.ClientCodeBox.Name = "ClientCodeBox";
            this.ClientCodeBox.Size = new System.Drawing.Size(126, 21);
            this.ClientCodeBox.TabIndex = 4;
            this.ClientCodeBox.Text = "11111";
            // 
            // MicexAccountBox
            // 
            this.MicexAccountBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DOM_PropertiesBSource, "Account", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MicexAccountBox.FormattingEnabled = true;
            this.MicexAccountBox.Location = new System.Drawing.Point(303, 40);
            this.MicexAccountBox.Name = "MicexAccountBox";
            this.MicexAccountBox.Size = new System.Drawing.Size(126, 21);
            this.MicexAccountBox.TabIndex = 4;
            this.MicexAccountBox.Text = "NL0000000000";
            // 
            // StylesTab
            // 
            this.StylesTab.Controls.Add(this.splitContainer2);
            this.StylesTab.Location = new System.Drawing.Point(4, 22);
            this.StylesTab.Name = "StylesTab";
            this.StylesTab.Padding = new System.Windows.Forms.Padding(3);
            this.StylesTab.Size = new System.Drawing.Size(520, 359);
            this.StylesTab.TabIndex = 2;
            this.StylesTab.Text = "Внешний вид";
            this.StylesTab.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox11);
            this.splitContainer2.Panel1.Controls.Add(this.groupBox2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.groupBox13);
            this.splitContainer2.Panel2.Controls.Add(this.groupBox5);
            this.splitContainer2.Size = new System.Drawing.Size(514, 353);
            this.splitContainer2.SplitterDistance = 270;
            this.splitContainer2.TabIndex = 2;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.ToolsPanelPositionComboBox);
            this.groupBox11.Controls.Add(this.label23);
            this.groupBox11.Controls.Add(this.ToolsDataGridView);
            this.groupBox11.Controls.Add(this.UpButton);
            this.groupBox11.Controls.Add(this.checkBox6);
            this.groupBox11.Controls.Add(this.DownButton);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.Location = new System.Drawing.Point(0, 175);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(270, 178);
            this.groupBox11.TabIndex = 2;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Панель инструментов";
            // 
            // ToolsPanelPositionComboBox
            // 
            this.ToolsPanelPositionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ToolsPanelPositionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToolsPanelPositionComboBox.FormattingEnabled = true;
            this.ToolsPanelPositionComboBox.Items.AddRange(new object[] {
            "Снизу",
            "Сверху",
            "Слева",
            "Справа"});
            this.ToolsPanelPositionComboBox.Location = new System.Drawing.Point(189, 133);
            this.ToolsPanelPositionComboBox.Name = "ToolsPanelPositionComboBox";
            this.ToolsPanelPositionComboBox.Size = new System.Drawing.Size(68, 21);
            this.ToolsPanelPositionComboBox.TabIndex = 11;
            // 
            // label23
            // 
            this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 136);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(181, 13);
            this.label23.TabIndex = 16;
            this.label23.Text = "Положение панели инструментов:";
            // 
            // ToolsDataGridView
            // 
            this.ToolsDataGridView.AllowUserToAddRows = false;
            this.ToolsDataGridView.AllowUserToDeleteRows = false;
            this.ToolsDataGridView.AllowUserToResizeColumns = false;
            this.ToolsDataGridView.AllowUserToResizeRows = false;
            this.ToolsDataGridView.AutoGenerateColumns = false;
            this.ToolsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ToolsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.ToolsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ToolsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.ToolsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ToolsDataGridView.ColumnHeadersVisible = false;
            this.ToolsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isCheckedDataGridViewCheckBoxColumn,
            this.buttonImgDataGridViewImageColumn,
            this.nameDataGridViewTextBoxColumn});
            this.ToolsDataGridView.DataSource = this.DOMToolsBSource;
            this.ToolsDataGridView.Location = new System.Drawing.Point(7, 19);
            this.ToolsDataGridView.MultiSelect = false;
            this.ToolsDataGridView.Name = "ToolsDataGridView";
            this.ToolsDataGridView.RowHeadersVisible = false;
            this.ToolsDataGridView.RowTemplate.Height = 17;
            this.ToolsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ToolsDataGridView.Size = new System.Drawing.Size(222, 108);
            this.ToolsDataGridView.TabIndex = 8;
            this.ToolsDataGridView.TabStop = false;
            this.ToolsDataGridView.SelectionChanged += new System.EventHandler(this.ToolsDataGridView_SelectionChanged);
            // 
            // isCheckedDataGridViewCheckBoxColumn
            // 
            this.isCheckedDataGridViewCheckBoxColumn.DataPropertyName = "IsChecked";
            this.isCheckedDataGridViewCheckBoxColumn.FillWeight = 15F;
            this.isCheckedDataGridViewCheckBoxColumn.HeaderText = "IsChecked";
            this.isCheckedDataGridViewCheckBoxColumn.Name = "isCheckedDataGridViewCheckBoxColumn";
            this.isCheckedDataGridViewCheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // buttonImgDataGridViewImageColumn
            // 
            this.buttonImgDataGridViewImageColumn.DataPropertyName = "ButtonImg";
            this.buttonImgDataGridViewImageColumn.FillWeight = 15F;
            this.buttonImgDataGridViewImageColumn.HeaderText = "ButtonImg";
            this.buttonImgDataGridViewImageColumn.Name = "buttonImgDataGridViewImageColumn";
            this.buttonImgDataGridViewImageColumn.ReadOnly = true;
            this.buttonImgDataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.FillWeight = 70F;
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // DOMToolsBSource
            // 
            this.DOMToolsBSource.DataSource = typeof(Scalper.DOMTool);
            // 
            // UpButton
            // 
            this.UpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UpButton.Image = global::Scalper.Properties.Resources.br_up_16;
            this.UpButton.Location = new System.Drawing.Point(235, 18);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(28, 20);
            this.UpButton.TabIndex = 9;
            this.UpButton.UseVisualStyleBackColor = true;
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // checkBox6
            // 
            this.checkBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox6.AutoSize = true;
            this.checkBox6.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "FlowLayoutPanelShowLabels", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox6.Location = new System.Drawing.Point(8, 156);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(189, 17);
            this.checkBox6.TabIndex = 12;
            this.checkBox6.Text = "Отображать обозначения полей";
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // DownButton
            // 
            this.DownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DownButton.Image = global::Scalper.Properties.Resources.br_down_16;
            this.DownButton.Location = new System.Drawing.Point(235, 42);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(28, 20);
            this.DownButton.TabIndex = 10;
            this.DownButton.UseVisualStyleBackColor = true;
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numericUpDown6);
            this.groupBox2.Controls.Add(this.RowsHeight_NUD);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.checkBox3);
            this.groupBox2.Controls.Add(this.DOMDisperseCheckBox);
            this.groupBox2.Controls.Add(this.OnTopCheckBox);
            this.groupBox2.Controls.Add(this.DOM_BuyOnTopCheckBox);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(270, 175);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Вид окна котировок";
            // 
            // numericUpDown6
            // 
            this.numericUpDown6.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.DOM_PropertiesBSource, "FontSize", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericUpDown6.Location = new System.Drawing.Point(196, 66);
            this.numericUpDown6.Maximum = new decimal(new int[] {
            72,
            0,
            0,
            0});
            this.numericUpDown6.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDown6.Name = "numericUpDown6";
            this.numericUpDown6.Size = new System.Drawing.Size(48, 20);
            this.numericUpDown6.TabIndex = 4;
            this.numericUpDown6.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // RowsHeight_NUD
            // 
            this.RowsHeight_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.DOM_PropertiesBSource, "RowsHeight", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.RowsHeight_NUD.Location = new System.Drawing.Point(92, 66);
            this.RowsHeight_NUD.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.RowsHeight_NUD.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.RowsHeight_NUD.Name = "RowsHeight_NUD";
            this.RowsHeight_NUD.Size = new System.Drawing.Size(48, 20);
            this.RowsHeight_NUD.TabIndex = 3;
            this.RowsHeight_NUD.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(149, 68);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(44, 13);
            this.label19.TabIndex = 6;
            this.label19.Text = "Шрифт:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 68);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Высота строки:";
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "AlwaysShowOwnOrders", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox3.Location = new System.Drawing.Point(8, 154);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(163, 17);
            this.checkBox3.TabIndex = 7;
            this.checkBox3.Text = "Свои заявки видны всегда";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // DOMDisperseCheckBox
            // 
            this.DOMDisperseCheckBox.AutoSize = true;
            this.DOMDisperseCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "Disperse", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DOMDisperseCheckBox.Location = new System.Drawing.Point(8, 132);
            this.DOMDisperseCheckBox.Name = "DOMDisperseCheckBox";
            this.DOMDisperseCheckBox.Size = new System.Drawing.Size(169, 17);
            this.DOMDisperseCheckBox.TabIndex = 6;
            this.DOMDisperseCheckBox.Text = "Строки с нулевым объемом";
            this.DOMDisperseCheckBox.UseVisualStyleBackColor = true;
            // 
            // OnTopCheckBox
            // 
            this.OnTopCheckBox.AutoSize = true;
            this.OnTopCheckBox.Checked = true;
            this.OnTopCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OnTopCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "OnTop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.OnTopCheckBox.Location = new System.Drawing.Point(8, 88);
            this.OnTopCheckBox.Name = "OnTopCheckBox";
            this.OnTopCheckBox.Size = new System.Drawing.Size(116, 17);
            this.OnTopCheckBox.TabIndex = 5;
            this.OnTopCheckBox.Text = "Поверх всех окон";
            this.OnTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // DOM_BuyOnTopCheckBox
            // 
            this.DOM_BuyOnTopCheckBox.AutoSize = true;
            this.DOM_BuyOnTopCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "BuyOnTop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DOM_BuyOnTopCheckBox.Location = new System.Drawing.Point(8, 110);
            this.DOM_BuyOnTopCheckBox.Name = "DOM_BuyOnTopCheckBox";
            this.DOM_BuyOnTopCheckBox.Size = new System.Drawing.Size(169, 17);
            this.DOM_BuyOnTopCheckBox.TabIndex = 5;
            this.DOM_BuyOnTopCheckBox.Text = "Покупку показывать сверху";
            this.DOM_BuyOnTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.DOM_ViewTypeRadioButton2);
            this.panel2.Controls.Add(this.DOM_ViewTypeRadioButton1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 53);
            this.panel2.TabIndex = 0;
            // 
            // DOM_ViewTypeRadioButton2
            // 
            this.DOM_ViewTypeRadioButton2.AutoSize = true;
            this.DOM_ViewTypeRadioButton2.Image = global::Scalper.Properties.Resources.DOM_type_1;
            this.DOM_ViewTypeRadioButton2.Location = new System.Drawing.Point(129, 0);
            this.DOM_ViewTypeRadioButton2.Name = "DOM_ViewTypeRadioButton2";
            this.DOM_ViewTypeRadioButton2.Padding = new System.Windows.Forms.Padding(2);
            this.DOM_ViewTypeRadioButton2.Size = new System.Drawing.Size(66, 52);
            this.DOM_ViewTypeRadioButton2.TabIndex = 1;
            this.DOM_ViewTypeRadioButton2.UseVisualStyleBackColor = true;
            this.DOM_ViewTypeRadioButton2.CheckedChanged += new System.EventHandler(this.DOM_ViewTypeRadioButton2_CheckedChanged);
            // 
            // DOM_ViewTypeRadioButton1
            // 
            this.DOM_ViewTypeRadioButton1.AutoSize = true;
            this.DOM_ViewTypeRadioButton1.Checked = true;
            this.DOM_ViewTypeRadioButton1.Image = global::Scalper.Properties.Resources.DOM_type_2;
            this.DOM_ViewTypeRadioButton1.Location = new System.Drawing.Point(45, 0);
            this.DOM_ViewTypeRadioButton1.Name = "DOM_ViewTypeRadioButton1";
            this.DOM_ViewTypeRadioButton1.Padding = new System.Windows.Forms.Padding(2);
            this.DOM_ViewTypeRadioButton1.Size = new System.Drawing.Size(66, 52);
            this.DOM_ViewTypeRadioButton1.TabIndex = 0;
            this.DOM_ViewTypeRadioButton1.TabStop = true;
            this.DOM_ViewTypeRadioButton1.UseVisualStyleBackColor = true;
            this.DOM_ViewTypeRadioButton1.CheckedChanged += new System.EventHandler(this.DOM_ViewTypeRadioButton1_CheckedChanged);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.checkBox8);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox13.Location = new System.Drawing.Point(0, 257);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(240, 96);
            this.groupBox13.TabIndex = 4;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Дополнительно";
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "ShowShortName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox8.Location = new System.Drawing.Point(8, 20);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(222, 17);
            this.checkBox8.TabIndex = 0;
            this.checkBox8.Text = "Название инструмента вместо тикера";
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.LargeOrderBold);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.LargeSO_FontColor);
            this.groupBox5.Controls.Add(this.LargeSO_ColorSelector);
            this.groupBox5.Controls.Add(this.LargeSO_TB);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.LargeBO_FontColor);
            this.groupBox5.Controls.Add(this.LargeBO_ColorSelector);
            this.groupBox5.Controls.Add(this.LargeBO_TB);
            this.groupBox5.Controls.Add(this.checkBox7);
            this.groupBox5.Controls.Add(this.GridColor_ColorSelector);
            this.groupBox5.Controls.Add(this.GridColor_TB);
            this.groupBox5.Controls.Add(this.checkBox11);
            this.groupBox5.Controls.Add(this.AveragePositionPriceBold);
            this.groupBox5.Controls.Add(this.AvPosPrice_FontColor);
            this.groupBox5.Controls.Add(this.AvPosPrice_ColorSelector);
            this.groupBox5.Controls.Add(this.AvPosPrice_TB);
            this.groupBox5.Controls.Add(this.MarkAveragePositionPrice);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.SpreadBG_FontColor);
            this.groupBox5.Controls.Add(this.SellBG_FontColor);
            this.groupBox5.Controls.Add(this.BuyBG_FontColor);
            this.groupBox5.Controls.Add(this.SpreadBG_ColorSelector);
            this.groupBox5.Controls.Add(this.SellBG_ColorSelector);
            this.groupBox5.Controls.Add(this.SpreadBG_TB);
            this.groupBox5.Controls.Add(this.SellBG_TB);
            this.groupBox5.Controls.Add(this.BuyBG_ColorSelector);
            this.groupBox5.Controls.Add(this.BuyBG_TB);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox5.Size = new System.Drawing.Size(240, 257);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Цвета";
            // 
            // LargeOrderBold
            // 
            this.LargeOrderBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.LargeOrderBold.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "LargeOrderBold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LargeOrderBold.Image = global::Scalper.Properties.Resources.text_bold_16;
            this.LargeOrderBold.Location = new System.Drawing.Point(204, 207);
            this.LargeOrderBold.Name = "LargeOrderBold";
            this.LargeOrderBold.Size = new System.Drawing.Size(26, 26);
            this.LargeOrderBold.TabIndex = 57;
            this.LargeOrderBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 225);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(73, 13);
            this.label14.TabIndex = 52;
            this.label14.Text = "Кр. продажа:";
            // 
            // LargeSO_FontColor
            // 
            this.LargeSO_FontColor.Image = global::Scalper.Properties.Resources.edit_color_16;
            this.LargeSO_FontColor.Location = new System.Drawing.Point(175, 221);
            this.LargeSO_FontColor.Name = "LargeSO_FontColor";
            this.LargeSO_FontColor.Size = new System.Drawing.Size(26, 26);
            this.LargeSO_FontColor.TabIndex = 60;
            this.LargeSO_FontColor.UseVisualStyleBackColor = true;
            this.LargeSO_FontColor.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // LargeSO_ColorSelector
            // 
            this.LargeSO_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.LargeSO_ColorSelector.Location = new System.Drawing.Point(147, 221);
            this.LargeSO_ColorSelector.Name = "LargeSO_ColorSelector";
            this.LargeSO_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.LargeSO_ColorSelector.TabIndex = 59;
            this.LargeSO_ColorSelector.UseVisualStyleBackColor = true;
            this.LargeSO_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // LargeSO_TB
            // 
            this.LargeSO_TB.BackColor = System.Drawing.Color.White;
            this.LargeSO_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "LargeSellOrderBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LargeSO_TB.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.DOM_PropertiesBSource, "LargeSellOrderTextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LargeSO_TB.Location = new System.Drawing.Point(90, 225);
            this.LargeSO_TB.Name = "LargeSO_TB";
            this.LargeSO_TB.ReadOnly = true;
            this.LargeSO_TB.Size = new System.Drawing.Size(53, 20);
            this.LargeSO_TB.TabIndex = 58;
            this.LargeSO_TB.TabStop = false;
            this.LargeSO_TB.Text = "1234.56";
            this.LargeSO_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 199);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 13);
            this.label5.TabIndex = 48;
            this.label5.Text = "Кр. покупка:";
            // 
            // LargeBO_FontColor
            // 
            this.LargeBO_FontColor.Image = global::Scalper.Properties.Resources.edit_color_16;
            this.LargeBO_FontColor.Location = new System.Drawing.Point(175, 195);
            this.LargeBO_FontColor.Name = "LargeBO_FontColor";
            this.LargeBO_FontColor.Size = new System.Drawing.Size(26, 26);
            this.LargeBO_FontColor.TabIndex = 56;
            this.LargeBO_FontColor.UseVisualStyleBackColor = true;
            this.LargeBO_FontColor.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // LargeBO_ColorSelector
            // 
            this.LargeBO_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.LargeBO_ColorSelector.Location = new System.Drawing.Point(147, 195);
            this.LargeBO_ColorSelector.Name = "LargeBO_ColorSelector";
            this.LargeBO_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.LargeBO_ColorSelector.TabIndex = 55;
            this.LargeBO_ColorSelector.UseVisualStyleBackColor = true;
            this.LargeBO_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // LargeBO_TB
            // 
            this.LargeBO_TB.BackColor = System.Drawing.Color.White;
            this.LargeBO_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "LargeBuyOrderBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LargeBO_TB.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.DOM_PropertiesBSource, "LargeBuyOrderTextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LargeBO_TB.Location = new System.Drawing.Point(90, 199);
            this.LargeBO_TB.Name = "LargeBO_TB";
            this.LargeBO_TB.ReadOnly = true;
            this.LargeBO_TB.Size = new System.Drawing.Size(53, 20);
            this.LargeBO_TB.TabIndex = 54;
            this.LargeBO_TB.TabStop = false;
            this.LargeBO_TB.Text = "1234.56";
            this.LargeBO_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "MarkLargeOrders", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox7.Location = new System.Drawing.Point(9, 174);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(169, 17);
            this.checkBox7.TabIndex = 53;
            this.checkBox7.Text = "Выделение крупной заявки:";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // GridColor_ColorSelector
            // 
            this.GridColor_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.GridColor_ColorSelector.Location = new System.Drawing.Point(147, 94);
            this.GridColor_ColorSelector.Name = "GridColor_ColorSelector";
            this.GridColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.GridColor_ColorSelector.TabIndex = 46;
            this.GridColor_ColorSelector.UseVisualStyleBackColor = true;
            this.GridColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // GridColor_TB
            // 
            this.GridColor_TB.BackColor = System.Drawing.Color.White;
            this.GridColor_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "GridColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.GridColor_TB.Location = new System.Drawing.Point(90, 98);
            this.GridColor_TB.Name = "GridColor_TB";
            this.GridColor_TB.ReadOnly = true;
            this.GridColor_TB.Size = new System.Drawing.Size(53, 20);
            this.GridColor_TB.TabIndex = 45;
            this.GridColor_TB.TabStop = false;
            this.GridColor_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox11
            // 
            this.checkBox11.AutoSize = true;
            this.checkBox11.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "ShowGrid", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox11.Location = new System.Drawing.Point(9, 97);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(59, 17);
            this.checkBox11.TabIndex = 44;
            this.checkBox11.Text = "Сетка:";
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // AveragePositionPriceBold
            // 
            this.AveragePositionPriceBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.AveragePositionPriceBold.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "AveragePositionPriceBold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AveragePositionPriceBold.Image = global::Scalper.Properties.Resources.text_bold_16;
            this.AveragePositionPriceBold.Location = new System.Drawing.Point(204, 145);
            this.AveragePositionPriceBold.Name = "AveragePositionPriceBold";
            this.AveragePositionPriceBold.Size = new System.Drawing.Size(26, 26);
            this.AveragePositionPriceBold.TabIndex = 51;
            this.AveragePositionPriceBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AveragePositionPriceBold.CheckedChanged += new System.EventHandler(this.AveragePositionPriceBold_CheckedChanged);
            // 
            // AvPosPrice_FontColor
            // 
            this.AvPosPrice_FontColor.Image = global::Scalper.Properties.Resources.edit_color_16;
            this.AvPosPrice_FontColor.Location = new System.Drawing.Point(175, 145);
            this.AvPosPrice_FontColor.Name = "AvPosPrice_FontColor";
            this.AvPosPrice_FontColor.Size = new System.Drawing.Size(26, 26);
            this.AvPosPrice_FontColor.TabIndex = 50;
            this.AvPosPrice_FontColor.UseVisualStyleBackColor = true;
            this.AvPosPrice_FontColor.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // AvPosPrice_ColorSelector
            // 
            this.AvPosPrice_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.AvPosPrice_ColorSelector.Location = new System.Drawing.Point(147, 145);
            this.AvPosPrice_ColorSelector.Name = "AvPosPrice_ColorSelector";
            this.AvPosPrice_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.AvPosPrice_ColorSelector.TabIndex = 49;
            this.AvPosPrice_ColorSelector.UseVisualStyleBackColor = true;
            this.AvPosPrice_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // AvPosPrice_TB
            // 
            this.AvPosPrice_TB.BackColor = System.Drawing.Color.White;
            this.AvPosPrice_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "AveragePositionPriceBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AvPosPrice_TB.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.DOM_PropertiesBSource, "AveragePositionPriceTextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AvPosPrice_TB.Location = new System.Drawing.Point(90, 149);
            this.AvPosPrice_TB.Name = "AvPosPrice_TB";
            this.AvPosPrice_TB.ReadOnly = true;
            this.AvPosPrice_TB.Size = new System.Drawing.Size(53, 20);
            this.AvPosPrice_TB.TabIndex = 48;
            this.AvPosPrice_TB.TabStop = false;
            this.AvPosPrice_TB.Text = "1234.56";
            this.AvPosPrice_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // MarkAveragePositionPrice
            // 
            this.MarkAveragePositionPrice.AutoSize = true;
            this.MarkAveragePositionPrice.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.DOM_PropertiesBSource, "MarkAveragePositionPrice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MarkAveragePositionPrice.Location = new System.Drawing.Point(9, 123);
            this.MarkAveragePositionPrice.Name = "MarkAveragePositionPrice";
            this.MarkAveragePositionPrice.Size = new System.Drawing.Size(144, 17);
            this.MarkAveragePositionPrice.TabIndex = 47;
            this.MarkAveragePositionPrice.Text = "Средняя цена позиции:";
            this.MarkAveragePositionPrice.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "Спред:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 33;
            this.label8.Text = "Продажа:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 31;
            this.label9.Text = "Покупка:";
            // 
            // SpreadBG_FontColor
            // 
            this.SpreadBG_FontColor.Image = global::Scalper.Properties.Resources.edit_color_16;
            this.SpreadBG_FontColor.Location = new System.Drawing.Point(175, 68);
            this.SpreadBG_FontColor.Name = "SpreadBG_FontColor";
            this.SpreadBG_FontColor.Size = new System.Drawing.Size(26, 26);
            this.SpreadBG_FontColor.TabIndex = 30;
            this.SpreadBG_FontColor.UseVisualStyleBackColor = true;
            this.SpreadBG_FontColor.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // SellBG_FontColor
            // 
            this.SellBG_FontColor.Image = global::Scalper.Properties.Resources.edit_color_16;
            this.SellBG_FontColor.Location = new System.Drawing.Point(175, 42);
            this.SellBG_FontColor.Name = "SellBG_FontColor";
            this.SellBG_FontColor.Size = new System.Drawing.Size(26, 26);
            this.SellBG_FontColor.TabIndex = 27;
            this.SellBG_FontColor.UseVisualStyleBackColor = true;
            this.SellBG_FontColor.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // BuyBG_FontColor
            // 
            this.BuyBG_FontColor.Image = global::Scalper.Properties.Resources.edit_color_16;
            this.BuyBG_FontColor.Location = new System.Drawing.Point(175, 16);
            this.BuyBG_FontColor.Name = "BuyBG_FontColor";
            this.BuyBG_FontColor.Size = new System.Drawing.Size(26, 26);
            this.BuyBG_FontColor.TabIndex = 24;
            this.BuyBG_FontColor.UseVisualStyleBackColor = true;
            this.BuyBG_FontColor.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // SpreadBG_ColorSelector
            // 
            this.SpreadBG_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.SpreadBG_ColorSelector.Location = new System.Drawing.Point(147, 68);
            this.SpreadBG_ColorSelector.Name = "SpreadBG_ColorSelector";
            this.SpreadBG_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.SpreadBG_ColorSelector.TabIndex = 29;
            this.SpreadBG_ColorSelector.UseVisualStyleBackColor = true;
            this.SpreadBG_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // SellBG_ColorSelector
            // 
            this.SellBG_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.SellBG_ColorSelector.Location = new System.Drawing.Point(147, 42);
            this.SellBG_ColorSelector.Name = "SellBG_ColorSelector";
            this.SellBG_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.SellBG_ColorSelector.TabIndex = 26;
            this.SellBG_ColorSelector.UseVisualStyleBackColor = true;
            this.SellBG_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // SpreadBG_TB
            // 
            this.SpreadBG_TB.BackColor = System.Drawing.Color.White;
            this.SpreadBG_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "SpreadBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.SpreadBG_TB.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.DOM_PropertiesBSource, "SpreadTextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.SpreadBG_TB.Location = new System.Drawing.Point(90, 72);
            this.SpreadBG_TB.Name = "SpreadBG_TB";
            this.SpreadBG_TB.ReadOnly = true;
            this.SpreadBG_TB.Size = new System.Drawing.Size(53, 20);
            this.SpreadBG_TB.TabIndex = 28;
            this.SpreadBG_TB.TabStop = false;
            this.SpreadBG_TB.Text = "1234.56";
            this.SpreadBG_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // SellBG_TB
            // 
            this.SellBG_TB.BackColor = System.Drawing.Color.White;
            this.SellBG_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "SellBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.SellBG_TB.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.DOM_PropertiesBSource, "SellTextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.SellBG_TB.Location = new System.Drawing.Point(90, 46);
            this.SellBG_TB.Name = "SellBG_TB";
            this.SellBG_TB.ReadOnly = true;
            this.SellBG_TB.Size = new System.Drawing.Size(53, 20);
            this.SellBG_TB.TabIndex = 25;
            this.SellBG_TB.TabStop = false;
            this.SellBG_TB.Text = "1234.56";
            this.SellBG_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // BuyBG_ColorSelector
            // 
            this.BuyBG_ColorSelector.Image = global::Scalper.Properties.Resources.color_swatch_16;
            this.BuyBG_ColorSelector.Location = new System.Drawing.Point(147, 16);
            this.BuyBG_ColorSelector.Name = "BuyBG_ColorSelector";
            this.BuyBG_ColorSelector.Size = new System.Drawing.Size(26, 26);
            this.BuyBG_ColorSelector.TabIndex = 23;
            this.BuyBG_ColorSelector.UseVisualStyleBackColor = true;
            this.BuyBG_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
            // 
            // BuyBG_TB
            // 
            this.BuyBG_TB.BackColor = System.Drawing.Color.White;
            this.BuyBG_TB.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.DOM_PropertiesBSource, "BuyBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.BuyBG_TB.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.DOM_PropertiesBSource, "BuyTextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.BuyBG_TB.Location = new System.Drawing.Point(90, 20);
            this.BuyBG_TB.Name = "BuyBG_TB";
            this.BuyBG_TB.ReadOnly = true;
            this.BuyBG_TB.Size = new System.Drawing.Size(53, 20);
            this.BuyBG_TB.TabIndex = 22;
            this.BuyBG_TB.TabStop = false;
            this.BuyBG_TB.Text = "1234.56";
            this.BuyBG_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // HotKeysTab
            // 
            this.HotKeysTab.Controls.Add(this.DescriptionLabel);
            this.HotKeysTab.Controls.Add(this.ChangeHK);
            this.HotKeysTab.Controls.Add(this.textBox1);
            this.HotKeysTab.Controls.Add(this.HKGridView);
            this.HotKeysTab.Location = new System.Drawing.Point(4, 22);
            this.HotKeysTab.Name = "HotKeysTab";
            this.HotKeysTab.Padding = new System.Windows.Forms.Padding(3);
            this.HotKeysTab.Size = new System.Drawing.Size(520, 359);
            this.HotKeysTab.TabIndex = 1;
            this.HotKeysTab.Text = "Горячие клавиши";
            this.HotKeysTab.UseVisualStyleBackColor = true;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.AutoSize = true;
            this.DescriptionLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.HotKeysBindingSource, "Description", true));
            this.DescriptionLabel.Location = new System.Drawing.Point(3, 329);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(60, 13);
            this.DescriptionLabel.TabIndex = 14;
            this.DescriptionLabel.Text = "Description";
            // 
            // HotKeysBindingSource
            // 
            this.HotKeysBindingSource.DataSource = typeof(Scalper.Hkey);
            // 
            // ChangeHK
            // 
            this.ChangeHK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeHK.Location = new System.Drawing.Point(440, 322);
            this.ChangeHK.Name = "ChangeHK";
            this.ChangeHK.Size = new System.Drawing.Size(75, 26);
            this.ChangeHK.TabIndex = 12;
            this.ChangeHK.Text = "Изменить";
            this.ChangeHK.UseVisualStyleBackColor = true;
            this.ChangeHK.Click += new System.EventHandler(this.ChangeHK_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.HotKeysBindingSource, "Shortcut", true));
            this.textBox1.Location = new System.Drawing.Point(317, 326);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(114, 20);
            this.textBox1.TabIndex = 11;
            // 
            // HKGridView
            // 
            this.HKGridView.AllowUserToAddRows = false;
            this.HKGridView.AllowUserToDeleteRows = false;
            this.HKGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.HKGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.HKGridView.AutoGenerateColumns = false;
            this.HKGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.HKGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.HKGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.HKGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.HKGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.HKGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.descriptionDataGridViewTextBoxColumn,
            this.keyCodeDataGridViewTextBoxColumn});
            this.HKGridView.DataSource = this.HotKeysBindingSource;
            this.HKGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.HKGridView.GridColor = System.Drawing.Color.LightGray;
            this.HKGridView.Location = new System.Drawing.Point(3, 3);
            this.HKGridView.MultiSelect = false;
            this.HKGridView.Name = "HKGridView";
            this.HKGridView.ReadOnly = true;
            this.HKGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.HKGridView.RowHeadersVisible = false;
            this.HKGridView.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.ForestGreen;
            this.HKGridView.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.HKGridView.RowTemplate.Height = 20;
            this.HKGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.HKGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.HKGridView.ShowCellErrors = false;
            this.HKGridView.ShowCellToolTips = false;
            this.HKGridView.ShowEditingIcon = false;
            this.HKGridView.ShowRowErrors = false;
            this.HKGridView.Size = new System.Drawing.Size(514, 309);
            this.HKGridView.TabIndex = 0;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            this.descriptionDataGridViewTextBoxColumn.FillWeight = 70F;
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Действие";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // keyCodeDataGridViewTextBoxColumn
            // 
            this.keyCodeDataGridViewTextBoxColumn.DataPropertyName = "Shortcut";
            this.keyCodeDataGridViewTextBoxColumn.FillWeight = 30F;
            this.keyCodeDataGridViewTextBoxColumn.HeaderText = "Горячая клавиша";
            this.keyCodeDataGridViewTextBoxColumn.Name = "keyCodeDataGridViewTextBoxColumn";
            this.keyCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ТetworkTab
            // 
            this.ТetworkTab.Controls.Add(this.groupBox10);
            this.ТetworkTab.Controls.Add(this.groupBox9);
            this.ТetworkTab.Controls.Add(this.groupBox6);
            this.ТetworkTab.Controls.Add(this.groupBox7);
            this.ТetworkTab.Location = new System.Drawing.Point(4, 22);
            this.ТetworkTab.Name = "ТetworkTab";
            this.ТetworkTab.Padding = new System.Windows.Forms.Padding(3);
            this.ТetworkTab.Size = new System.Drawing.Size(520, 359);
            this.ТetworkTab.TabIndex = 3;
            this.ТetworkTab.Text = "Сеть";
            this.ТetworkTab.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label13);
            this.groupBox10.Controls.Add(this.label12);
            this.groupBox10.Controls.Add(this.ProxyPasswordTextBox);
            this.groupBox10.Controls.Add(this.ProxyLoginTextBox);
            this.groupBox10.Controls.Add(this.UseProxyLoginPassCheckBox);
            this.groupBox10.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::Scalper.Properties.Settings.Default, "ProxyUse", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox10.Enabled = global::Scalper.Properties.Settings.Default.ProxyUse;
            this.groupBox10.Location = new System.Drawing.Point(3, 162);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(514, 72);
            this.groupBox10.TabIndex = 4;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Идентификация пользователя";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseLoginPassword", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.label13.Location = new System.Drawing.Point(193, 46);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Пароль:";
            // 
            // ProxyConfigBSource
            // 
            this.ProxyConfigBSource.DataSource = typeof(Scalper.Forms.ProxyConfig);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseLoginPassword", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.label12.Location = new System.Drawing.Point(6, 46);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(32, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "Имя:";
            // 
            // ProxyPasswordTextBox
            // 
            this.ProxyPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.ProxyConfigBSource, "Password", true));
            this.ProxyPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseLoginPassword", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.ProxyPasswordTextBox.Location = new System.Drawing.Point(250, 43);
            this.ProxyPasswordTextBox.Name = "ProxyPasswordTextBox";
            this.ProxyPasswordTextBox.Size = new System.Drawing.Size(100, 20);
            this.ProxyPasswordTextBox.TabIndex = 7;
            this.ProxyPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // ProxyLoginTextBox
            // 
            this.ProxyLoginTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.ProxyConfigBSource, "Login", true));
            this.ProxyLoginTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseLoginPassword", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.ProxyLoginTextBox.Location = new System.Drawing.Point(47, 43);
            this.ProxyLoginTextBox.Name = "ProxyLoginTextBox";
            this.ProxyLoginTextBox.Size = new System.Drawing.Size(100, 20);
            this.ProxyLoginTextBox.TabIndex = 6;
            // 
            // UseProxyLoginPassCheckBox
            // 
            this.UseProxyLoginPassCheckBox.AutoSize = true;
            this.UseProxyLoginPassCheckBox.Checked = true;
            this.UseProxyLoginPassCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.UseProxyLoginPassCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.ProxyConfigBSource, "UseLoginPassword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.UseProxyLoginPassCheckBox.Location = new System.Drawing.Point(9, 20);
            this.UseProxyLoginPassCheckBox.Name = "UseProxyLoginPassCheckBox";
            this.UseProxyLoginPassCheckBox.Size = new System.Drawing.Size(283, 17);
            this.UseProxyLoginPassCheckBox.TabIndex = 5;
            this.UseProxyLoginPassCheckBox.Text = "Использовать идентификацию по имени и паролю";
            this.UseProxyLoginPassCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.HttpProxyPortNumericUpDown1);
            this.groupBox9.Controls.Add(this.label11);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.HttpProxyTextBox);
            this.groupBox9.Controls.Add(this.UseProxyCheckBox);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox9.Location = new System.Drawing.Point(3, 92);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(514, 70);
            this.groupBox9.TabIndex = 3;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Настройка прокси";
            // 
            // HttpProxyPortNumericUpDown1
            // 
            this.HttpProxyPortNumericUpDown1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.ProxyConfigBSource, "HttpProxyPort", true));
            this.HttpProxyPortNumericUpDown1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseProxy", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.HttpProxyPortNumericUpDown1.Enabled = false;
            this.HttpProxyPortNumericUpDown1.Location = new System.Drawing.Point(280, 41);
            this.HttpProxyPortNumericUpDown1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.HttpProxyPortNumericUpDown1.Name = "HttpProxyPortNumericUpDown1";
            this.HttpProxyPortNumericUpDown1.Size = new System.Drawing.Size(70, 20);
            this.HttpProxyPortNumericUpDown1.TabIndex = 4;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseProxy", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.label11.Enabled = false;
            this.label11.Location = new System.Drawing.Point(239, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(35, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Порт:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseProxy", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.label10.Enabled = false;
            this.label10.Location = new System.Drawing.Point(6, 44);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "HTTP Прокси:";
            // 
            // HttpProxyTextBox
            // 
            this.HttpProxyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.ProxyConfigBSource, "HttpProxy", true));
            this.HttpProxyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.ProxyConfigBSource, "UseProxy", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.HttpProxyTextBox.Enabled = false;
            this.HttpProxyTextBox.Location = new System.Drawing.Point(92, 41);
            this.HttpProxyTextBox.Name = "HttpProxyTextBox";
            this.HttpProxyTextBox.Size = new System.Drawing.Size(125, 20);
            this.HttpProxyTextBox.TabIndex = 3;
            // 
            // UseProxyCheckBox
            // 
            this.UseProxyCheckBox.AutoSize = true;
            this.UseProxyCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.ProxyConfigBSource, "UseProxy", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.UseProxyCheckBox.Location = new System.Drawing.Point(9, 20);
            this.UseProxyCheckBox.Name = "UseProxyCheckBox";
            this.UseProxyCheckBox.Size = new System.Drawing.Size(342, 17);
            this.UseProxyCheckBox.TabIndex = 2;
            this.UseProxyCheckBox.Text = "Использовать для соединения следующие настройки прокси:";
            this.UseProxyCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.CheckUpdateCB);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Location = new System.Drawing.Point(3, 48);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(514, 44);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Проверка обновлений";
            // 
            // CheckUpdateCB
            // 
            this.CheckUpdateCB.AutoSize = true;
            this.CheckUpdateCB.Checked = true;
            this.CheckUpdateCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckUpdateCB.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Scalper.Properties.Settings.Default, "CheckUpdate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CheckUpdateCB.Location = new System.Drawing.Point(9, 18);
            this.CheckUpdateCB.Name = "CheckUpdateCB";
            this.CheckUpdateCB.Size = new System.Drawing.Size(262, 17);
            this.CheckUpdateCB.TabIndex = 1;
            this.CheckUpdateCB.Text = "При запуске проверять наличие новой версии";
            this.CheckUpdateCB.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.QuikLuaConnectorPort_NumericUpDown);
            this.groupBox7.Controls.Add(this.label15);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox7.Location = new System.Drawing.Point(3, 3);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(514, 45);
            this.groupBox7.TabIndex = 7;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Параметры соединения с QUIK";
            // 
            // QuikLuaConnectorPort_NumericUpDown
            // 
            this.QuikLuaConnectorPort_NumericUpDown.Location = new System.Drawing.Point(280, 16);
            this.QuikLuaConnectorPort_NumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.QuikLuaConnectorPort_NumericUpDown.Name = "QuikLuaConnectorPort_NumericUpDown";
            this.QuikLuaConnectorPort_NumericUpDown.Size = new System.Drawing.Size(70, 20);
            this.QuikLuaConnectorPort_NumericUpDown.TabIndex = 1;
            this.QuikLuaConnectorPort_NumericUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.QuikLuaConnectorPort_NumericUpDown_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(76, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Номер порта:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ApplyButton);
            this.panel1.Controls.Add(this.Cancel);
            this.panel1.Controls.Add(this.SaveButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 388);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 39);
            this.panel1.TabIndex = 9;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ApplyButton.Location = new System.Drawing.Point(310, 6);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 27);
            this.ApplyButton.TabIndex = 8;
            this.ApplyButton.Text = "Применить";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Сolor_Dialog
            // 
            this.Сolor_Dialog.AnyColor = true;
            this.Сolor_Dialog.Location = new System.Drawing.Point(0, 0);
            this.Сolor_Dialog.ShowHelp = true;
            this.Сolor_Dialog.Title = "";
            // 
            // ConfigForm
            // 
            this.ClientSize = new System.Drawing.Size(534, 430);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ConfigForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "Параметры";
            this.Load += new System.EventHandler(this.ConfigForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.MainTab.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SecInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DealStep_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PriceStop_NUD)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.AutoStopLossPanel.ResumeLayout(false);
            this.AutoStopLossPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TakeStop_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeltaStopUnits_NUD)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopExpireDays_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakeOffset_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakeSpread_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopSpread_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecuritiesDGV)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.AccountsTab.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DOM_PropertiesBSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitKind_NumericUpDown)).EndInit();
            this.StylesTab.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOMToolsBSource)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RowsHeight_NUD)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.HotKeysTab.ResumeLayout(false);
            this.HotKeysTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HotKeysBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HKGridView)).EndInit();
            this.ТetworkTab.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProxyConfigBSource)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HttpProxyPortNumericUpDown1)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuikLuaConnectorPort_NumericUpDown)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Scalper.Components.Securities.SecuritiesHelper SecuritiesHelper;
        private int SecPosition;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage MainTab;
        private System.Windows.Forms.TabPage HotKeysTab;
        private System.Windows.Forms.DataGridView HKGridView;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.Button ChangeHK;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.BindingSource HotKeysBindingSource;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView SecuritiesDGV;
        private System.Windows.Forms.ComboBox MicexAccountBox;
        private System.Windows.Forms.ComboBox FortsAccountBox;
        private System.Windows.Forms.ComboBox ClientCodeBox;
        private System.Windows.Forms.TabPage StylesTab;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numericUpDown6;
        private System.Windows.Forms.NumericUpDown RowsHeight_NUD;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox DOMDisperseCheckBox;
        private System.Windows.Forms.CheckBox OnTopCheckBox;
        private System.Windows.Forms.CheckBox DOM_BuyOnTopCheckBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton DOM_ViewTypeRadioButton2;
        private System.Windows.Forms.RadioButton DOM_ViewTypeRadioButton1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button SpreadBG_FontColor;
        private System.Windows.Forms.Button SellBG_FontColor;
        private System.Windows.Forms.Button BuyBG_FontColor;
        private System.Windows.Forms.Button SpreadBG_ColorSelector;
        private System.Windows.Forms.Button SellBG_ColorSelector;
        private System.Windows.Forms.TextBox SpreadBG_TB;
        private System.Windows.Forms.TextBox SellBG_TB;
        private System.Windows.Forms.Button BuyBG_ColorSelector;
        private System.Windows.Forms.TextBox BuyBG_TB;
        private System.Windows.Forms.CheckBox AveragePositionPriceBold;
        private System.Windows.Forms.Button AvPosPrice_FontColor;
        private System.Windows.Forms.Button AvPosPrice_ColorSelector;
        private System.Windows.Forms.TextBox AvPosPrice_TB;
        private System.Windows.Forms.CheckBox MarkAveragePositionPrice;
        private System.Windows.Forms.Button GridColor_ColorSelector;
        private System.Windows.Forms.TextBox GridColor_TB;
        private System.Windows.Forms.CheckBox checkBox11;
        private ColorDialogExtension Сolor_Dialog;
        private System.Windows.Forms.BindingSource DOM_PropertiesBSource;
        private System.Windows.Forms.BindingSource SecInfoBindingSource;
        private System.Windows.Forms.TabPage ТetworkTab;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox ProxyPasswordTextBox;
        private System.Windows.Forms.TextBox ProxyLoginTextBox;
        private System.Windows.Forms.CheckBox UseProxyLoginPassCheckBox;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.NumericUpDown HttpProxyPortNumericUpDown1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox HttpProxyTextBox;
        private System.Windows.Forms.CheckBox UseProxyCheckBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox CheckUpdateCB;
        private System.Windows.Forms.BindingSource ProxyConfigBSource;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddSec_TSButton;
        private System.Windows.Forms.ToolStripButton EditSec_TSButton;
        private System.Windows.Forms.ToolStripButton DeleteSec_TSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton UpSec_TSButton;
        private System.Windows.Forms.ToolStripButton DownSec_TSButton;
        private System.Windows.Forms.ToolStripButton ImportSec_TSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.CheckBox LargeOrderBold;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button LargeSO_FontColor;
        private System.Windows.Forms.Button LargeSO_ColorSelector;
        private System.Windows.Forms.TextBox LargeSO_TB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button LargeBO_FontColor;
        private System.Windows.Forms.Button LargeBO_ColorSelector;
        private System.Windows.Forms.TextBox LargeBO_TB;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.NumericUpDown TakeOffset_NUD;
        private System.Windows.Forms.NumericUpDown TakeSpread_NUD;
        private System.Windows.Forms.NumericUpDown StopSpread_NUD;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox StopExpireBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.NumericUpDown QuikLuaConnectorPort_NumericUpDown;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TabPage AccountsTab;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown TakeStop_NUD;
        private System.Windows.Forms.NumericUpDown DeltaStopUnits_NUD;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.ComboBox StopType_ComboBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox AutoStopLossEnabled_CheckBox;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.ComboBox StopSpreadUnits_CB;
        private System.Windows.Forms.ComboBox TakeStopUnits_CB;
        private System.Windows.Forms.ComboBox DeltaStopUnits_CB;
        private System.Windows.Forms.ComboBox TakeOffsetUnits_CB;
        private System.Windows.Forms.ComboBox TakeSpreadUnits_CB;
        private System.Windows.Forms.Panel AutoStopLossPanel;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ComboBox PriceStopUnits_CB;
        private System.Windows.Forms.ComboBox DealStepUnits_CB;
        private System.Windows.Forms.NumericUpDown PriceStop_NUD;
        private System.Windows.Forms.NumericUpDown DealStep_NUD;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.ComboBox ToolsPanelPositionComboBox;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.DataGridView ToolsDataGridView;
        private System.Windows.Forms.Button UpButton;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.Button DownButton;
        private System.Windows.Forms.NumericUpDown LimitKind_NumericUpDown;
        private System.Windows.Forms.Label LimitKind_label;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.BindingSource DOMToolsBSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn classCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LargeOrder;
        private System.Windows.Forms.DataGridViewImageColumn AutoStopLossStateImg;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.NumericUpDown StopExpireDays_NUD;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isCheckedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn buttonImgDataGridViewImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.CheckBox checkBox8;

        private DOM_Properties DProperties = new DOM_Properties();
        private System.ComponentModel.BindingList<DOMTool> DOMTools = new System.ComponentModel.BindingList<DOMTool>();
    }
}
