namespace GartaVan {
	partial class MDOCRSettingForm {
		private System.Windows.Forms.ComboBox languagesComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox fileFormatComboBox;
		private System.Windows.Forms.Button recognizeButton;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox locationComboBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox pdfMultiplePagesCheckBox;
		private System.Windows.Forms.ComboBox pdfExportModeComboBox;
		private System.Windows.Forms.Label pdfExportModeLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox pdfExportFormatComboBox;
		private System.Windows.Forms.ComboBox pdfCompressionComboBox;
		private System.Windows.Forms.Label pdfEncodingLabel;
		private System.Windows.Forms.Label pdfJPEGQualityLabel;
		private System.Windows.Forms.Label pdfJPEGQualityLeastLabel;
		private System.Windows.Forms.TrackBar pdfJPEGQualityTrackBar;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox ocrPDFOptionGroupBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox pdfColorModeComboBox;
		private System.Windows.Forms.GroupBox pdfEncryptionGroupBox;
		private System.Windows.Forms.CheckBox pdfShowPasswordCheckBox;
		private System.Windows.Forms.TextBox verifyPasswordTextBox;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox pdfEncryptionCheckBox;
		private System.Windows.Forms.Label pdfJPEGQualityBestLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label pdfEncryptionErrorLabel;
		private System.Windows.Forms.CheckBox pdfFixedPasswordCheckBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDOCRSettingForm));
			this.label3 = new System.Windows.Forms.Label();
			this.recognizeButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.locationComboBox = new System.Windows.Forms.ComboBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.pdfExportModeLabel = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.pdfEncodingLabel = new System.Windows.Forms.Label();
			this.pdfJPEGQualityLabel = new System.Windows.Forms.Label();
			this.pdfJPEGQualityLeastLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.languagesComboBox = new System.Windows.Forms.ComboBox();
			this.fileFormatComboBox = new System.Windows.Forms.ComboBox();
			this.ocrPDFOptionGroupBox = new System.Windows.Forms.GroupBox();
			this.pdfEncryptionErrorLabel = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.pdfJPEGQualityBestLabel = new System.Windows.Forms.Label();
			this.pdfEncryptionGroupBox = new System.Windows.Forms.GroupBox();
			this.pdfFixedPasswordCheckBox = new System.Windows.Forms.CheckBox();
			this.pdfShowPasswordCheckBox = new System.Windows.Forms.CheckBox();
			this.verifyPasswordTextBox = new System.Windows.Forms.TextBox();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.pdfEncryptionCheckBox = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.pdfColorModeComboBox = new System.Windows.Forms.ComboBox();
			this.pdfExportModeComboBox = new System.Windows.Forms.ComboBox();
			this.pdfCompressionComboBox = new System.Windows.Forms.ComboBox();
			this.pdfExportFormatComboBox = new System.Windows.Forms.ComboBox();
			this.pdfMultiplePagesCheckBox = new System.Windows.Forms.CheckBox();
			this.pdfJPEGQualityTrackBar = new System.Windows.Forms.TrackBar();
			this.groupBox1.SuspendLayout();
			this.ocrPDFOptionGroupBox.SuspendLayout();
			this.pdfEncryptionGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pdfJPEGQualityTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// recognizeButton
			// 
			resources.ApplyResources(this.recognizeButton, "recognizeButton");
			this.recognizeButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.recognizeButton.Name = "recognizeButton";
			this.recognizeButton.UseVisualStyleBackColor = true;
			this.recognizeButton.Click += new System.EventHandler(this.recognizeButton_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// locationComboBox
			// 
			resources.ApplyResources(this.locationComboBox, "locationComboBox");
			this.locationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.locationComboBox.FormattingEnabled = true;
			this.locationComboBox.Name = "locationComboBox";
			this.locationComboBox.SelectedIndexChanged += new System.EventHandler(this.ocrSaveFilePathComboBox_SelectedIndexChanged);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// pdfExportModeLabel
			// 
			resources.ApplyResources(this.pdfExportModeLabel, "pdfExportModeLabel");
			this.pdfExportModeLabel.Name = "pdfExportModeLabel";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// pdfEncodingLabel
			// 
			resources.ApplyResources(this.pdfEncodingLabel, "pdfEncodingLabel");
			this.pdfEncodingLabel.Name = "pdfEncodingLabel";
			// 
			// pdfJPEGQualityLabel
			// 
			resources.ApplyResources(this.pdfJPEGQualityLabel, "pdfJPEGQualityLabel");
			this.pdfJPEGQualityLabel.Name = "pdfJPEGQualityLabel";
			// 
			// pdfJPEGQualityLeastLabel
			// 
			resources.ApplyResources(this.pdfJPEGQualityLeastLabel, "pdfJPEGQualityLeastLabel");
			this.pdfJPEGQualityLeastLabel.BackColor = System.Drawing.Color.Transparent;
			this.pdfJPEGQualityLeastLabel.Name = "pdfJPEGQualityLeastLabel";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.locationComboBox);
			this.groupBox1.Controls.Add(this.languagesComboBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.fileFormatComboBox);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// languagesComboBox
			// 
			resources.ApplyResources(this.languagesComboBox, "languagesComboBox");
			this.languagesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.languagesComboBox.DropDownWidth = 160;
			this.languagesComboBox.FormattingEnabled = true;
			this.languagesComboBox.Name = "languagesComboBox";
			// 
			// fileFormatComboBox
			// 
			resources.ApplyResources(this.fileFormatComboBox, "fileFormatComboBox");
			this.fileFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fileFormatComboBox.FormattingEnabled = true;
			this.fileFormatComboBox.Name = "fileFormatComboBox";
			this.fileFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.ocrFileFormatComboBox_SelectedIndexChanged);
			// 
			// ocrPDFOptionGroupBox
			// 
			resources.ApplyResources(this.ocrPDFOptionGroupBox, "ocrPDFOptionGroupBox");
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfEncryptionErrorLabel);
			this.ocrPDFOptionGroupBox.Controls.Add(this.label9);
			this.ocrPDFOptionGroupBox.Controls.Add(this.label4);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfJPEGQualityBestLabel);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfEncryptionGroupBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfEncryptionCheckBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.label6);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfColorModeComboBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfExportModeComboBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfCompressionComboBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfExportModeLabel);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfEncodingLabel);
			this.ocrPDFOptionGroupBox.Controls.Add(this.label5);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfExportFormatComboBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfJPEGQualityLabel);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfMultiplePagesCheckBox);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfJPEGQualityLeastLabel);
			this.ocrPDFOptionGroupBox.Controls.Add(this.pdfJPEGQualityTrackBar);
			this.ocrPDFOptionGroupBox.Name = "ocrPDFOptionGroupBox";
			this.ocrPDFOptionGroupBox.TabStop = false;
			// 
			// pdfEncryptionErrorLabel
			// 
			resources.ApplyResources(this.pdfEncryptionErrorLabel, "pdfEncryptionErrorLabel");
			this.pdfEncryptionErrorLabel.ForeColor = System.Drawing.Color.Red;
			this.pdfEncryptionErrorLabel.Name = "pdfEncryptionErrorLabel";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label9.Name = "label9";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Name = "label4";
			// 
			// pdfJPEGQualityBestLabel
			// 
			resources.ApplyResources(this.pdfJPEGQualityBestLabel, "pdfJPEGQualityBestLabel");
			this.pdfJPEGQualityBestLabel.BackColor = System.Drawing.Color.Transparent;
			this.pdfJPEGQualityBestLabel.Name = "pdfJPEGQualityBestLabel";
			// 
			// pdfEncryptionGroupBox
			// 
			resources.ApplyResources(this.pdfEncryptionGroupBox, "pdfEncryptionGroupBox");
			this.pdfEncryptionGroupBox.Controls.Add(this.pdfFixedPasswordCheckBox);
			this.pdfEncryptionGroupBox.Controls.Add(this.pdfShowPasswordCheckBox);
			this.pdfEncryptionGroupBox.Controls.Add(this.verifyPasswordTextBox);
			this.pdfEncryptionGroupBox.Controls.Add(this.passwordTextBox);
			this.pdfEncryptionGroupBox.Controls.Add(this.label7);
			this.pdfEncryptionGroupBox.Controls.Add(this.label8);
			this.pdfEncryptionGroupBox.Name = "pdfEncryptionGroupBox";
			this.pdfEncryptionGroupBox.TabStop = false;
			// 
			// pdfFixedPasswordCheckBox
			// 
			resources.ApplyResources(this.pdfFixedPasswordCheckBox, "pdfFixedPasswordCheckBox");
			this.pdfFixedPasswordCheckBox.Name = "pdfFixedPasswordCheckBox";
			this.pdfFixedPasswordCheckBox.UseVisualStyleBackColor = true;
			// 
			// pdfShowPasswordCheckBox
			// 
			resources.ApplyResources(this.pdfShowPasswordCheckBox, "pdfShowPasswordCheckBox");
			this.pdfShowPasswordCheckBox.Name = "pdfShowPasswordCheckBox";
			this.pdfShowPasswordCheckBox.UseVisualStyleBackColor = true;
			this.pdfShowPasswordCheckBox.Click += new System.EventHandler(this.showPasswordCheckBox_Click);
			// 
			// verifyPasswordTextBox
			// 
			resources.ApplyResources(this.verifyPasswordTextBox, "verifyPasswordTextBox");
			this.verifyPasswordTextBox.Name = "verifyPasswordTextBox";
			this.verifyPasswordTextBox.TextChanged += new System.EventHandler(this.verifyPasswordTextBox_TextChanged);
			this.verifyPasswordTextBox.Leave += new System.EventHandler(this.verifyPasswordTextBox_Leave);
			// 
			// passwordTextBox
			// 
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
			this.passwordTextBox.Leave += new System.EventHandler(this.passwordTextBox_Leave);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// pdfEncryptionCheckBox
			// 
			resources.ApplyResources(this.pdfEncryptionCheckBox, "pdfEncryptionCheckBox");
			this.pdfEncryptionCheckBox.Name = "pdfEncryptionCheckBox";
			this.pdfEncryptionCheckBox.UseVisualStyleBackColor = true;
			this.pdfEncryptionCheckBox.CheckedChanged += new System.EventHandler(this.pdfEncryptionCheckBox_CheckedChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// pdfColorModeComboBox
			// 
			resources.ApplyResources(this.pdfColorModeComboBox, "pdfColorModeComboBox");
			this.pdfColorModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pdfColorModeComboBox.FormattingEnabled = true;
			this.pdfColorModeComboBox.Name = "pdfColorModeComboBox";
			this.pdfColorModeComboBox.SelectedValueChanged += new System.EventHandler(this.pdfColorModeComboBox_SelectedValueChanged);
			// 
			// pdfExportModeComboBox
			// 
			resources.ApplyResources(this.pdfExportModeComboBox, "pdfExportModeComboBox");
			this.pdfExportModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pdfExportModeComboBox.FormattingEnabled = true;
			this.pdfExportModeComboBox.Name = "pdfExportModeComboBox";
			// 
			// pdfCompressionComboBox
			// 
			resources.ApplyResources(this.pdfCompressionComboBox, "pdfCompressionComboBox");
			this.pdfCompressionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pdfCompressionComboBox.FormattingEnabled = true;
			this.pdfCompressionComboBox.Name = "pdfCompressionComboBox";
			this.pdfCompressionComboBox.Tag = "";
			this.pdfCompressionComboBox.SelectionChangeCommitted += new System.EventHandler(this.pdfCompressionComboBox_SelectionChangeCommitted);
			// 
			// pdfExportFormatComboBox
			// 
			resources.ApplyResources(this.pdfExportFormatComboBox, "pdfExportFormatComboBox");
			this.pdfExportFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pdfExportFormatComboBox.FormattingEnabled = true;
			this.pdfExportFormatComboBox.Name = "pdfExportFormatComboBox";
			this.pdfExportFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.pdfExportFormatComboBox_SelectedIndexChanged);
			// 
			// pdfMultiplePagesCheckBox
			// 
			resources.ApplyResources(this.pdfMultiplePagesCheckBox, "pdfMultiplePagesCheckBox");
			this.pdfMultiplePagesCheckBox.Name = "pdfMultiplePagesCheckBox";
			this.pdfMultiplePagesCheckBox.UseVisualStyleBackColor = true;
			// 
			// pdfJPEGQualityTrackBar
			// 
			resources.ApplyResources(this.pdfJPEGQualityTrackBar, "pdfJPEGQualityTrackBar");
			this.pdfJPEGQualityTrackBar.BackColor = System.Drawing.SystemColors.Control;
			this.pdfJPEGQualityTrackBar.LargeChange = 1;
			this.pdfJPEGQualityTrackBar.Name = "pdfJPEGQualityTrackBar";
			this.pdfJPEGQualityTrackBar.Value = 1;
			// 
			// MDOCRSettingForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.ocrPDFOptionGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.recognizeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MDOCRSettingForm";
			this.Shown += new System.EventHandler(this.OCRSettingForm_Shown);
			this.groupBox1.ResumeLayout(false);
			this.ocrPDFOptionGroupBox.ResumeLayout(false);
			this.ocrPDFOptionGroupBox.PerformLayout();
			this.pdfEncryptionGroupBox.ResumeLayout(false);
			this.pdfEncryptionGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pdfJPEGQualityTrackBar)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
