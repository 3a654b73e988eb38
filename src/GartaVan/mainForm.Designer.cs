namespace GartaVan
{
    partial class mainForm
    {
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
            this.components = new System.ComponentModel.Container();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.scanButton = new System.Windows.Forms.ToolStripSplitButton();
            this.normalScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bookScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftToRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cardScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softDuplexScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.autoScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat1secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat2secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat3secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat4secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat5secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat10secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat15secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat20secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeat30secMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HallSensorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AutoCoverSensorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.displayModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanSetupButton = new System.Windows.Forms.ToolStripButton();
            this.fileFormatButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.bmpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jpegMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jpeg2KMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfMultiplePagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiffMultiplePagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.fastjpegMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fileFormatSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileNamingButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.sequentialMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateSuffixMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textSuffixMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barcodeSuffixMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.fileNamingSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.imageLocationButton = new System.Windows.Forms.ToolStripButton();
            this.pageToolStrip = new System.Windows.Forms.ToolStrip();
            this.selectAllButton = new System.Windows.Forms.ToolStripButton();
            this.selectNoneButton = new System.Windows.Forms.ToolStripButton();
            this.invertSelectButton = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.rotateButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.largeImageViewButton = new System.Windows.Forms.ToolStripButton();
            this.smallImageViewButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ocrButton = new System.Windows.Forms.ToolStripButton();
            this.emailButton = new System.Windows.Forms.ToolStripButton();
            this.printButton = new System.Windows.Forms.ToolStripButton();
            this.cloudButton = new System.Windows.Forms.ToolStripButton();
            this.TTSButton = new System.Windows.Forms.ToolStripButton();
            this.selectedAndPagesLabel = new System.Windows.Forms.ToolStripLabel();
            this.viewSplitContainer = new System.Windows.Forms.SplitContainer();
            this.jThumbnailView = new JaiControls.JThumbnailView();
            this.imageViewPictureBox = new System.Windows.Forms.PictureBox();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.scanModeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressStatusBar = new System.Windows.Forms.ToolStripProgressBar();
            this.fileNameStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.fileFormatStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.repeatScanTimer = new System.Windows.Forms.Timer(this.components);
            this.mainToolStrip.SuspendLayout();
            this.pageToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewSplitContainer)).BeginInit();
            this.viewSplitContainer.Panel1.SuspendLayout();
            this.viewSplitContainer.Panel2.SuspendLayout();
            this.viewSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageViewPictureBox)).BeginInit();
            this.mainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // mainToolStrip
            //
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanButton,
            this.scanSetupButton,
            this.fileFormatButton,
            this.fileNamingButton,
            this.locationComboBox,
            this.imageLocationButton});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(984, 55);
            this.mainToolStrip.TabIndex = 0;
            //
            // scanButton
            //
            this.scanButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalScanMenuItem,
            this.bookScanMenuItem,
            this.cardScanMenuItem,
            this.softDuplexScanMenuItem,
            this.toolStripSeparator1,
            this.autoScanMenuItem,
            this.repeatScanMenuItem,
            this.HallSensorMenuItem,
            this.AutoCoverSensorMenuItem,
            this.toolStripSeparator2,
            this.displayModeToolStripMenuItem});
            this.scanButton.Image = global::GartaVan.Properties.Resources.NormalScan;
            this.scanButton.Name = "scanButton";
            this.scanButton.Text = "Scan";
            this.scanButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.scanButton.ButtonClick += new System.EventHandler(this.scanButton_ButtonClick);
            //
            // scan mode items
            //
            this.normalScanMenuItem.Image = global::GartaVan.Properties.Resources.NormalScan;
            this.normalScanMenuItem.Name = "normalScanMenuItem";
            this.normalScanMenuItem.Click += new System.EventHandler(this.scanMode_SelectedChanged);
            this.normalScanMenuItem.Text = "Normal Scan";
            this.bookScanMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leftToRightMenuItem,
            this.rightToLeftMenuItem,
            this.upwardMenuItem});
            this.bookScanMenuItem.Image = global::GartaVan.Properties.Resources.BookScan;
            this.bookScanMenuItem.Name = "bookScanMenuItem";
            this.bookScanMenuItem.Click += new System.EventHandler(this.scanMode_SelectedChanged);
            this.bookScanMenuItem.Text = "Book Scan";
            this.leftToRightMenuItem.Name = "leftToRightMenuItem";
            this.leftToRightMenuItem.Click += new System.EventHandler(this.bookScanMode_SelectedChanged);
            this.leftToRightMenuItem.Text = "Left to Right";
            this.rightToLeftMenuItem.Name = "rightToLeftMenuItem";
            this.rightToLeftMenuItem.Click += new System.EventHandler(this.bookScanMode_SelectedChanged);
            this.rightToLeftMenuItem.Text = "Right to Left";
            this.upwardMenuItem.Name = "upwardMenuItem";
            this.upwardMenuItem.Click += new System.EventHandler(this.bookScanMode_SelectedChanged);
            this.upwardMenuItem.Text = "Upward";
            this.cardScanMenuItem.Image = global::GartaVan.Properties.Resources.CardScan;
            this.cardScanMenuItem.Name = "cardScanMenuItem";
            this.cardScanMenuItem.Click += new System.EventHandler(this.scanMode_SelectedChanged);
            this.cardScanMenuItem.Text = "Card Scan";
            this.softDuplexScanMenuItem.Image = global::GartaVan.Properties.Resources.DuplexScan;
            this.softDuplexScanMenuItem.Name = "softDuplexScanMenuItem";
            this.softDuplexScanMenuItem.Click += new System.EventHandler(this.scanMode_SelectedChanged);
            this.softDuplexScanMenuItem.Text = "Software Duplex Scan";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.autoScanMenuItem.Name = "autoScanMenuItem";
            this.autoScanMenuItem.Click += new System.EventHandler(this.autoScanMenuItem_Click);
            this.autoScanMenuItem.Text = "Auto Scan";
            this.repeatScanMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.repeat1secMenuItem,
            this.repeat2secMenuItem,
            this.repeat3secMenuItem,
            this.repeat4secMenuItem,
            this.repeat5secMenuItem,
            this.repeat10secMenuItem,
            this.repeat15secMenuItem,
            this.repeat20secMenuItem,
            this.repeat30secMenuItem});
            this.repeatScanMenuItem.Name = "repeatScanMenuItem";
            this.repeatScanMenuItem.Click += new System.EventHandler(this.repeatScanMenuItem_Click);
            this.repeatScanMenuItem.Text = "Repeat Scan";
            this.repeat1secMenuItem.Name = "repeat1secMenuItem";
            this.repeat1secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat1secMenuItem.Text = "1 sec";
            this.repeat2secMenuItem.Name = "repeat2secMenuItem";
            this.repeat2secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat2secMenuItem.Text = "2 sec";
            this.repeat3secMenuItem.Name = "repeat3secMenuItem";
            this.repeat3secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat3secMenuItem.Text = "3 sec";
            this.repeat4secMenuItem.Name = "repeat4secMenuItem";
            this.repeat4secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat4secMenuItem.Text = "4 sec";
            this.repeat5secMenuItem.Name = "repeat5secMenuItem";
            this.repeat5secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat5secMenuItem.Text = "5 sec";
            this.repeat10secMenuItem.Name = "repeat10secMenuItem";
            this.repeat10secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat10secMenuItem.Text = "10 sec";
            this.repeat15secMenuItem.Name = "repeat15secMenuItem";
            this.repeat15secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat15secMenuItem.Text = "15 sec";
            this.repeat20secMenuItem.Name = "repeat20secMenuItem";
            this.repeat20secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat20secMenuItem.Text = "20 sec";
            this.repeat30secMenuItem.Name = "repeat30secMenuItem";
            this.repeat30secMenuItem.Click += new System.EventHandler(this.repeatInterval_SelectedChanged);
            this.repeat30secMenuItem.Text = "30 sec";
            this.HallSensorMenuItem.Name = "HallSensorMenuItem";
            this.HallSensorMenuItem.Text = "Hall Sensor Scan";
            this.HallSensorMenuItem.Click += new System.EventHandler(this.HallSensorMenuItem_Click);
            this.AutoCoverSensorMenuItem.Name = "AutoCoverSensorMenuItem";
            this.AutoCoverSensorMenuItem.Text = "Auto Cover Sensor Scan";
            this.AutoCoverSensorMenuItem.Click += new System.EventHandler(this.AutoCoverSensorMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.displayModeToolStripMenuItem.Name = "displayModeToolStripMenuItem";
            this.displayModeToolStripMenuItem.Text = "Real-time Display";
            this.displayModeToolStripMenuItem.Click += new System.EventHandler(this.displayModeToolStripMenuItem_Click);
            //
            // scanSetupButton
            //
            this.scanSetupButton.Image = global::GartaVan.Properties.Resources.ScanSetup;
            this.scanSetupButton.Name = "scanSetupButton";
            this.scanSetupButton.Text = "Scan Setup";
            this.scanSetupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.scanSetupButton.Click += new System.EventHandler(this.scanSetupButton_Click);
            //
            // fileFormatButton
            //
            this.fileFormatButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bmpMenuItem,
            this.jpegMenuItem,
            this.jpeg2KMenuItem,
            this.pdfMenuItem,
            this.pdfMultiplePagesMenuItem,
            this.tiffMenuItem,
            this.tiffMultiplePagesMenuItem,
            this.toolStripSeparator5,
            this.fastjpegMenuItem,
            this.toolStripSeparator3,
            this.fileFormatSettingsMenuItem});
            this.fileFormatButton.Image = global::GartaVan.Properties.Resources.FileFormat;
            this.fileFormatButton.Name = "fileFormatButton";
            this.fileFormatButton.Text = "File Format";
            this.fileFormatButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bmpMenuItem.Name = "bmpMenuItem";
            this.bmpMenuItem.Text = "BMP";
            this.bmpMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.bmpMenuItem.MouseEnter += new System.EventHandler(this.bmpMenuItem_MouseEnter);
            this.jpegMenuItem.Name = "jpegMenuItem";
            this.jpegMenuItem.Text = "JPEG";
            this.jpegMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.jpeg2KMenuItem.Name = "jpeg2KMenuItem";
            this.jpeg2KMenuItem.Text = "JPEG 2000";
            this.jpeg2KMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.pdfMenuItem.Name = "pdfMenuItem";
            this.pdfMenuItem.Text = "PDF";
            this.pdfMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.pdfMultiplePagesMenuItem.Name = "pdfMultiplePagesMenuItem";
            this.pdfMultiplePagesMenuItem.Text = "PDF (Multiple Pages)";
            this.pdfMultiplePagesMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.tiffMenuItem.Name = "tiffMenuItem";
            this.tiffMenuItem.Text = "TIFF";
            this.tiffMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.tiffMultiplePagesMenuItem.Name = "tiffMultiplePagesMenuItem";
            this.tiffMultiplePagesMenuItem.Text = "TIFF (Multiple Pages)";
            this.tiffMultiplePagesMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.fastjpegMenuItem.Name = "fastjpegMenuItem";
            this.fastjpegMenuItem.Text = "Fast JPEG";
            this.fastjpegMenuItem.Click += new System.EventHandler(this.fileFormat_SelectedChanged);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.fileFormatSettingsMenuItem.Name = "fileFormatSettingsMenuItem";
            this.fileFormatSettingsMenuItem.Text = "Settings...";
            this.fileFormatSettingsMenuItem.Click += new System.EventHandler(this.fileFormatSettingsMenuItem_Click);
            //
            // fileNamingButton
            //
            this.fileNamingButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sequentialMenuItem,
            this.dateSuffixMenuItem,
            this.textSuffixMenuItem,
            this.barcodeSuffixMenuItem,
            this.toolStripSeparator4,
            this.fileNamingSettingsMenuItem});
            this.fileNamingButton.Image = global::GartaVan.Properties.Resources.FileNaming;
            this.fileNamingButton.Name = "fileNamingButton";
            this.fileNamingButton.Text = "File Naming";
            this.fileNamingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sequentialMenuItem.Name = "sequentialMenuItem";
            this.sequentialMenuItem.Text = "Sequential";
            this.sequentialMenuItem.Click += new System.EventHandler(this.fileNaming_SelectedChanged);
            this.dateSuffixMenuItem.Name = "dateSuffixMenuItem";
            this.dateSuffixMenuItem.Text = "Date";
            this.dateSuffixMenuItem.Click += new System.EventHandler(this.fileNaming_SelectedChanged);
            this.textSuffixMenuItem.Name = "textSuffixMenuItem";
            this.textSuffixMenuItem.Text = "Text";
            this.textSuffixMenuItem.Click += new System.EventHandler(this.fileNaming_SelectedChanged);
            this.barcodeSuffixMenuItem.Name = "barcodeSuffixMenuItem";
            this.barcodeSuffixMenuItem.Text = "Barcode";
            this.barcodeSuffixMenuItem.Click += new System.EventHandler(this.fileNaming_SelectedChanged);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.fileNamingSettingsMenuItem.Name = "fileNamingSettingsMenuItem";
            this.fileNamingSettingsMenuItem.Text = "Settings...";
            this.fileNamingSettingsMenuItem.Click += new System.EventHandler(this.fileNamingSettingsMenuItem_Click);
            //
            // locationComboBox
            //
            this.locationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationComboBox.Name = "locationComboBox";
            this.locationComboBox.Size = new System.Drawing.Size(260, 55);
            this.locationComboBox.SelectedIndexChanged += new System.EventHandler(this.locationComboBox_SelectedIndexChanged);
            //
            // imageLocationButton
            //
            this.imageLocationButton.Image = global::GartaVan.Properties.Resources.OpenFolder;
            this.imageLocationButton.Name = "imageLocationButton";
            this.imageLocationButton.Text = "Open Folder";
            this.imageLocationButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageLocationButton.Click += new System.EventHandler(this.imageLocationButton_Click);
            //
            // pageToolStrip
            //
            this.pageToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.pageToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.pageToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllButton,
            this.selectNoneButton,
            this.invertSelectButton,
            this.deleteButton,
            this.rotateButton,
            this.toolStripSeparator6,
            this.largeImageViewButton,
            this.smallImageViewButton,
            this.toolStripSeparator7,
            this.ocrButton,
            this.emailButton,
            this.printButton,
            this.cloudButton,
            this.TTSButton,
            this.selectedAndPagesLabel});
            this.pageToolStrip.Location = new System.Drawing.Point(0, 55);
            this.pageToolStrip.Name = "pageToolStrip";
            this.pageToolStrip.Size = new System.Drawing.Size(984, 31);
            this.pageToolStrip.TabIndex = 1;
            this.selectAllButton.Image = global::GartaVan.Properties.Resources.SelectAll;
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.ToolTipText = "Select All";
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            this.selectNoneButton.Image = global::GartaVan.Properties.Resources.SelectNone;
            this.selectNoneButton.Name = "selectNoneButton";
            this.selectNoneButton.ToolTipText = "Select None";
            this.selectNoneButton.Click += new System.EventHandler(this.selectNoneButton_Click);
            this.invertSelectButton.Image = global::GartaVan.Properties.Resources.InvertSelection;
            this.invertSelectButton.Name = "invertSelectButton";
            this.invertSelectButton.ToolTipText = "Invert Selection";
            this.invertSelectButton.Click += new System.EventHandler(this.invertSelectButton_Click);
            this.deleteButton.Image = global::GartaVan.Properties.Resources.Delete;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.ToolTipText = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            this.rotateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.Text = "Rotate";
            this.rotateButton.ToolTipText = "Rotate 90\u00b0";
            this.rotateButton.Click += new System.EventHandler(this.rotateButton_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.largeImageViewButton.Image = global::GartaVan.Properties.Resources.LargeImage;
            this.largeImageViewButton.Name = "largeImageViewButton";
            this.largeImageViewButton.ToolTipText = "Large Thumbnails";
            this.largeImageViewButton.Click += new System.EventHandler(this.largeImageViewButton_Click);
            this.smallImageViewButton.Image = global::GartaVan.Properties.Resources.SmallImage;
            this.smallImageViewButton.Name = "smallImageViewButton";
            this.smallImageViewButton.ToolTipText = "Small Thumbnails";
            this.smallImageViewButton.Click += new System.EventHandler(this.smallImageViewButton_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.ocrButton.Image = global::GartaVan.Properties.Resources.OCR;
            this.ocrButton.Name = "ocrButton";
            this.ocrButton.ToolTipText = "OCR";
            this.ocrButton.Click += new System.EventHandler(this.ocrButton_Click);
            this.emailButton.Image = global::GartaVan.Properties.Resources.Email;
            this.emailButton.Name = "emailButton";
            this.emailButton.ToolTipText = "E-mail";
            this.emailButton.Click += new System.EventHandler(this.emailButton_Click);
            this.printButton.Image = global::GartaVan.Properties.Resources.Print;
            this.printButton.Name = "printButton";
            this.printButton.ToolTipText = "Print";
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            this.cloudButton.Image = global::GartaVan.Properties.Resources.Cloud;
            this.cloudButton.Name = "cloudButton";
            this.cloudButton.ToolTipText = "Cloud";
            this.cloudButton.Click += new System.EventHandler(this.cloudButton_Click);
            this.TTSButton.Image = global::GartaVan.Properties.Resources.TTS;
            this.TTSButton.Name = "TTSButton";
            this.TTSButton.ToolTipText = "Read Aloud";
            this.TTSButton.Click += new System.EventHandler(this.TTSButton_Click);
            this.selectedAndPagesLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.selectedAndPagesLabel.Name = "selectedAndPagesLabel";
            this.selectedAndPagesLabel.Text = "0/0/0";
            //
            // viewSplitContainer
            //
            this.viewSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewSplitContainer.Location = new System.Drawing.Point(0, 86);
            this.viewSplitContainer.Name = "viewSplitContainer";
            this.viewSplitContainer.Panel1.Controls.Add(this.jThumbnailView);
            this.viewSplitContainer.Panel2.Controls.Add(this.imageViewPictureBox);
            this.viewSplitContainer.Size = new System.Drawing.Size(984, 453);
            this.viewSplitContainer.SplitterDistance = 560;
            this.viewSplitContainer.TabIndex = 2;
            //
            // jThumbnailView
            //
            this.jThumbnailView.CheckBoxes = true;
            this.jThumbnailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jThumbnailView.HideSelection = false;
            this.jThumbnailView.Name = "jThumbnailView";
            this.jThumbnailView.TabIndex = 0;
            this.jThumbnailView.View = System.Windows.Forms.View.LargeIcon;
            this.jThumbnailView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.jThumbnailView_ItemChecked);
            this.jThumbnailView.SelectedIndexChanged += new System.EventHandler(this.jThumbnailView_SelectedIndexChanged);
            //
            // imageViewPictureBox
            //
            this.imageViewPictureBox.BackColor = System.Drawing.SystemColors.ControlDark;
            this.imageViewPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageViewPictureBox.Name = "imageViewPictureBox";
            this.imageViewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imageViewPictureBox.TabIndex = 1;
            this.imageViewPictureBox.TabStop = false;
            //
            // mainStatusStrip
            //
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanModeStatusLabel,
            this.progressStatusBar,
            this.fileNameStatusLabel,
            this.fileFormatStatusLabel});
            this.mainStatusStrip.Location = new System.Drawing.Point(0, 539);
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusStrip.Size = new System.Drawing.Size(984, 22);
            this.mainStatusStrip.TabIndex = 3;
            this.scanModeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.scanModeStatusLabel.Name = "scanModeStatusLabel";
            this.progressStatusBar.Name = "progressStatusBar";
            this.progressStatusBar.Size = new System.Drawing.Size(120, 16);
            this.progressStatusBar.Visible = false;
            this.fileNameStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.fileNameStatusLabel.Name = "fileNameStatusLabel";
            this.fileNameStatusLabel.Spring = true;
            this.fileNameStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fileFormatStatusLabel.Name = "fileFormatStatusLabel";
            //
            // repeatScanTimer
            //
            this.repeatScanTimer.Interval = 1000;
            this.repeatScanTimer.Tick += new System.EventHandler(this.repeatScanTimer_Tick);
            //
            // mainForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.viewSplitContainer);
            this.Controls.Add(this.pageToolStrip);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.mainStatusStrip);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(800, 480);
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mainForm_KeyDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainForm_FormClosing);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.pageToolStrip.ResumeLayout(false);
            this.pageToolStrip.PerformLayout();
            this.viewSplitContainer.Panel1.ResumeLayout(false);
            this.viewSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewSplitContainer)).EndInit();
            this.viewSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageViewPictureBox)).EndInit();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripSplitButton scanButton;
        private System.Windows.Forms.ToolStripMenuItem normalScanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bookScanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leftToRightMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToLeftMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upwardMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cardScanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softDuplexScanMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem autoScanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat1secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat2secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat3secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat4secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat5secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat10secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat15secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat20secMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeat30secMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton scanSetupButton;
        private System.Windows.Forms.ToolStripDropDownButton fileFormatButton;
        private System.Windows.Forms.ToolStripMenuItem bmpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jpegMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jpeg2KMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pdfMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pdfMultiplePagesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tiffMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tiffMultiplePagesMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem fastjpegMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem fileFormatSettingsMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton fileNamingButton;
        private System.Windows.Forms.ToolStripMenuItem sequentialMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dateSuffixMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textSuffixMenuItem;
        private System.Windows.Forms.ToolStripMenuItem barcodeSuffixMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem fileNamingSettingsMenuItem;
        public System.Windows.Forms.ToolStripComboBox locationComboBox;
        private System.Windows.Forms.ToolStripButton imageLocationButton;
        private System.Windows.Forms.ToolStrip pageToolStrip;
        private System.Windows.Forms.ToolStripButton selectAllButton;
        private System.Windows.Forms.ToolStripButton selectNoneButton;
        private System.Windows.Forms.ToolStripButton invertSelectButton;
        private System.Windows.Forms.ToolStripButton deleteButton;
        private System.Windows.Forms.ToolStripButton rotateButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton largeImageViewButton;
        private System.Windows.Forms.ToolStripButton smallImageViewButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton ocrButton;
        private System.Windows.Forms.ToolStripButton emailButton;
        private System.Windows.Forms.ToolStripButton printButton;
        private System.Windows.Forms.ToolStripButton cloudButton;
        private System.Windows.Forms.ToolStripButton TTSButton;
        private System.Windows.Forms.ToolStripLabel selectedAndPagesLabel;
        private System.Windows.Forms.SplitContainer viewSplitContainer;
        public System.Windows.Forms.PictureBox imageViewPictureBox;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel scanModeStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar progressStatusBar;
        private System.Windows.Forms.ToolStripStatusLabel fileNameStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel fileFormatStatusLabel;
        internal System.Windows.Forms.Timer repeatScanTimer;
    }
}
