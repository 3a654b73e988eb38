using System.Resources;

namespace GartaVan
{
    partial class MDTTSForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDTTSForm));
            this.TTSGroupBox = new System.Windows.Forms.GroupBox();
            this.LanguageLabel = new System.Windows.Forms.Label();
            this.LanguagesComboBox = new System.Windows.Forms.ComboBox();
            this.AutoSpeechCheckBox = new System.Windows.Forms.CheckBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.TTSGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // TTSGroupBox
            // 
            resources.ApplyResources(this.TTSGroupBox, "TTSGroupBox");
            this.TTSGroupBox.Controls.Add(this.LanguageLabel);
            this.TTSGroupBox.Controls.Add(this.LanguagesComboBox);
            this.TTSGroupBox.Controls.Add(this.AutoSpeechCheckBox);
            this.TTSGroupBox.Name = "TTSGroupBox";
            this.TTSGroupBox.TabStop = false;
            // 
            // LanguageLabel
            // 
            resources.ApplyResources(this.LanguageLabel, "LanguageLabel");
            this.LanguageLabel.Name = "LanguageLabel";
            // 
            // LanguagesComboBox
            // 
            resources.ApplyResources(this.LanguagesComboBox, "LanguagesComboBox");
            this.LanguagesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguagesComboBox.FormattingEnabled = true;
            this.LanguagesComboBox.Name = "LanguagesComboBox";
            // 
            // AutoSpeechCheckBox
            // 
            resources.ApplyResources(this.AutoSpeechCheckBox, "AutoSpeechCheckBox");
            this.AutoSpeechCheckBox.Name = "AutoSpeechCheckBox";
            this.AutoSpeechCheckBox.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MDTTSForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.TTSGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDTTSForm";
            this.Shown += new System.EventHandler(this.MDTTSForm_Shown);
            this.TTSGroupBox.ResumeLayout(false);
            this.TTSGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox TTSGroupBox;
        private System.Windows.Forms.Label LanguageLabel;
        private System.Windows.Forms.ComboBox LanguagesComboBox;
        private System.Windows.Forms.CheckBox AutoSpeechCheckBox;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKButton;
    }
}
