namespace GartaVan
{
    partial class MDFileNamingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.namingMethodTabControl = new System.Windows.Forms.TabControl();
            this.sequentialTabPage = new System.Windows.Forms.TabPage();
            this.dateSuffixTabPage = new System.Windows.Forms.TabPage();
            this.textSuffixTabPage = new System.Windows.Forms.TabPage();
            this.barcodeTabPage = new System.Windows.Forms.TabPage();
            this.seq_PrefixLabel = new System.Windows.Forms.Label();
            this.seq_PrefixTextBox = new System.Windows.Forms.TextBox();
            this.seq_SeparatorLabel = new System.Windows.Forms.Label();
            this.seq_SeparatorComboBox = new System.Windows.Forms.ComboBox();
            this.seq_NumberLengthLabel = new System.Windows.Forms.Label();
            this.seq_NumberLengthUpDown = new System.Windows.Forms.NumericUpDown();
            this.seq_StartNumberLabel = new System.Windows.Forms.Label();
            this.seq_StartNumberUpDown = new System.Windows.Forms.NumericUpDown();
            this.date_FormatLabel = new System.Windows.Forms.Label();
            this.date_FormatComboBox = new System.Windows.Forms.ComboBox();
            this.date_SeparatorLabel = new System.Windows.Forms.Label();
            this.date_SeparatorComboBox = new System.Windows.Forms.ComboBox();
            this.date_AddSuffixCheckBox = new System.Windows.Forms.CheckBox();
            this.date_NumberLengthLabel = new System.Windows.Forms.Label();
            this.date_NumberLengthUpDown = new System.Windows.Forms.NumericUpDown();
            this.date_StartNumberLabel = new System.Windows.Forms.Label();
            this.date_StartNumberUpDown = new System.Windows.Forms.NumericUpDown();
            this.text_TextLabel = new System.Windows.Forms.Label();
            this.text_TextTextBox = new System.Windows.Forms.TextBox();
            this.text_SeparatorLabel = new System.Windows.Forms.Label();
            this.text_SeparatorComboBox = new System.Windows.Forms.ComboBox();
            this.text_AddSuffixCheckBox = new System.Windows.Forms.CheckBox();
            this.text_NumberLengthLabel = new System.Windows.Forms.Label();
            this.text_NumberLengthUpDown = new System.Windows.Forms.NumericUpDown();
            this.text_StartNumberLabel = new System.Windows.Forms.Label();
            this.text_StartNumberUpDown = new System.Windows.Forms.NumericUpDown();
            this.barcode_FunctionLabel = new System.Windows.Forms.Label();
            this.barcode_FunctionComboBox = new System.Windows.Forms.ComboBox();
            this.barcodeFrameButton = new System.Windows.Forms.Button();
            this.subFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.appendABCheckBox = new System.Windows.Forms.CheckBox();
            this.appendColorTypeCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.namingMethodTabControl.SuspendLayout();
            this.sequentialTabPage.SuspendLayout();
            this.dateSuffixTabPage.SuspendLayout();
            this.textSuffixTabPage.SuspendLayout();
            this.barcodeTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seq_NumberLengthUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seq_StartNumberUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_NumberLengthUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_StartNumberUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_NumberLengthUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_StartNumberUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // namingMethodTabControl
            // 
            this.namingMethodTabControl.Controls.Add(this.sequentialTabPage);
            this.namingMethodTabControl.Controls.Add(this.dateSuffixTabPage);
            this.namingMethodTabControl.Controls.Add(this.textSuffixTabPage);
            this.namingMethodTabControl.Controls.Add(this.barcodeTabPage);
            this.namingMethodTabControl.Location = new System.Drawing.Point(12, 12);
            this.namingMethodTabControl.Name = "namingMethodTabControl";
            this.namingMethodTabControl.SelectedIndex = 0;
            this.namingMethodTabControl.Size = new System.Drawing.Size(396, 200);
            this.namingMethodTabControl.SelectedIndexChanged += new System.EventHandler(this.namingMethodTabControl_SelectedIndexChanged);
            // 
            // sequentialTabPage
            // 
            this.sequentialTabPage.Controls.Add(this.seq_PrefixLabel);
            this.sequentialTabPage.Controls.Add(this.seq_PrefixTextBox);
            this.sequentialTabPage.Controls.Add(this.seq_SeparatorLabel);
            this.sequentialTabPage.Controls.Add(this.seq_SeparatorComboBox);
            this.sequentialTabPage.Controls.Add(this.seq_NumberLengthLabel);
            this.sequentialTabPage.Controls.Add(this.seq_NumberLengthUpDown);
            this.sequentialTabPage.Controls.Add(this.seq_StartNumberLabel);
            this.sequentialTabPage.Controls.Add(this.seq_StartNumberUpDown);
            this.sequentialTabPage.Location = new System.Drawing.Point(4, 22);
            this.sequentialTabPage.Name = "sequentialTabPage";
            this.sequentialTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.sequentialTabPage.Size = new System.Drawing.Size(388, 174);
            this.sequentialTabPage.Text = "Sequential";
            this.sequentialTabPage.UseVisualStyleBackColor = true;
            // 
            // dateSuffixTabPage
            // 
            this.dateSuffixTabPage.Controls.Add(this.date_FormatLabel);
            this.dateSuffixTabPage.Controls.Add(this.date_FormatComboBox);
            this.dateSuffixTabPage.Controls.Add(this.date_SeparatorLabel);
            this.dateSuffixTabPage.Controls.Add(this.date_SeparatorComboBox);
            this.dateSuffixTabPage.Controls.Add(this.date_AddSuffixCheckBox);
            this.dateSuffixTabPage.Controls.Add(this.date_NumberLengthLabel);
            this.dateSuffixTabPage.Controls.Add(this.date_NumberLengthUpDown);
            this.dateSuffixTabPage.Controls.Add(this.date_StartNumberLabel);
            this.dateSuffixTabPage.Controls.Add(this.date_StartNumberUpDown);
            this.dateSuffixTabPage.Location = new System.Drawing.Point(4, 22);
            this.dateSuffixTabPage.Name = "dateSuffixTabPage";
            this.dateSuffixTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.dateSuffixTabPage.Size = new System.Drawing.Size(388, 174);
            this.dateSuffixTabPage.Text = "Date";
            this.dateSuffixTabPage.UseVisualStyleBackColor = true;
            // 
            // textSuffixTabPage
            // 
            this.textSuffixTabPage.Controls.Add(this.text_TextLabel);
            this.textSuffixTabPage.Controls.Add(this.text_TextTextBox);
            this.textSuffixTabPage.Controls.Add(this.text_SeparatorLabel);
            this.textSuffixTabPage.Controls.Add(this.text_SeparatorComboBox);
            this.textSuffixTabPage.Controls.Add(this.text_AddSuffixCheckBox);
            this.textSuffixTabPage.Controls.Add(this.text_NumberLengthLabel);
            this.textSuffixTabPage.Controls.Add(this.text_NumberLengthUpDown);
            this.textSuffixTabPage.Controls.Add(this.text_StartNumberLabel);
            this.textSuffixTabPage.Controls.Add(this.text_StartNumberUpDown);
            this.textSuffixTabPage.Location = new System.Drawing.Point(4, 22);
            this.textSuffixTabPage.Name = "textSuffixTabPage";
            this.textSuffixTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.textSuffixTabPage.Size = new System.Drawing.Size(388, 174);
            this.textSuffixTabPage.Text = "Text";
            this.textSuffixTabPage.UseVisualStyleBackColor = true;
            // 
            // barcodeTabPage
            // 
            this.barcodeTabPage.Controls.Add(this.barcode_FunctionLabel);
            this.barcodeTabPage.Controls.Add(this.barcode_FunctionComboBox);
            this.barcodeTabPage.Controls.Add(this.barcodeFrameButton);
            this.barcodeTabPage.Location = new System.Drawing.Point(4, 22);
            this.barcodeTabPage.Name = "barcodeTabPage";
            this.barcodeTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.barcodeTabPage.Size = new System.Drawing.Size(388, 174);
            this.barcodeTabPage.Text = "Barcode";
            this.barcodeTabPage.UseVisualStyleBackColor = true;
            // 
            // seq_PrefixLabel
            // 
            this.seq_PrefixLabel.AutoSize = true;
            this.seq_PrefixLabel.Location = new System.Drawing.Point(12, 18);
            this.seq_PrefixLabel.Name = "seq_PrefixLabel";
            this.seq_PrefixLabel.Text = "Prefix:";
            // 
            // seq_PrefixTextBox
            // 
            this.seq_PrefixTextBox.Location = new System.Drawing.Point(130, 15);
            this.seq_PrefixTextBox.Name = "seq_PrefixTextBox";
            this.seq_PrefixTextBox.Size = new System.Drawing.Size(220, 20);
            // 
            // seq_SeparatorLabel
            // 
            this.seq_SeparatorLabel.AutoSize = true;
            this.seq_SeparatorLabel.Location = new System.Drawing.Point(12, 48);
            this.seq_SeparatorLabel.Name = "seq_SeparatorLabel";
            this.seq_SeparatorLabel.Text = "Separator:";
            // 
            // seq_SeparatorComboBox
            // 
            this.seq_SeparatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.seq_SeparatorComboBox.Items.AddRange(new object[] { "Dash (-)", "Period (.)", "Space ( )", "Underscore (_)", "Nothing" });
            this.seq_SeparatorComboBox.Location = new System.Drawing.Point(130, 45);
            this.seq_SeparatorComboBox.Name = "seq_SeparatorComboBox";
            this.seq_SeparatorComboBox.Size = new System.Drawing.Size(160, 21);
            // 
            // seq_NumberLengthLabel
            // 
            this.seq_NumberLengthLabel.AutoSize = true;
            this.seq_NumberLengthLabel.Location = new System.Drawing.Point(12, 78);
            this.seq_NumberLengthLabel.Name = "seq_NumberLengthLabel";
            this.seq_NumberLengthLabel.Text = "Number length:";
            // 
            // seq_NumberLengthUpDown
            // 
            this.seq_NumberLengthUpDown.Location = new System.Drawing.Point(130, 75);
            this.seq_NumberLengthUpDown.Maximum = new decimal(10);
            this.seq_NumberLengthUpDown.Minimum = new decimal(1);
            this.seq_NumberLengthUpDown.Name = "seq_NumberLengthUpDown";
            this.seq_NumberLengthUpDown.Size = new System.Drawing.Size(80, 20);
            // 
            // seq_StartNumberLabel
            // 
            this.seq_StartNumberLabel.AutoSize = true;
            this.seq_StartNumberLabel.Location = new System.Drawing.Point(12, 108);
            this.seq_StartNumberLabel.Name = "seq_StartNumberLabel";
            this.seq_StartNumberLabel.Text = "Start number:";
            // 
            // seq_StartNumberUpDown
            // 
            this.seq_StartNumberUpDown.Location = new System.Drawing.Point(130, 105);
            this.seq_StartNumberUpDown.Maximum = new decimal(int.MaxValue);
            this.seq_StartNumberUpDown.Minimum = new decimal(int.MinValue);
            this.seq_StartNumberUpDown.Name = "seq_StartNumberUpDown";
            this.seq_StartNumberUpDown.Size = new System.Drawing.Size(120, 20);
            this.seq_StartNumberUpDown.ValueChanged += new System.EventHandler(this.seq_StartNumberUpDown_ValueChanged);
            // 
            // date_FormatLabel
            // 
            this.date_FormatLabel.AutoSize = true;
            this.date_FormatLabel.Location = new System.Drawing.Point(12, 18);
            this.date_FormatLabel.Name = "date_FormatLabel";
            this.date_FormatLabel.Text = "Date format:";
            // 
            // date_FormatComboBox
            // 
            this.date_FormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.date_FormatComboBox.Items.AddRange(new object[] { "yyyyMMdd", "yyyy-MM-dd", "yyyy_MM_dd", "ddMMyyyy", "MMddyyyy", "yyyyMMdd_HHmmss" });
            this.date_FormatComboBox.Location = new System.Drawing.Point(130, 15);
            this.date_FormatComboBox.Name = "date_FormatComboBox";
            this.date_FormatComboBox.Size = new System.Drawing.Size(160, 21);
            // 
            // date_SeparatorLabel
            // 
            this.date_SeparatorLabel.AutoSize = true;
            this.date_SeparatorLabel.Location = new System.Drawing.Point(12, 48);
            this.date_SeparatorLabel.Name = "date_SeparatorLabel";
            this.date_SeparatorLabel.Text = "Separator:";
            // 
            // date_SeparatorComboBox
            // 
            this.date_SeparatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.date_SeparatorComboBox.Items.AddRange(new object[] { "Dash (-)", "Period (.)", "Space ( )", "Underscore (_)", "Nothing" });
            this.date_SeparatorComboBox.Location = new System.Drawing.Point(130, 45);
            this.date_SeparatorComboBox.Name = "date_SeparatorComboBox";
            this.date_SeparatorComboBox.Size = new System.Drawing.Size(160, 21);
            // 
            // date_AddSuffixCheckBox
            // 
            this.date_AddSuffixCheckBox.AutoSize = true;
            this.date_AddSuffixCheckBox.Location = new System.Drawing.Point(15, 77);
            this.date_AddSuffixCheckBox.Name = "date_AddSuffixCheckBox";
            this.date_AddSuffixCheckBox.Text = "Add a number after the date";
            this.date_AddSuffixCheckBox.CheckedChanged += new System.EventHandler(this.addSuffixCheckBox_CheckedChanged);
            // 
            // date_NumberLengthLabel
            // 
            this.date_NumberLengthLabel.AutoSize = true;
            this.date_NumberLengthLabel.Location = new System.Drawing.Point(12, 108);
            this.date_NumberLengthLabel.Name = "date_NumberLengthLabel";
            this.date_NumberLengthLabel.Text = "Number length:";
            // 
            // date_NumberLengthUpDown
            // 
            this.date_NumberLengthUpDown.Location = new System.Drawing.Point(130, 105);
            this.date_NumberLengthUpDown.Maximum = new decimal(10);
            this.date_NumberLengthUpDown.Minimum = new decimal(1);
            this.date_NumberLengthUpDown.Name = "date_NumberLengthUpDown";
            this.date_NumberLengthUpDown.Size = new System.Drawing.Size(80, 20);
            // 
            // date_StartNumberLabel
            // 
            this.date_StartNumberLabel.AutoSize = true;
            this.date_StartNumberLabel.Location = new System.Drawing.Point(12, 138);
            this.date_StartNumberLabel.Name = "date_StartNumberLabel";
            this.date_StartNumberLabel.Text = "Start number:";
            // 
            // date_StartNumberUpDown
            // 
            this.date_StartNumberUpDown.Location = new System.Drawing.Point(130, 135);
            this.date_StartNumberUpDown.Maximum = new decimal(int.MaxValue);
            this.date_StartNumberUpDown.Minimum = new decimal(int.MinValue);
            this.date_StartNumberUpDown.Name = "date_StartNumberUpDown";
            this.date_StartNumberUpDown.Size = new System.Drawing.Size(120, 20);
            // 
            // text_TextLabel
            // 
            this.text_TextLabel.AutoSize = true;
            this.text_TextLabel.Location = new System.Drawing.Point(12, 18);
            this.text_TextLabel.Name = "text_TextLabel";
            this.text_TextLabel.Text = "Text:";
            // 
            // text_TextTextBox
            // 
            this.text_TextTextBox.Location = new System.Drawing.Point(130, 15);
            this.text_TextTextBox.Name = "text_TextTextBox";
            this.text_TextTextBox.Size = new System.Drawing.Size(220, 20);
            // 
            // text_SeparatorLabel
            // 
            this.text_SeparatorLabel.AutoSize = true;
            this.text_SeparatorLabel.Location = new System.Drawing.Point(12, 48);
            this.text_SeparatorLabel.Name = "text_SeparatorLabel";
            this.text_SeparatorLabel.Text = "Separator:";
            // 
            // text_SeparatorComboBox
            // 
            this.text_SeparatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.text_SeparatorComboBox.Items.AddRange(new object[] { "Dash (-)", "Period (.)", "Space ( )", "Underscore (_)", "Nothing" });
            this.text_SeparatorComboBox.Location = new System.Drawing.Point(130, 45);
            this.text_SeparatorComboBox.Name = "text_SeparatorComboBox";
            this.text_SeparatorComboBox.Size = new System.Drawing.Size(160, 21);
            // 
            // text_AddSuffixCheckBox
            // 
            this.text_AddSuffixCheckBox.AutoSize = true;
            this.text_AddSuffixCheckBox.Location = new System.Drawing.Point(15, 77);
            this.text_AddSuffixCheckBox.Name = "text_AddSuffixCheckBox";
            this.text_AddSuffixCheckBox.Text = "Add a number after the text";
            this.text_AddSuffixCheckBox.CheckedChanged += new System.EventHandler(this.addSuffixCheckBox_CheckedChanged);
            // 
            // text_NumberLengthLabel
            // 
            this.text_NumberLengthLabel.AutoSize = true;
            this.text_NumberLengthLabel.Location = new System.Drawing.Point(12, 108);
            this.text_NumberLengthLabel.Name = "text_NumberLengthLabel";
            this.text_NumberLengthLabel.Text = "Number length:";
            // 
            // text_NumberLengthUpDown
            // 
            this.text_NumberLengthUpDown.Location = new System.Drawing.Point(130, 105);
            this.text_NumberLengthUpDown.Maximum = new decimal(10);
            this.text_NumberLengthUpDown.Minimum = new decimal(1);
            this.text_NumberLengthUpDown.Name = "text_NumberLengthUpDown";
            this.text_NumberLengthUpDown.Size = new System.Drawing.Size(80, 20);
            // 
            // text_StartNumberLabel
            // 
            this.text_StartNumberLabel.AutoSize = true;
            this.text_StartNumberLabel.Location = new System.Drawing.Point(12, 138);
            this.text_StartNumberLabel.Name = "text_StartNumberLabel";
            this.text_StartNumberLabel.Text = "Start number:";
            // 
            // text_StartNumberUpDown
            // 
            this.text_StartNumberUpDown.Location = new System.Drawing.Point(130, 135);
            this.text_StartNumberUpDown.Maximum = new decimal(int.MaxValue);
            this.text_StartNumberUpDown.Minimum = new decimal(int.MinValue);
            this.text_StartNumberUpDown.Name = "text_StartNumberUpDown";
            this.text_StartNumberUpDown.Size = new System.Drawing.Size(120, 20);
            // 
            // barcode_FunctionLabel
            // 
            this.barcode_FunctionLabel.AutoSize = true;
            this.barcode_FunctionLabel.Location = new System.Drawing.Point(12, 18);
            this.barcode_FunctionLabel.Name = "barcode_FunctionLabel";
            this.barcode_FunctionLabel.Text = "Barcode function:";
            // 
            // barcode_FunctionComboBox
            // 
            this.barcode_FunctionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.barcode_FunctionComboBox.Items.AddRange(new object[] { "None", "Save as file name", "Save as file name (multi-page)", "Save as folder name" });
            this.barcode_FunctionComboBox.Location = new System.Drawing.Point(130, 15);
            this.barcode_FunctionComboBox.Name = "barcode_FunctionComboBox";
            this.barcode_FunctionComboBox.Size = new System.Drawing.Size(220, 21);
            // 
            // barcodeFrameButton
            // 
            this.barcodeFrameButton.Location = new System.Drawing.Point(130, 45);
            this.barcodeFrameButton.Name = "barcodeFrameButton";
            this.barcodeFrameButton.Size = new System.Drawing.Size(150, 25);
            this.barcodeFrameButton.Text = "Barcode frame...";
            this.barcodeFrameButton.UseVisualStyleBackColor = true;
            this.barcodeFrameButton.Click += new System.EventHandler(this.barcodeFrameButton_Click);
            // 
            // subFolderCheckBox
            // 
            this.subFolderCheckBox.AutoSize = true;
            this.subFolderCheckBox.Location = new System.Drawing.Point(16, 222);
            this.subFolderCheckBox.Name = "subFolderCheckBox";
            this.subFolderCheckBox.Text = "Save into a sub-folder named by the barcode";
            // 
            // appendABCheckBox
            // 
            this.appendABCheckBox.AutoSize = true;
            this.appendABCheckBox.Location = new System.Drawing.Point(16, 246);
            this.appendABCheckBox.Name = "appendABCheckBox";
            this.appendABCheckBox.Text = "Append A/B for the front and back sides";
            // 
            // appendColorTypeCheckBox
            // 
            this.appendColorTypeCheckBox.AutoSize = true;
            this.appendColorTypeCheckBox.Location = new System.Drawing.Point(16, 270);
            this.appendColorTypeCheckBox.Name = "appendColorTypeCheckBox";
            this.appendColorTypeCheckBox.Text = "Append the colour type";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(242, 300);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(328, 300);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // MDFileNamingForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(420, 337);
            this.Controls.Add(this.namingMethodTabControl);
            this.Controls.Add(this.subFolderCheckBox);
            this.Controls.Add(this.appendABCheckBox);
            this.Controls.Add(this.appendColorTypeCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDFileNamingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "File Naming Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MDFileNamingForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.MDFileNamingForm_VisibleChanged);
            this.namingMethodTabControl.ResumeLayout(false);
            this.sequentialTabPage.ResumeLayout(false);
            this.sequentialTabPage.PerformLayout();
            this.dateSuffixTabPage.ResumeLayout(false);
            this.dateSuffixTabPage.PerformLayout();
            this.textSuffixTabPage.ResumeLayout(false);
            this.textSuffixTabPage.PerformLayout();
            this.barcodeTabPage.ResumeLayout(false);
            this.barcodeTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seq_NumberLengthUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seq_StartNumberUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_NumberLengthUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_StartNumberUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_NumberLengthUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_StartNumberUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.TabControl namingMethodTabControl;
        private System.Windows.Forms.TabPage sequentialTabPage;
        private System.Windows.Forms.TabPage dateSuffixTabPage;
        private System.Windows.Forms.TabPage textSuffixTabPage;
        private System.Windows.Forms.TabPage barcodeTabPage;
        private System.Windows.Forms.Label seq_PrefixLabel;
        private System.Windows.Forms.TextBox seq_PrefixTextBox;
        private System.Windows.Forms.Label seq_SeparatorLabel;
        private System.Windows.Forms.ComboBox seq_SeparatorComboBox;
        private System.Windows.Forms.Label seq_NumberLengthLabel;
        public System.Windows.Forms.NumericUpDown seq_NumberLengthUpDown;
        private System.Windows.Forms.Label seq_StartNumberLabel;
        public System.Windows.Forms.NumericUpDown seq_StartNumberUpDown;
        private System.Windows.Forms.Label date_FormatLabel;
        private System.Windows.Forms.ComboBox date_FormatComboBox;
        private System.Windows.Forms.Label date_SeparatorLabel;
        private System.Windows.Forms.ComboBox date_SeparatorComboBox;
        private System.Windows.Forms.CheckBox date_AddSuffixCheckBox;
        private System.Windows.Forms.Label date_NumberLengthLabel;
        private System.Windows.Forms.NumericUpDown date_NumberLengthUpDown;
        private System.Windows.Forms.Label date_StartNumberLabel;
        private System.Windows.Forms.NumericUpDown date_StartNumberUpDown;
        private System.Windows.Forms.Label text_TextLabel;
        private System.Windows.Forms.TextBox text_TextTextBox;
        private System.Windows.Forms.Label text_SeparatorLabel;
        private System.Windows.Forms.ComboBox text_SeparatorComboBox;
        private System.Windows.Forms.CheckBox text_AddSuffixCheckBox;
        private System.Windows.Forms.Label text_NumberLengthLabel;
        private System.Windows.Forms.NumericUpDown text_NumberLengthUpDown;
        private System.Windows.Forms.Label text_StartNumberLabel;
        private System.Windows.Forms.NumericUpDown text_StartNumberUpDown;
        private System.Windows.Forms.Label barcode_FunctionLabel;
        private System.Windows.Forms.ComboBox barcode_FunctionComboBox;
        public System.Windows.Forms.Button barcodeFrameButton;
        public System.Windows.Forms.CheckBox subFolderCheckBox;
        public System.Windows.Forms.CheckBox appendABCheckBox;
        public System.Windows.Forms.CheckBox appendColorTypeCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
