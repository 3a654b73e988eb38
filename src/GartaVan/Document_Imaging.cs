/*
 * Holds the settings for OCR export, feeds a list of image paths to the recognition engine, and
 * drives a helper dialog that steers multi-pass scanning for an owning main form. ImageSourceImpl
 * reads one entry ahead, so IsEmpty is known before the first file is fetched. UtilityForm builds
 * its layout in the constructor from the scan type, and its buttons call back into the owner to
 * start another pass or stop scanning. When the dialog closes, FormClosed chooses from the saved
 * output format and the owner's queues whether to finish multi-page TIFF or PDF output. It then
 * re-enables the main UI and restarts the repeat-scan timer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using FREngine;
using System.Drawing.Printing;
using System.Printing;
using NTwain;
using NTwain.Data;
using GartaVan.Properties;

namespace GartaVan
{
    //設定檔管理
    class ProcessingSettings
    {
        /// <summary>
        /// Only the export format and the PDF options start with real defaults. The language,
        /// export parameters, directory and image list start null, and nothing in this class checks
        /// them.
        /// </summary>
        public FileExportFormatEnum FileFormat = FREngine.FileExportFormatEnum.FEF_RTF; //輸出格式
        public TextLanguage textLanguage = null; //辨識語言
        public Object ExportParams = null; //輸出參數
        public string ExportDirectory = null; //儲存路徑
        public List<string> OCRImagePathList = null; //欲辨識的影像
        public bool bMultiplePages = false; //多頁影像
        /// <summary>
        /// These PDF values are plain integers stored as given, with no range check in this class.
        /// </summary>
        public int PDF_nCompression = 32;
        public int PDF_nJPEGQuality = 2;
        public PDFExportModeEnum PDF_ExportMode = FREngine.PDFExportModeEnum.PEM_TextOnImage;
        public PDFAComplianceModeEnum PDF_ExportFormat = FREngine.PDFAComplianceModeEnum.PCM_None;
    }

    //影像來源實作（ IImageSource ）
    //用於識別
    public class ImageSourceImpl : IImageSource
    {
        /// <summary>
        /// List&lt;String&gt;.Enumerator is a struct held in a non-readonly field, so MoveNext and
        /// Current work on this stored value. A readonly field would make each call work on a copy,
        /// and the position would never advance. The list must not change after construction, or
        /// MoveNext throws InvalidOperationException.
        /// </summary>
        private List<String>.Enumerator enumerator;
        /// <summary>
        /// Always holds the negated result of the last MoveNext, so true means no current path is
        /// left to hand out.
        /// </summary>
        private bool isEmpty;

        /// <summary>
        /// Primes the enumerator so Current already points at the first path. For ["a","b"], after
        /// the constructor Current is "a" and isEmpty is false. For an empty list, isEmpty is true
        /// at once. A null list throws when GetEnumerator is called.
        /// </summary>
        public ImageSourceImpl(List<String> sourceImageList)
        {
            enumerator = sourceImageList.GetEnumerator();
            isEmpty = enumerator.MoveNext() == false;
        }

        /// <summary>
        /// Wraps the current path first and only then advances. For ["a","b"], the first call
        /// returns "a" with isEmpty false, the second returns "b" and sets isEmpty true, and any
        /// later call returns null without touching the enumerator.
        /// </summary>
        public IFileAdapter GetNextImageFile()
        {
            if (isEmpty)
            {
                return null;
            }
            IFileAdapter file = new FileAdapterImpl(enumerator.Current);
            isEmpty = enumerator.MoveNext() == false;
            return file;
        }

        public bool IsEmpty()
        {
            return isEmpty;
        }
    }

    // 輔助視窗
    public class UtilityForm : Form
    {
        /// <summary>
        /// The label and picture box are public so code outside the form can change the description
        /// text or image while the dialog is open.
        /// </summary>
        Panel descriptionPanel;
        public Label descriptionLabel;
        public PictureBox bookSettingPictureBox;

        /// <summary>
        /// Pixel layout constants. The EXTEND_BUTTON values pad each measured text size to give
        /// button sizes, CONTROL_SPACING is the gap between controls, and EXTEND_FORM_HEIGHT is
        /// added below the lowest control when the form height is set.
        /// </summary>
        const int EXTEND_FORM_HEIGHT = 48;
        const int EXTEND_BUTTON_WIDTH = 48;
        const int EXTEND_BUTTON_HEIGHT = 24;
        const int CONTROL_SPACING = 12;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Follows the designer dispose pattern: the component container is disposed only on an
        /// explicit dispose, then base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Chosen once in the constructor. It decides the layout, what Continue does and which
        /// finishing steps FormClosed runs. The parameterless constructor leaves it at NONE.
        /// </summary>
        SCAN_TYPE scanType = SCAN_TYPE.NONE;
        /// <summary>
        /// Set only by the two-argument constructor. Every button handler and FormClosed read it.
        /// </summary>
        mainForm parentForm;
        /// <summary>
        /// Which of these exist depends on the scan type. For REPEAT or AUTO only stopButton is
        /// created, and the other two stay null.
        /// </summary>
        Button stopButton, manualScanButton, scanCompletedButton;
        /// <summary>
        /// The file-removal choice. It is seeded from settings in the constructor, flipped by the
        /// two radio handlers and written back only by OK.
        /// </summary>
        public bool isRemoveAll = false;
        /// <summary>
        /// Only the IsFrontSideScanned property reads or writes this field. Nothing else in this
        /// class uses it.
        /// </summary>
        private bool isFrontSideScanned = false;

        /// <summary>
        /// Designer layout: a 247-pixel picture box docked at the top, with the 78-pixel
        /// description panel docked beneath it (the panel's location is y=247). The constructor
        /// then removes, resizes or keeps these depending on the scan type.
        /// </summary>
        private void InitializeComponent()
        {
            this.descriptionPanel = new System.Windows.Forms.Panel();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.bookSettingPictureBox = new System.Windows.Forms.PictureBox();
            this.descriptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bookSettingPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // descriptionPanel
            // 
            this.descriptionPanel.Controls.Add(this.descriptionLabel);
            this.descriptionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.descriptionPanel.Location = new System.Drawing.Point(0, 247);
            this.descriptionPanel.Name = "descriptionPanel";
            this.descriptionPanel.Size = new System.Drawing.Size(496, 78);
            this.descriptionPanel.TabIndex = 3;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 13);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(472, 53);
            this.descriptionLabel.TabIndex = 0;
            // 
            // bookSettingPictureBox
            // 
            this.bookSettingPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bookSettingPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.bookSettingPictureBox.Location = new System.Drawing.Point(0, 0);
            this.bookSettingPictureBox.Name = "bookSettingPictureBox";
            this.bookSettingPictureBox.Size = new System.Drawing.Size(496, 247);
            this.bookSettingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.bookSettingPictureBox.TabIndex = 0;
            this.bookSettingPictureBox.TabStop = false;
            // 
            // UtilityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 373);
            this.ControlBox = false;
            this.Controls.Add(this.descriptionPanel);
            this.Controls.Add(this.bookSettingPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UtilityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BookScan";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UtilityForm_FormClosed);
            this.Shown += new System.EventHandler(this.UtilityForm_Shown);
            this.descriptionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bookSettingPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        public bool IsFrontSideScanned
        {
            get { return isFrontSideScanned; }
            set { isFrontSideScanned = value; }
        }

        /// <summary>
        /// Builds only the designer layout, so scanType stays NONE and parentForm stays null.
        /// </summary>
        public UtilityForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each button is sized as its measured text plus padding. A single button is centred on
        /// the form width, and a pair is centred as a group with CONTROL_SPACING between them. The
        /// form height is then fitted to the lowest button.
        /// </summary>
        public UtilityForm(mainForm owner, SCAN_TYPE type)
        {
            InitializeComponent();
            parentForm = owner;
            scanType = type;
            // Seeded for every scan type, but only the removal layout shows this choice, and only
            // OK stores it back.
            isRemoveAll = Properties.Settings.Default.MAIN_IsRemoveThumbnailAndFile;
            // Reused to hold the measured size of each button caption in turn.
            SizeF temp;
            #region Repeat or Auto Scan.
            // Repeat and auto scans drop the picture and show one Stop button under the
            // description.
            if (type == SCAN_TYPE.REPEAT || type == SCAN_TYPE.AUTO)
            {
                if(type == SCAN_TYPE.REPEAT)
                    this.Text = MDLocalize.GetString("Utilities_RepeatScan");
                else
                    this.Text = MDLocalize.GetString("Utilities_AutoScan");
           
                this.Controls.Remove(bookSettingPictureBox);

                descriptionLabel.Text = MDLocalize.GetString("Msg_RepeatScanComment");

                stopButton = new Button();
                stopButton.Text = MDLocalize.GetString("Utilities_Stop");
                stopButton.TextAlign = ContentAlignment.MiddleCenter;
                // MeasureString returns the caption size in pixels for the button's font. The size
                // is truncated to int and padded, so a 40.6 × 12.3 caption gives a 88 × 36 button.
                temp = this.CreateGraphics().MeasureString(stopButton.Text, stopButton.Font);
                stopButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                stopButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                // Integer centring on the outer form width: with Width 500 and a button 88 wide,
                // Left = 250 − 44 = 206.
                stopButton.Left = this.Width / 2 - stopButton.Width / 2;
                stopButton.Top = descriptionPanel.Top + descriptionPanel.Height + CONTROL_SPACING;
                stopButton.Click += new EventHandler(stopButton_Click);
                this.Controls.Add(stopButton);

                // Fits the form to the button: with the button at Top 90 and 36 tall, Height = 90
                // + 36 + 48 = 174.
                this.Height = stopButton.Top + stopButton.Height + EXTEND_FORM_HEIGHT;
            }
            #endregion
            #region Manual Scan for Book Imposition.
            else if (type == SCAN_TYPE.BOOK_MANUAL)
            {
                // Manual book scanning keeps the picture box and pairs Scan Cover Page, which runs
                // one book pass per click, with a button that closes the dialog.
                this.Text = MDLocalize.GetString("Utilities_ManualBookScan");

                descriptionLabel.Text = MDLocalize.GetString("Msg_ManualBookCoverComment");

                manualScanButton = new Button();
                manualScanButton.Text = MDLocalize.GetString("Utilities_ScanCoverPage");
                manualScanButton.TextAlign = ContentAlignment.MiddleCenter;
                temp = this.CreateGraphics().MeasureString(manualScanButton.Text, manualScanButton.Font);
                manualScanButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                manualScanButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                manualScanButton.Top = descriptionPanel.Top + descriptionPanel.Height + CONTROL_SPACING;
                manualScanButton.Click += new EventHandler(manualScanButton_Click);
                this.Controls.Add(manualScanButton);

                scanCompletedButton = new Button();
                scanCompletedButton.Text = MDLocalize.GetString("Utilities_BookScanComplete");
                scanCompletedButton.TextAlign = ContentAlignment.MiddleCenter;
                temp = this.CreateGraphics().MeasureString(scanCompletedButton.Text, scanCompletedButton.Font);
                scanCompletedButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                scanCompletedButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                scanCompletedButton.Top = manualScanButton.Top;
                scanCompletedButton.Click += new EventHandler(scanCompletedButton_Click);
                this.Controls.Add(scanCompletedButton);

                // Centres the pair as one block. With Width 500 and buttons 100 and 80 wide, Left
                // = 250 − (100 + 12 + 80) / 2 = 154, and the second button starts at 154 + 100 +
                // 12 = 266.
                manualScanButton.Left = this.Width / 2 - (manualScanButton.Width + CONTROL_SPACING + scanCompletedButton.Width) / 2;
                scanCompletedButton.Left = manualScanButton.Left + manualScanButton.Width + CONTROL_SPACING;

                // With a 36-pixel button this gives 247 + 78 + 12 + 36 + 48 = 421.
                this.Height = bookSettingPictureBox.Height + descriptionPanel.Height + CONTROL_SPACING + scanCompletedButton.Height + EXTEND_FORM_HEIGHT;
            }
            #endregion
            #region MPTO scan.
            else if (type == SCAN_TYPE.NORMAL_MPTO || type == SCAN_TYPE.CARD_MPTO)
            {
                // Multi-page scanning: Continue hides the dialog and scans another page through
                // MPTOScanButton_Click, while Done closes it so FormClosed can finish the output.
                this.Text = MDLocalize.GetString("Utilities_MultiplePages");

                this.Controls.Remove(bookSettingPictureBox);

                descriptionLabel.Text = MDLocalize.GetString("Msg_MPTOScanComment");
                manualScanButton = new Button();
                manualScanButton.Text = MDLocalize.GetString("Utilities_Continue");
                manualScanButton.TextAlign = ContentAlignment.MiddleCenter;
                temp = this.CreateGraphics().MeasureString(manualScanButton.Text, manualScanButton.Font);
                manualScanButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                manualScanButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                manualScanButton.Top = descriptionPanel.Top + descriptionPanel.Height + CONTROL_SPACING;
                manualScanButton.Click += new EventHandler(MPTOScanButton_Click);
                this.Controls.Add(manualScanButton);

                scanCompletedButton = new Button();
                scanCompletedButton.Text = MDLocalize.GetString("Utilities_Done");
                scanCompletedButton.TextAlign = ContentAlignment.MiddleCenter;

                temp = this.CreateGraphics().MeasureString(scanCompletedButton.Text, scanCompletedButton.Font);
                scanCompletedButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                scanCompletedButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                scanCompletedButton.Top = manualScanButton.Top;
                scanCompletedButton.Click += new EventHandler(scanCompletedButton_Click);
                this.Controls.Add(scanCompletedButton);

                manualScanButton.Left = this.Width / 2 - (manualScanButton.Width + CONTROL_SPACING + scanCompletedButton.Width) / 2;
                scanCompletedButton.Left = manualScanButton.Left + manualScanButton.Width + CONTROL_SPACING;

                // The picture is removed here, so its height is left out: 78 + 12 + 36 + 48 = 174
                // for a 36-pixel button.
                this.Height = descriptionPanel.Height + CONTROL_SPACING + scanCompletedButton.Height + EXTEND_FORM_HEIGHT;
            }
            #endregion
            else if(type == SCAN_TYPE.NONE)
            {
                // In scan-button mode a NONE dialog gets the same Continue/Done layout as the
                // multi-page types.
                if(parentForm.btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
                {
                    this.Text = MDLocalize.GetString("Utilities_MultiplePages");

                    this.Controls.Remove(bookSettingPictureBox);

                    descriptionLabel.Text = MDLocalize.GetString("Msg_MPTOScanComment");
                    manualScanButton = new Button();
                    manualScanButton.Text = MDLocalize.GetString("Utilities_Continue");
                    manualScanButton.TextAlign = ContentAlignment.MiddleCenter;
                    temp = this.CreateGraphics().MeasureString(manualScanButton.Text, manualScanButton.Font);
                    manualScanButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                    manualScanButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                    manualScanButton.Top = descriptionPanel.Top + descriptionPanel.Height + CONTROL_SPACING;
                    manualScanButton.Click += new EventHandler(MPTOScanButton_Click);
                    this.Controls.Add(manualScanButton);

                    scanCompletedButton = new Button();
                    scanCompletedButton.Text = MDLocalize.GetString("Utilities_Done");
                    scanCompletedButton.TextAlign = ContentAlignment.MiddleCenter;

                    temp = this.CreateGraphics().MeasureString(scanCompletedButton.Text, scanCompletedButton.Font);
                    scanCompletedButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                    scanCompletedButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                    scanCompletedButton.Top = manualScanButton.Top;
                    scanCompletedButton.Click += new EventHandler(scanCompletedButton_Click);
                    this.Controls.Add(scanCompletedButton);

                    manualScanButton.Left = this.Width / 2 - (manualScanButton.Width + CONTROL_SPACING + scanCompletedButton.Width) / 2;
                    scanCompletedButton.Left = manualScanButton.Left + manualScanButton.Width + CONTROL_SPACING;

                    this.Height = descriptionPanel.Height + CONTROL_SPACING + scanCompletedButton.Height + EXTEND_FORM_HEIGHT;
                }
                else
                {
                    // Outside scan-button mode, NONE becomes a file-removal choice with two radio
                    // buttons and OK/Cancel.
                    this.Text = MDLocalize.GetString("Utilities_RemoveFile");

                    this.Controls.Remove(bookSettingPictureBox);
                    // Both the picture and the panel go, so the radio buttons start at the top of
                    // the client area.
                    this.Controls.Remove(descriptionPanel);

                    RadioButton removeThumbnailButton = new RadioButton();
                    removeThumbnailButton.Text = MDLocalize.GetString("Utilities_RemoveThumbnail");
                    removeThumbnailButton.Left = CONTROL_SPACING;
                    removeThumbnailButton.Top = CONTROL_SPACING;
                    // The radio width is the form width minus 24, reusing EXTEND_BUTTON_HEIGHT as
                    // a right margin.
                    removeThumbnailButton.Width = this.Width - EXTEND_BUTTON_HEIGHT;
                    removeThumbnailButton.Checked = false;
                    this.Controls.Add(removeThumbnailButton);
                    // Both radio buttons sit directly on the form, so checking one automatically
                    // unchecks the other. Their Click handlers only record the choice in
                    // isRemoveAll.
                    removeThumbnailButton.Click += new EventHandler(removeThumbnailButton_Click);


                    RadioButton removeAllButton = new RadioButton();
                    removeAllButton.Text = MDLocalize.GetString("Utilities_RemoveAll");
                    removeAllButton.Left = CONTROL_SPACING;
                    removeAllButton.Top = removeThumbnailButton.Top + removeThumbnailButton.Height + CONTROL_SPACING;
                    removeAllButton.Width = this.Width - EXTEND_BUTTON_HEIGHT;
                    removeAllButton.Checked = false;
                    this.Controls.Add(removeAllButton);
                    removeAllButton.Click += new EventHandler(removeThumbnailAndFileButton_Click);

                    #region Select last file removal option.
                    // Setting Checked in code does not raise Click, so this preselection leaves
                    // isRemoveAll at its seeded value.
                    if (isRemoveAll)
                        removeAllButton.Checked = true;
                    else
                        removeThumbnailButton.Checked = true;
                    #endregion


                    Button okButton = new Button();
                    okButton.Text = MDLocalize.GetString("Utilities_OK");
                    okButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    temp = this.CreateGraphics().MeasureString(okButton.Text, okButton.Font);
                    okButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                    okButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                    // OK sits 24 pixels below the second radio button, and Cancel shares its Top.
                    okButton.Top = removeAllButton.Top + removeAllButton.Height + EXTEND_BUTTON_HEIGHT;
                    okButton.Click += new EventHandler(okButton_Click);
                    this.Controls.Add(okButton);

                    Button cancelBtn = new Button();
                    cancelBtn.Text = MDLocalize.GetString("Utilities_Cancel");
                    cancelBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    temp = this.CreateGraphics().MeasureString(cancelBtn.Text, cancelBtn.Font);
                    cancelBtn.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                    cancelBtn.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                    cancelBtn.Top = okButton.Top;
                    cancelBtn.Click += new EventHandler(cancelButton_Click);
                    this.Controls.Add(cancelBtn);

                    okButton.Left = this.Width / 2 - (okButton.Width + CONTROL_SPACING + cancelBtn.Width) / 2;
                    cancelBtn.Left = okButton.Left + okButton.Width + CONTROL_SPACING;
                    
                    // Fits the form below the OK/Cancel row using the same bottom margin as the
                    // other layouts.
                    this.Height = okButton.Top + okButton.Height + EXTEND_FORM_HEIGHT;
                }
            }
            #region Software Duplex
            else if(type == SCAN_TYPE.SWDUPLEX_MPTO || type == SCAN_TYPE.SWDUPLEX)
            {
                // The form is narrowed to 280 before any button is positioned, so the centring
                // below uses the new width.
                this.Size = new Size(280, this.Size.Height);

                // The picture is shortened to 150 pixels and zoomed. The height formula at the end
                // of this branch reads this new height.
                this.bookSettingPictureBox.Size = new Size(this.bookSettingPictureBox.Size.Width, 150);
                this.bookSettingPictureBox.BorderStyle = BorderStyle.None;
                this.bookSettingPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.Text = MDLocalize.GetString("Utilities_SoftwareDuplex_Title");
                // The panel is matched to the new form width, and the label is kept 15 pixels
                // narrower so it fits inside the panel.
                this.descriptionPanel.Size = new Size(this.Size.Width, this.descriptionPanel.Size.Height);
                this.descriptionLabel.Size = new Size(this.descriptionPanel.Size.Width - 15, this.descriptionLabel.Size.Height);
                descriptionLabel.Text = MDLocalize.GetString("Utilities_SoftwareDuplex_Msg_ScanOdd");
                manualScanButton = new Button();
                manualScanButton.Text = MDLocalize.GetString("Utilities_SoftwareDuplex_Start");
                manualScanButton.TextAlign = ContentAlignment.MiddleCenter;
                temp = this.CreateGraphics().MeasureString(manualScanButton.Text, manualScanButton.Font);
                manualScanButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                manualScanButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                manualScanButton.Top = descriptionPanel.Top + descriptionPanel.Height + CONTROL_SPACING;
                // Start hides the dialog and runs a normal scan for the first side.
                // SDChangeBackSideComment later switches the texts for the second side.
                manualScanButton.Click += new EventHandler(swDuplexScanButton_Click);
                this.Controls.Add(manualScanButton);

                scanCompletedButton = new Button();
                scanCompletedButton.Text = MDLocalize.GetString("Utilities_Cancel");
                scanCompletedButton.TextAlign = ContentAlignment.MiddleCenter;
                temp = this.CreateGraphics().MeasureString(scanCompletedButton.Text, scanCompletedButton.Font);
                scanCompletedButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                scanCompletedButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                scanCompletedButton.Top = manualScanButton.Top;
                // Here the Cancel caption uses the same close handler as Done, so cancelling still
                // runs the FormClosed finishing steps.
                scanCompletedButton.Click += new EventHandler(scanCompletedButton_Click);
                this.Controls.Add(scanCompletedButton);

                manualScanButton.Left = this.Width / 2 - (manualScanButton.Width + CONTROL_SPACING + scanCompletedButton.Width) / 2;
                scanCompletedButton.Left = manualScanButton.Left + manualScanButton.Width + CONTROL_SPACING;

                // For a 36-pixel button: 150 + 78 + 12 + 36 + 48 = 324.
                this.Height = bookSettingPictureBox.Height + descriptionPanel.Height + CONTROL_SPACING + scanCompletedButton.Height + EXTEND_FORM_HEIGHT;
            }
            #endregion
            #region Repeat or Auto Book Scan.
            else
            {
                // Any scan type not matched above lands in this branch. Types other than
                // BOOK_REPEAT and BOOK_AUTO keep the designer title and no description, but still
                // get a Stop button.
                if (type == SCAN_TYPE.BOOK_REPEAT)
                {
                    this.Text = MDLocalize.GetString("Utilities_RepeatBookScan");
                    descriptionLabel.Text = MDLocalize.GetString("Msg_RepeatBookCoverComment");
                }
                else if (type == SCAN_TYPE.BOOK_AUTO)
                {
                    this.Text = MDLocalize.GetString("Utilities_AutoBookScan");
                    descriptionLabel.Text = MDLocalize.GetString("Msg_AutoBookCoverComment");
                }

                stopButton = new Button();
                stopButton.Text = MDLocalize.GetString("Utilities_Stop");
                stopButton.TextAlign = ContentAlignment.MiddleCenter;
                temp = this.CreateGraphics().MeasureString(stopButton.Text, stopButton.Font);
                stopButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
                stopButton.Height = (int)temp.Height + EXTEND_BUTTON_HEIGHT;
                stopButton.Left = this.Width / 2 - stopButton.Width / 2;
                stopButton.Top = descriptionPanel.Top + descriptionPanel.Height + CONTROL_SPACING;
                stopButton.Click += new EventHandler(stopButton_Click);
                this.Controls.Add(stopButton);

                this.Height = stopButton.Top + stopButton.Height + EXTEND_FORM_HEIGHT;
            }
            #endregion
        }

        private void MPTOScanButton_Click(object sender, EventArgs e)
        {
            // Hiding comes before the scan call, so the main form is enabled again while the next
            // pass runs.
            HideForNextPass();

            if (scanType == SCAN_TYPE.NORMAL_MPTO)
                parentForm.normalScanHandle();
            else if (scanType == SCAN_TYPE.SWDUPLEX_MPTO)
                parentForm.softDuplexScanHandle();
            else if (scanType == SCAN_TYPE.CARD_MPTO)
                parentForm.CardScanHandle();
            else if (parentForm.btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
            {
                // When the window was opened with SCAN_TYPE.NONE in scan-button mode, it rescans
                // only for an OCR button whose results are saved as one file. Otherwise pressing
                // Continue only hides the window.
                if ((FunctionTypes)parentForm.gButtonSetting.wFunction == FunctionTypes.OCR && parentForm.gButtonSetting.stOCRSetting.bSaveasOneFile)
                    parentForm.normalScanHandle();
            }
        }

        /// <summary>
        /// Closing raises FormClosed, which runs the finishing steps for the current format and
        /// scan type.
        /// </summary>
        private void scanCompletedButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
   
        private void manualScanButton_Click(object sender, EventArgs e)
        {
            // The whole dialog is disabled during the pass, and nothing in this class sets Enabled
            // back to true.
            this.Enabled = false;
            parentForm.bookScanHandle();
            manualScanButton.Text = MDLocalize.GetString("Utilities_ScanNextPage");

            SizeF temp = this.CreateGraphics().MeasureString(manualScanButton.Text, manualScanButton.Font);
            manualScanButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;

            // Right-aligns the relabelled button against Done with the usual gap. With Done at
            // Left 300 and a new width of 120, Left = 300 − 12 − 120 = 168.
            manualScanButton.Left = scanCompletedButton.Left - CONTROL_SPACING - manualScanButton.Width; 
        }

        /// <summary>
        /// Hides the modal window as .NET ends a hidden dialog: Mono keeps the last ShowDialog's
        /// result (and a hidden window with a result raises FormClosed), and gives the windows the
        /// dialog disabled back only when it closes.
        /// </summary>
        private void HideForNextPass()
        {
            this.DialogResult = DialogResult.None;
            this.Hide();
            parentForm.Enabled = true;
        }

        /// <summary>
        /// One software-duplex pass: the dialog is hidden and the owner enabled before the normal
        /// scan starts.
        /// </summary>
        private void swDuplexScanButton_Click(object sender, EventArgs e)
        {
            HideForNextPass();
            parentForm.normalScanHandle();
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            // Scanning is stopped before the result is set. Setting DialogResult ends a modal
            // ShowDialog, which closes the form and runs FormClosed.
            parentForm.StopScan();
            this.DialogResult = DialogResult.OK;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Updates the settings object in memory only; Save is not called in this method.
            GartaVan.Properties.Settings.Default.MAIN_IsRemoveThumbnailAndFile = isRemoveAll;
            this.DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Only closes with Cancel. The saved setting is left unchanged, although the public
            // isRemoveAll field may still hold a choice clicked before cancelling.
            this.DialogResult = DialogResult.Cancel;
        }

        private void removeThumbnailAndFileButton_Click(object sender, EventArgs e)
        {
            isRemoveAll = true;
        }

        private void removeThumbnailButton_Click(object sender, EventArgs e)
        {
            isRemoveAll = false;
        }

        /// <summary>
        /// Every scan type except NONE reports OK here, so only the removal dialog can end with
        /// Cancel. Finishing is chosen first by output format and then by scan mode. Re-enabling
        /// the UI and restarting the timer happen for every type.
        /// </summary>
        public void UtilityForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (scanType != SCAN_TYPE.NONE)
                this.DialogResult = DialogResult.OK;

            #region postProcessMPTO and multipage processing for TIFF or PDF output
            // Runs for multi-page TIFF when there are pages to finish: a multipagesBitmap or a
            // non-empty sortFileList. Multi-page PDF is handled by the next branch.
            // The same index values must be kept wherever MAIN_FileFormatIndex is set, or closing
            // this window will skip finishing the output file.
            if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP && (parentForm.multipagesBitmap != null || parentForm.sortFileList.Count > 0))
            {
                parentForm.isRepeatOrAutoScanCompleted = true;

                // Queued sorted files are written into the multi-page TIFF first.
                if (parentForm.sortFileList.Count > 0)
                    parentForm.tiffMultipagesProcessing();

                // Counts the sorted files again after the call above, so the TIFF is closed
                // directly only when an open bitmap remains and no sorted files are queued.
                if (parentForm.multipagesBitmap != null && parentForm.sortFileList.Count == 0)
                    parentForm.closeTiffMultipages();

                parentForm.postProcessMPTO();

                // Clears the shared barcode text once the multi-page output is finished.
                MDUtilities.barcodeString = string.Empty;

            }
            else if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP && (parentForm.imagesQueue.Count > 0 || parentForm.sortFileList.Count > 0))
            {
                parentForm.isRepeatOrAutoScanCompleted = true;
                parentForm.pdfMultipagesProcessing();
                parentForm.postProcessMPTO();

                MDUtilities.barcodeString = string.Empty;
            }
            #endregion
            else if (parentForm.btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
            {
                // In scan-button mode, postProcessMPTO runs for OCR saved as one file, or for the
                // two multi-page scan types.
                if ((FunctionTypes)parentForm.gButtonSetting.wFunction == FunctionTypes.OCR && parentForm.gButtonSetting.stOCRSetting.bSaveasOneFile)
                {
                    parentForm.postProcessMPTO();
                }
                else if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                    parentForm.postProcessMPTO();
            }
            else if (scanType == SCAN_TYPE.SWDUPLEX || scanType == SCAN_TYPE.SWDUPLEX_MPTO)
                    parentForm.ResetFileNameFormSetting();
            


            parentForm.enabledUI(true);
                    

            // The timer is stopped before its interval changes and then started again, so the next
            // tick is counted from this moment with an interval of 1000.
            if (parentForm.repeatScanTimer != null)
            {
                parentForm.repeatScanTimer.Stop();
                parentForm.repeatScanTimer.Interval = 1000;
                parentForm.repeatScanTimer.Start();
            }
        }

        private void UtilityForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switches a software-duplex dialog to the back side: new picture, new instructions and a
        /// Continue caption. It needs both buttons to exist, as they do after the software-duplex
        /// layout, and throws on a layout that did not create them.
        /// </summary>
        public void SDChangeBackSideComment()
        {
            this.bookSettingPictureBox.Image = Properties.Resources.SWDuplexBack;
            descriptionLabel.Text = MDLocalize.GetString("Utilities_SoftwareDuplex_Msg_ScanEven");
            manualScanButton.Text = MDLocalize.GetString("Utilities_Continue");
            SizeF temp = this.CreateGraphics().MeasureString(manualScanButton.Text, manualScanButton.Font);
            manualScanButton.Width = (int)temp.Width + EXTEND_BUTTON_WIDTH;
            manualScanButton.Left = scanCompletedButton.Left - CONTROL_SPACING - manualScanButton.Width;
            // Recentres the pair for the new caption width. With Width 280 and buttons 90 and 80
            // wide, Left = 140 − (90 + 12 + 80) / 2 = 49, and the second button starts at 151.
            manualScanButton.Left = this.Width / 2 - (manualScanButton.Width + CONTROL_SPACING + scanCompletedButton.Width) / 2;
            scanCompletedButton.Left = manualScanButton.Left + manualScanButton.Width + CONTROL_SPACING;
        }
    }
}
