namespace GartaVan
{
    partial class MDFileFormatForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDFileFormatForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.jpegQualityLeastLabel = new System.Windows.Forms.Label();
            this.jpegQualityBestLabel = new System.Windows.Forms.Label();
            this.fileFormatTabControl = new System.Windows.Forms.TabControl();
            this.jpegTabPage = new System.Windows.Forms.TabPage();
            this.jpegQualityGroupBox = new System.Windows.Forms.GroupBox();
            this.jpegQualityTrackBar = new System.Windows.Forms.TrackBar();
            this.pdfTabPage = new System.Windows.Forms.TabPage();
            this.pdfImageOptionGroupBox = new System.Windows.Forms.GroupBox();
            this.pdfEncryptionErrorLabel = new System.Windows.Forms.Label();
            this.pdfImageEncryptionGroupBox = new System.Windows.Forms.GroupBox();
            this.pdfImageShowPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.verifyPasswordTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pdfImageFixedPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.pdfImageEncryptionCheckBox = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pdfColorModeComboBox = new System.Windows.Forms.ComboBox();
            this.pdfCompressionComboBox = new System.Windows.Forms.ComboBox();
            this.pdfCompressionLabel = new System.Windows.Forms.Label();
            this.pdfJPEGQualityBestLabel = new System.Windows.Forms.Label();
            this.pdfJPEGQualityLabel = new System.Windows.Forms.Label();
            this.pdfJPEGQualityLeastLabel = new System.Windows.Forms.Label();
            this.pdfJPEGQualityTrackBar = new System.Windows.Forms.TrackBar();
            this.tiffTabPage = new System.Windows.Forms.TabPage();
            this.tiffImageOptionGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tiffColorModeComboBox = new System.Windows.Forms.ComboBox();
            this.tiffCompressionLabel = new System.Windows.Forms.Label();
            this.tiffCompressionComboBox = new System.Windows.Forms.ComboBox();
            this.fileFormatTabControl.SuspendLayout();
            this.jpegTabPage.SuspendLayout();
            this.jpegQualityGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jpegQualityTrackBar)).BeginInit();
            this.pdfTabPage.SuspendLayout();
            this.pdfImageOptionGroupBox.SuspendLayout();
            this.pdfImageEncryptionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfJPEGQualityTrackBar)).BeginInit();
            this.tiffTabPage.SuspendLayout();
            this.tiffImageOptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // jpegQualityLeastLabel
            // 
            resources.ApplyResources(this.jpegQualityLeastLabel, "jpegQualityLeastLabel");
            this.jpegQualityLeastLabel.BackColor = System.Drawing.Color.Transparent;
            this.jpegQualityLeastLabel.Name = "jpegQualityLeastLabel";
            // 
            // jpegQualityBestLabel
            // 
            resources.ApplyResources(this.jpegQualityBestLabel, "jpegQualityBestLabel");
            this.jpegQualityBestLabel.BackColor = System.Drawing.Color.Transparent;
            this.jpegQualityBestLabel.Name = "jpegQualityBestLabel";
            // 
            // fileFormatTabControl
            // 
            resources.ApplyResources(this.fileFormatTabControl, "fileFormatTabControl");
            this.fileFormatTabControl.Controls.Add(this.jpegTabPage);
            this.fileFormatTabControl.Controls.Add(this.pdfTabPage);
            this.fileFormatTabControl.Controls.Add(this.tiffTabPage);
            this.fileFormatTabControl.Name = "fileFormatTabControl";
            this.fileFormatTabControl.SelectedIndex = 0;
            // 
            // jpegTabPage
            // 
            resources.ApplyResources(this.jpegTabPage, "jpegTabPage");
            this.jpegTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.jpegTabPage.Controls.Add(this.jpegQualityGroupBox);
            this.jpegTabPage.Name = "jpegTabPage";
            this.jpegTabPage.Tag = "JPEG";
            // 
            // jpegQualityGroupBox
            // 
            resources.ApplyResources(this.jpegQualityGroupBox, "jpegQualityGroupBox");
            this.jpegQualityGroupBox.Controls.Add(this.jpegQualityLeastLabel);
            this.jpegQualityGroupBox.Controls.Add(this.jpegQualityBestLabel);
            this.jpegQualityGroupBox.Controls.Add(this.jpegQualityTrackBar);
            this.jpegQualityGroupBox.Name = "jpegQualityGroupBox";
            this.jpegQualityGroupBox.TabStop = false;
            // 
            // jpegQualityTrackBar
            // 
            resources.ApplyResources(this.jpegQualityTrackBar, "jpegQualityTrackBar");
            this.jpegQualityTrackBar.BackColor = System.Drawing.SystemColors.Control;
            this.jpegQualityTrackBar.LargeChange = 1;
            this.jpegQualityTrackBar.Name = "jpegQualityTrackBar";
            this.jpegQualityTrackBar.Value = 1;
            // 
            // pdfTabPage
            // 
            resources.ApplyResources(this.pdfTabPage, "pdfTabPage");
            this.pdfTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.pdfTabPage.Controls.Add(this.pdfImageOptionGroupBox);
            this.pdfTabPage.Name = "pdfTabPage";
            this.pdfTabPage.Tag = "PDF";
            // 
            // pdfImageOptionGroupBox
            // 
            resources.ApplyResources(this.pdfImageOptionGroupBox, "pdfImageOptionGroupBox");
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfEncryptionErrorLabel);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfImageEncryptionGroupBox);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfImageEncryptionCheckBox);
            this.pdfImageOptionGroupBox.Controls.Add(this.label9);
            this.pdfImageOptionGroupBox.Controls.Add(this.label2);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfColorModeComboBox);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfCompressionComboBox);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfCompressionLabel);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfJPEGQualityBestLabel);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfJPEGQualityLabel);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfJPEGQualityLeastLabel);
            this.pdfImageOptionGroupBox.Controls.Add(this.pdfJPEGQualityTrackBar);
            this.pdfImageOptionGroupBox.Name = "pdfImageOptionGroupBox";
            this.pdfImageOptionGroupBox.TabStop = false;
            // 
            // pdfEncryptionErrorLabel
            // 
            resources.ApplyResources(this.pdfEncryptionErrorLabel, "pdfEncryptionErrorLabel");
            this.pdfEncryptionErrorLabel.ForeColor = System.Drawing.Color.Red;
            this.pdfEncryptionErrorLabel.Name = "pdfEncryptionErrorLabel";
            // 
            // pdfImageEncryptionGroupBox
            // 
            resources.ApplyResources(this.pdfImageEncryptionGroupBox, "pdfImageEncryptionGroupBox");
            this.pdfImageEncryptionGroupBox.Controls.Add(this.pdfImageShowPasswordCheckBox);
            this.pdfImageEncryptionGroupBox.Controls.Add(this.verifyPasswordTextBox);
            this.pdfImageEncryptionGroupBox.Controls.Add(this.label4);
            this.pdfImageEncryptionGroupBox.Controls.Add(this.passwordTextBox);
            this.pdfImageEncryptionGroupBox.Controls.Add(this.label3);
            this.pdfImageEncryptionGroupBox.Controls.Add(this.pdfImageFixedPasswordCheckBox);
            this.pdfImageEncryptionGroupBox.Name = "pdfImageEncryptionGroupBox";
            this.pdfImageEncryptionGroupBox.TabStop = false;
            // 
            // pdfImageShowPasswordCheckBox
            // 
            resources.ApplyResources(this.pdfImageShowPasswordCheckBox, "pdfImageShowPasswordCheckBox");
            this.pdfImageShowPasswordCheckBox.Name = "pdfImageShowPasswordCheckBox";
            this.pdfImageShowPasswordCheckBox.UseVisualStyleBackColor = true;
            this.pdfImageShowPasswordCheckBox.Click += new System.EventHandler(this.showPasswordCheckBox_Click);
            // 
            // verifyPasswordTextBox
            // 
            resources.ApplyResources(this.verifyPasswordTextBox, "verifyPasswordTextBox");
            this.verifyPasswordTextBox.Name = "verifyPasswordTextBox";
            this.verifyPasswordTextBox.TextChanged += new System.EventHandler(this.verifyPasswordTextBox_TextChanged);
            this.verifyPasswordTextBox.Leave += new System.EventHandler(this.verifyPasswordTextBox_Leave);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            this.passwordTextBox.Leave += new System.EventHandler(this.passwordTextBox_Leave);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pdfImageFixedPasswordCheckBox
            // 
            resources.ApplyResources(this.pdfImageFixedPasswordCheckBox, "pdfImageFixedPasswordCheckBox");
            this.pdfImageFixedPasswordCheckBox.Name = "pdfImageFixedPasswordCheckBox";
            this.pdfImageFixedPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // pdfImageEncryptionCheckBox
            // 
            resources.ApplyResources(this.pdfImageEncryptionCheckBox, "pdfImageEncryptionCheckBox");
            this.pdfImageEncryptionCheckBox.Name = "pdfImageEncryptionCheckBox";
            this.pdfImageEncryptionCheckBox.UseVisualStyleBackColor = true;
            this.pdfImageEncryptionCheckBox.CheckedChanged += new System.EventHandler(this.pdfImageEncryptionCheckBox_CheckedChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label9.Name = "label9";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pdfColorModeComboBox
            // 
            resources.ApplyResources(this.pdfColorModeComboBox, "pdfColorModeComboBox");
            this.pdfColorModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pdfColorModeComboBox.FormattingEnabled = true;
            this.pdfColorModeComboBox.Name = "pdfColorModeComboBox";
            this.pdfColorModeComboBox.SelectedValueChanged += new System.EventHandler(this.colorModeComboBox_SelectedValueChanged);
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
            // pdfCompressionLabel
            // 
            resources.ApplyResources(this.pdfCompressionLabel, "pdfCompressionLabel");
            this.pdfCompressionLabel.Name = "pdfCompressionLabel";
            // 
            // pdfJPEGQualityBestLabel
            // 
            resources.ApplyResources(this.pdfJPEGQualityBestLabel, "pdfJPEGQualityBestLabel");
            this.pdfJPEGQualityBestLabel.BackColor = System.Drawing.Color.Transparent;
            this.pdfJPEGQualityBestLabel.Name = "pdfJPEGQualityBestLabel";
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
            // pdfJPEGQualityTrackBar
            // 
            resources.ApplyResources(this.pdfJPEGQualityTrackBar, "pdfJPEGQualityTrackBar");
            this.pdfJPEGQualityTrackBar.BackColor = System.Drawing.SystemColors.Control;
            this.pdfJPEGQualityTrackBar.LargeChange = 1;
            this.pdfJPEGQualityTrackBar.Name = "pdfJPEGQualityTrackBar";
            this.pdfJPEGQualityTrackBar.Value = 1;
            // 
            // tiffTabPage
            // 
            resources.ApplyResources(this.tiffTabPage, "tiffTabPage");
            this.tiffTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.tiffTabPage.Controls.Add(this.tiffImageOptionGroupBox);
            this.tiffTabPage.Name = "tiffTabPage";
            this.tiffTabPage.Tag = "TIFF";
            // 
            // tiffImageOptionGroupBox
            // 
            resources.ApplyResources(this.tiffImageOptionGroupBox, "tiffImageOptionGroupBox");
            this.tiffImageOptionGroupBox.Controls.Add(this.label1);
            this.tiffImageOptionGroupBox.Controls.Add(this.tiffColorModeComboBox);
            this.tiffImageOptionGroupBox.Controls.Add(this.tiffCompressionLabel);
            this.tiffImageOptionGroupBox.Controls.Add(this.tiffCompressionComboBox);
            this.tiffImageOptionGroupBox.Name = "tiffImageOptionGroupBox";
            this.tiffImageOptionGroupBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tiffColorModeComboBox
            // 
            resources.ApplyResources(this.tiffColorModeComboBox, "tiffColorModeComboBox");
            this.tiffColorModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tiffColorModeComboBox.FormattingEnabled = true;
            this.tiffColorModeComboBox.Name = "tiffColorModeComboBox";
            this.tiffColorModeComboBox.SelectedValueChanged += new System.EventHandler(this.colorModeComboBox_SelectedValueChanged);
            // 
            // tiffCompressionLabel
            // 
            resources.ApplyResources(this.tiffCompressionLabel, "tiffCompressionLabel");
            this.tiffCompressionLabel.Name = "tiffCompressionLabel";
            // 
            // tiffCompressionComboBox
            // 
            resources.ApplyResources(this.tiffCompressionComboBox, "tiffCompressionComboBox");
            this.tiffCompressionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tiffCompressionComboBox.FormattingEnabled = true;
            this.tiffCompressionComboBox.Name = "tiffCompressionComboBox";
            this.tiffCompressionComboBox.SelectionChangeCommitted += new System.EventHandler(this.tiffCompressionComboBox_SelectionChangeCommitted);
            // 
            // MDFileFormatForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fileFormatTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDFileFormatForm";
            this.Shown += new System.EventHandler(this.MDFileFormatForm_Shown);
            this.fileFormatTabControl.ResumeLayout(false);
            this.jpegTabPage.ResumeLayout(false);
            this.jpegQualityGroupBox.ResumeLayout(false);
            this.jpegQualityGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jpegQualityTrackBar)).EndInit();
            this.pdfTabPage.ResumeLayout(false);
            this.pdfImageOptionGroupBox.ResumeLayout(false);
            this.pdfImageOptionGroupBox.PerformLayout();
            this.pdfImageEncryptionGroupBox.ResumeLayout(false);
            this.pdfImageEncryptionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfJPEGQualityTrackBar)).EndInit();
            this.tiffTabPage.ResumeLayout(false);
            this.tiffImageOptionGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox tiffCompressionComboBox;
        private System.Windows.Forms.TrackBar jpegQualityTrackBar;
        private System.Windows.Forms.Label jpegQualityLeastLabel;
        private System.Windows.Forms.Label jpegQualityBestLabel;
        public System.Windows.Forms.TabControl fileFormatTabControl;
        public System.Windows.Forms.TabPage jpegTabPage;
        public System.Windows.Forms.TabPage pdfTabPage;
        public System.Windows.Forms.TabPage tiffTabPage;
        private System.Windows.Forms.Label tiffCompressionLabel;
        private System.Windows.Forms.Label pdfJPEGQualityLabel;
        private System.Windows.Forms.Label pdfJPEGQualityLeastLabel;
        private System.Windows.Forms.Label pdfJPEGQualityBestLabel;
        private System.Windows.Forms.TrackBar pdfJPEGQualityTrackBar;
        private System.Windows.Forms.Label pdfCompressionLabel;
        private System.Windows.Forms.ComboBox pdfCompressionComboBox;
        private System.Windows.Forms.GroupBox pdfImageOptionGroupBox;
        private System.Windows.Forms.GroupBox jpegQualityGroupBox;
        private System.Windows.Forms.GroupBox tiffImageOptionGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox tiffColorModeComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox pdfColorModeComboBox;
        private System.Windows.Forms.Label pdfEncryptionErrorLabel;
        private System.Windows.Forms.GroupBox pdfImageEncryptionGroupBox;
        private System.Windows.Forms.CheckBox pdfImageShowPasswordCheckBox;
        private System.Windows.Forms.TextBox verifyPasswordTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox pdfImageFixedPasswordCheckBox;
        private System.Windows.Forms.CheckBox pdfImageEncryptionCheckBox;
        private System.Windows.Forms.Label label9;
    }
}
