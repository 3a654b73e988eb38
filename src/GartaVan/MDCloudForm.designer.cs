namespace GartaVan
{
    partial class MDCloudForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDCloudForm));
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.oneDriveRadioButton = new System.Windows.Forms.RadioButton();
            this.googleDriveRadioButton = new System.Windows.Forms.RadioButton();
            this.dropBoxRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.oneDriveRadioButton);
            this.groupBox1.Controls.Add(this.googleDriveRadioButton);
            this.groupBox1.Controls.Add(this.dropBoxRadioButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // oneDriveRadioButton
            // 
            resources.ApplyResources(this.oneDriveRadioButton, "oneDriveRadioButton");
            this.oneDriveRadioButton.Name = "oneDriveRadioButton";
            this.oneDriveRadioButton.UseVisualStyleBackColor = true;
            // 
            // googleDriveRadioButton
            // 
            resources.ApplyResources(this.googleDriveRadioButton, "googleDriveRadioButton");
            this.googleDriveRadioButton.Name = "googleDriveRadioButton";
            this.googleDriveRadioButton.UseVisualStyleBackColor = true;
            // 
            // dropBoxRadioButton
            // 
            resources.ApplyResources(this.dropBoxRadioButton, "dropBoxRadioButton");
            this.dropBoxRadioButton.Checked = true;
            this.dropBoxRadioButton.Name = "dropBoxRadioButton";
            this.dropBoxRadioButton.TabStop = true;
            this.dropBoxRadioButton.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDCloudForm";
            this.ShowIcon = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton oneDriveRadioButton;
        private System.Windows.Forms.RadioButton googleDriveRadioButton;
        private System.Windows.Forms.RadioButton dropBoxRadioButton;
    }
}
