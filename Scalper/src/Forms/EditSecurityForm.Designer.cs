namespace Scalper.Forms
{
    partial class EditSecurityForm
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
            this.ClassCodeLabel = new System.Windows.Forms.Label();
            this.ClassCodeComboBox = new System.Windows.Forms.ComboBox();
            this.SecCodeLabel = new System.Windows.Forms.Label();
            this.SecCodeComboBox = new System.Windows.Forms.ComboBox();
            this.LotsLabel = new System.Windows.Forms.Label();
            this.Lots_NUD = new System.Windows.Forms.NumericUpDown();
            this.LargeOrderLabel = new System.Windows.Forms.Label();
            this.LargeOrder_NUD = new System.Windows.Forms.NumericUpDown();
            this.OkButton = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Lots_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeOrder_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // ClassCodeLabel
            // 
            this.ClassCodeLabel.AutoSize = true;
            this.ClassCodeLabel.Location = new System.Drawing.Point(12, 15);
            this.ClassCodeLabel.Name = "ClassCodeLabel";
            this.ClassCodeLabel.Size = new System.Drawing.Size(67, 13);
            this.ClassCodeLabel.TabIndex = 0;
            this.ClassCodeLabel.Text = "Код класса:";
            // 
            // ClassCodeComboBox
            // 
            this.ClassCodeComboBox.FormattingEnabled = true;
            this.ClassCodeComboBox.Location = new System.Drawing.Point(120, 12);
            this.ClassCodeComboBox.Name = "ClassCodeComboBox";
            this.ClassCodeComboBox.Size = new System.Drawing.Size(140, 21);
            this.ClassCodeComboBox.Sorted = true;
            this.ClassCodeComboBox.TabIndex = 1;
            this.ClassCodeComboBox.SelectedIndexChanged += new System.EventHandler(this.ClassCodeComboBox_SelectedIndexChanged);
            this.ClassCodeComboBox.Leave += new System.EventHandler(this.ClassCodeComboBox_Leave);
            // 
            // SecCodeLabel
            // 
            this.SecCodeLabel.AutoSize = true;
            this.SecCodeLabel.Location = new System.Drawing.Point(12, 42);
            this.SecCodeLabel.Name = "SecCodeLabel";
            this.SecCodeLabel.Size = new System.Drawing.Size(68, 13);
            this.SecCodeLabel.TabIndex = 2;
            this.SecCodeLabel.Text = "Код бумаги:";
            // 
            // SecCodeComboBox
            // 
            this.SecCodeComboBox.FormattingEnabled = true;
            this.SecCodeComboBox.Location = new System.Drawing.Point(120, 39);
            this.SecCodeComboBox.Name = "SecCodeComboBox";
            this.SecCodeComboBox.Size = new System.Drawing.Size(140, 21);
            this.SecCodeComboBox.Sorted = true;
            this.SecCodeComboBox.TabIndex = 3;
            // 
            // LotsLabel
            // 
            this.LotsLabel.AutoSize = true;
            this.LotsLabel.Location = new System.Drawing.Point(12, 69);
            this.LotsLabel.Name = "LotsLabel";
            this.LotsLabel.Size = new System.Drawing.Size(102, 13);
            this.LotsLabel.TabIndex = 4;
            this.LotsLabel.Text = "Количество лотов:";
            // 
            // Lots_NUD
            // 
            this.Lots_NUD.Location = new System.Drawing.Point(120, 67);
            this.Lots_NUD.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Lots_NUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Lots_NUD.Name = "Lots_NUD";
            this.Lots_NUD.Size = new System.Drawing.Size(140, 20);
            this.Lots_NUD.TabIndex = 5;
            this.Lots_NUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LargeOrderLabel
            // 
            this.LargeOrderLabel.AutoSize = true;
            this.LargeOrderLabel.Location = new System.Drawing.Point(12, 95);
            this.LargeOrderLabel.Name = "LargeOrderLabel";
            this.LargeOrderLabel.Size = new System.Drawing.Size(90, 13);
            this.LargeOrderLabel.TabIndex = 6;
            this.LargeOrderLabel.Text = "Крупная заявка:";
            // 
            // LargeOrder_NUD
            // 
            this.LargeOrder_NUD.Location = new System.Drawing.Point(120, 93);
            this.LargeOrder_NUD.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.LargeOrder_NUD.Name = "LargeOrder_NUD";
            this.LargeOrder_NUD.Size = new System.Drawing.Size(140, 20);
            this.LargeOrder_NUD.TabIndex = 7;
            this.LargeOrder_NUD.ThousandsSeparator = true;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(104, 130);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 8;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(185, 130);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "Отмена";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // EditSecurityForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(284, 165);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.LargeOrder_NUD);
            this.Controls.Add(this.LargeOrderLabel);
            this.Controls.Add(this.Lots_NUD);
            this.Controls.Add(this.LotsLabel);
            this.Controls.Add(this.SecCodeComboBox);
            this.Controls.Add(this.SecCodeLabel);
            this.Controls.Add(this.ClassCodeComboBox);
            this.Controls.Add(this.ClassCodeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSecurityForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Инструмент";
            this.Load += new System.EventHandler(this.EditSecurityForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Lots_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeOrder_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ClassCodeLabel;
        private System.Windows.Forms.ComboBox ClassCodeComboBox;
        private System.Windows.Forms.Label SecCodeLabel;
        private System.Windows.Forms.ComboBox SecCodeComboBox;
        private System.Windows.Forms.Label LotsLabel;
        private System.Windows.Forms.NumericUpDown Lots_NUD;
        private System.Windows.Forms.Label LargeOrderLabel;
        private System.Windows.Forms.NumericUpDown LargeOrder_NUD;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
