using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using Microsoft.Win32;
using System.ComponentModel;
using ImageMagick;
using NTwain;
using NTwain.Data;
using JaiControls;
using GartaVan.Properties;
using System.Drawing.Printing;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region field

        public BTNSTATUS btn_Status = BTNSTATUS.BTNSTATUS_NONE;
        string btnArgs2 = "BtnSettingF1_602B_0002.dat";
        PrintHelper printHelper = null;
        PrintDialog PD = null;

        private IContainer components = null;
        public long currentSuffix = 0;

        private MDOCRSettingForm OCRSettingsForm = null;
        private MDFileNamingForm FileNamingForm = null;
        private MDFileFormatForm FileFormatForm = null;
        private MDCloudForm CloudForm = null;
        private MDTTSForm TTSForm = null;

        public IntPtr ZJFIO = IntPtr.Zero;

        private int selectedIndex = 0;
        public SortedList<string, long> sortFileList = new SortedList<string, long>();

        public Boolean bScanSetup = false;

        public int iBlankPageCounts = 0;

        private bool isEscapePress = false;

        private MDStartupForm StartupForm = null;

        private ushort wPreviousPageBlank = 0;
        private ushort wPreviousPageBlankCount = 0;
        private bool isModifyDateAddSuffix = false;
        private bool isModifyTextAddSuffix = false;
        private string firstPageFileName = string.Empty;
        private int maxiconNumOfListView = 500;
        private uint WM_CALLTIMER = RegisterWindowMessage("CallTimer");
        #endregion

        /// <summary>
        /// Startup order matters: the UI culture loads first so later messages can be localized,
        /// the running-instance check comes before any launch options are read, and the form is
        /// built only after the settings file for this launch has been written. An exception is
        /// logged and shown, and construction then ends without exiting.
        /// </summary>
        public mainForm(string[] args)
        {
            try
            {
                Log.Write("MainForm Start");

                if (!MDLocalize.InitUICulture())
                {
                    string complain_string = "File Lost! please reinstall your application!";
                    MessageBox.Show(complain_string);
                    Log.Write("MainForm End (!MDLocalize.InitUICulture())"); Log.EscapeChar("\n");
                    Environment.Exit(0);
                }

                MDUtilities.HandleUserConfigCorrupt();

                if (StartupForm == null)
                    StartupForm = new MDStartupForm();
                StartupForm.Show();
                StartupForm.Update();

                MDUtilities.CheckDotNetFramework4ClientProfile();
                MDUtilities.CheckABBYYFineReaderEngine();
                #region Control Button
                if (MDUtilities.CheckAppRunningStatus())
                {
                    // A second instance launched with options from a scanner button exits
                    // silently. Only a manual launch tells the user the application is already
                    // running.
                    if (args.Length == 0)
                        MessageBox.Show(MDLocalize.GetString("Msg_AppRunning"), MDUtilities.twainAPName);
                    Environment.Exit(0);
                }
                else
                {
                    if (args.Length > 0)
                    {
                        // Launch options are read from args[1] (the action) and args[2] (the
                        // settings file name). args[0] is not used.
                        Log.Write(string.Format("MainForm : args[1] = {0}, args[2] = {1}", args[1], args[2]));
                        if (args[1].Equals("Scan"))
                        {
                            btnArgs2 = args[2];
                            btn_Status = BTNSTATUS.BTNSTATUS_SCAN;
                        }
                        else if (args[1].Equals("ShowUI"))
                        {
                            btnArgs2 = args[2];
                            btn_Status = BTNSTATUS.BTNSTATUS_SHOW;
                        }
                        else if (args[1].Equals("ShowUI_for_Control_Panel"))
                        {
                            btnArgs2 = args[2];
                            btn_Status = BTNSTATUS.BTNSTATUS_SHOW_FOR_CONTROL_PANEL;
                        }
                        else
                        {
                            MessageBox.Show("Error " + args[1] + args[2]);
                            Environment.Exit(0);
                        }

                    }


                }
                #endregion

                // With no launch options, btnArgs2 keeps its field default, so a settings file is
                // written on every start.
                SaveDefaultUISettingsToFile(btnArgs2);

                InitializeComponent();
                // If the designer height exceeds the primary screen's working area, the window
                // shrinks to fit it and drops to its minimum width.
                if (Screen.PrimaryScreen.WorkingArea.Height < this.Size.Height)
                    this.Size = new Size(this.MinimumSize.Width, Screen.PrimaryScreen.WorkingArea.Height);

                Settings.Default.Reload();
                InitControls();

                // A button launch runs fully transparent, so the scan proceeds without the main
                // window appearing.
                if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                    this.Opacity = 0.00;

                Log.Write("MainForm End");Log.EscapeChar("\n");
            }
            catch (Exception ex)
            {
                Log.Write(string.Format("MainForm End fail, ex.Message is {0}", ex.Message)); Log.EscapeChar("\n");
                MessageBox.Show(ex.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Creates the TWAIN session and wires its events. Post-scan work runs in SourceDisabled,
        /// and TransferError covers scans that end abnormally.
        /// </summary>
        private void SetupTwain()
        {
            var appId = TWIdentity.CreateFromAssembly(DataGroups.Image, Assembly.GetEntryAssembly());
            ntwain = new TwainSession(appId);
            ntwain.StateChanged += (s, e) =>
            {
            };
            ntwain.DataTransferred += ntwain_DataTransferred;
            ntwain.SourceDisabled += (s, e) =>
            {
                // Session events may come from outside the UI thread. All post-scan work is
                // marshalled onto the form's thread.
                this.BeginInvoke(new Action(() =>
                {
                    Log.Write("ntwain.SourceDisabled Start");
                    // Capabilities are read after the source is disabled, so they reflect what was
                    // chosen in the driver UI.
                    bool bDuplex = Convert.ToBoolean(MiiGetCapabilityOneValue(CapabilityId.MiiCapDuplexMode));
                    bool bFeederEnabled = Convert.ToBoolean(GetCapabilityOneValue(CapabilityId.CapFeederEnabled));
                    Settings.Default.SCANNER_bDuplex = Convert.ToBoolean(GetCapabilityOneValue(CapabilityId.CapDuplexEnabled));

                    bookScanMenuItem.Enabled = !bFeederEnabled;
                    // A card scan started from a button that does not retain even pages is always
                    // saved as simplex, whatever the driver reports.
                    if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN && gButtonSetting.wFunction == (Int16)BUTTONSCANFUNC.CARD && !gButtonSetting.stCardScanSetting.bRetainEvenPages)
                        Settings.Default.SCANNER_bDuplex = false;

                    // A setup session only refreshes options from the driver. Blank-page counting
                    // and file-name advancing happen only after a real scan.
                    if (bScanSetup)
                    {
                        Settings.Default.SCANNER_bCombineImage = Convert.ToBoolean(MiiGetCapabilityOneValue(CapabilityId.MiiCapCombineImage));
                        Settings.Default.SCANNER_nDataStreamTypes = Convert.ToInt32(MiiGetCapabilityOneValue(CapabilityId.MiiCapDataStreamTypes));
                        FileNamingForm.StreamTypesChanged();
                        softDuplexScanMenuItem.Enabled = bDuplex && bFeederEnabled;
                        if (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.SOFT_DUPLEX_SCAN && !softDuplexScanMenuItem.Enabled)
                        {
                            Settings.Default.MAIN_ScanModeIndex = 0;
                            // The switch reads the index that was just reset to 0. The item
                            // clicked is the SCAN_MODE with value 0, or normal scan by default.
                            // Clicking keeps the menu check marks in step with the setting.
                            switch ((SCAN_MODE)Settings.Default.MAIN_ScanModeIndex)
                            {
                                case SCAN_MODE.BOOK_SCAN:
                                    bookScanMenuItem.PerformClick();
                                    break;
                                case SCAN_MODE.SOFT_DUPLEX_SCAN:
                                    softDuplexScanMenuItem.PerformClick();
                                    break;
                                case SCAN_MODE.CARD_SCAN:
                                    cardScanMenuItem.PerformClick();
                                    break;
                                case SCAN_MODE.NORMAL_SCAN:
                                default:
                                    normalScanMenuItem.PerformClick();
                                    break;
                            }
                        }

                        autoScanMenuItem.Visible = autoScanMenuItem.Enabled = Convert.ToBoolean(MiiGetCapabilityOneValue(CapabilityId.MiiCapSupportAUTO));
                        HallSensorMenuItem.Visible = HallSensorMenuItem.Enabled = Convert.ToBoolean(MiiGetCapabilityOneValue(CapabilityId.MiiCapSupportDoorSensor));
                        AutoCoverSensorMenuItem.Visible = AutoCoverSensorMenuItem.Enabled = Convert.ToBoolean(MiiGetCapabilityOneValue(CapabilityId.MiiCapSupportBookSensor));

                        // Only the first checked item whose feature the driver no longer supports
                        // is cleared. Each reset returns MAIN_ScanAdvanced to 0.
                        if (autoScanMenuItem.Checked && !autoScanMenuItem.Enabled)
                        {
                            autoScanMenuItem.Checked = false;
                            Settings.Default.MAIN_ScanAdvanced = 0;
                            UpdateStatus(STATUSBLOCK.SCANMODE);
                        }
                        else if (HallSensorMenuItem.Checked && !HallSensorMenuItem.Enabled)
                        {
                            HallSensorMenuItem.Checked = false;
                            Settings.Default.MAIN_ScanAdvanced = 0;
                            UpdateStatus(STATUSBLOCK.SCANMODE);
                        }
                        else if (AutoCoverSensorMenuItem.Checked && !AutoCoverSensorMenuItem.Enabled)
                        {
                            AutoCoverSensorMenuItem.Checked = false;
                            Settings.Default.MAIN_ScanAdvanced = 0;
                            UpdateStatus(STATUSBLOCK.SCANMODE);
                        }
                    }
                    else
                    {
                        // The count accumulates across sessions. Only the part above
                        // wPreviousPageBlankCount advances the file name.
                        iBlankPageCounts += Convert.ToInt32(MiiGetCapabilityOneValue(CapabilityId.MiiCapDetectedBlankPageCount));
                        if (scanType != SCAN_TYPE.SWDUPLEX_MPTO)
                        {
                            // One name is skipped per removed blank page, so numbering matches the
                            // original sheet order. Example: a count of 5 with a previous count of
                            // 2 gives three skips. If the difference is zero or negative, nothing
                            // is skipped.
                            for (int index = 0; index < (iBlankPageCounts - wPreviousPageBlankCount); index++)
                                GetNextFileName(true, true);
                        }
                        if (scanType == SCAN_TYPE.AUTO || scanType == SCAN_TYPE.NORMAL || scanType == SCAN_TYPE.REPEAT)
                            ShowRemoveBlankPageCountsMessage();

                    }

                    // Multi-page TIFF/PDF need data stream type 0 with combining off. Otherwise
                    // the single-page format of the same kind is selected by click, so the stored
                    // index never points at a disabled item.
                    if (Settings.Default.SCANNER_nDataStreamTypes == 0 && !Settings.Default.SCANNER_bCombineImage)
                    {
                        tiffMultiplePagesMenuItem.Enabled = true;
                        pdfMultiplePagesMenuItem.Enabled = true;
                    }
                    else
                    {
                        tiffMultiplePagesMenuItem.Enabled = false;
                        pdfMultiplePagesMenuItem.Enabled = false;
                        if (Settings.Default.MAIN_FileFormatIndex == (int)MAIN_FILEFORMAT_INDEX.PDF_MULTIPLE_PAGES)
                            pdfMenuItem.PerformClick();
                        else if (Settings.Default.MAIN_FileFormatIndex == (int)MAIN_FILEFORMAT_INDEX.TIFF_MULTIPLE_PAGES)
                            tiffMenuItem.PerformClick();
                    }


                    PixelType type = PixelType.RGB;
                    // A bit depth of 1 maps to black and white and 8 maps to gray. Any other
                    // depth, for example 24, stays RGB.
                    Settings.Default.SCANNER_nBitDepth = Convert.ToInt32(GetCapabilityOneValue(CapabilityId.ICapBitDepth));
                    if (Settings.Default.SCANNER_nBitDepth == 1)
                        type = PixelType.BlackWhite;
                    else if (Settings.Default.SCANNER_nBitDepth == 8)
                        type = PixelType.Gray;
                    FileFormatForm.pixelType = type;
                    OCRSettingsForm.pixelType = type;
                    UpdateStatus(STATUSBLOCK.FILEFORMAT);

                    UpdateFileNamingControls();

                    if (utilitySettingForm != null)
                    {
                        utilitySettingForm.Enabled = true;
                        if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                            utilitySettingForm.Hide();
                        else
                            utilitySettingForm.Activate();
                    }




                    if (scanType == SCAN_TYPE.BOOK_AUTO)
                    {
                        if(!bScanSetup)
                            enableAutoPaperSensor(true);                        
                    }


                    isScanDone = true;


                    // In normal or card mode with automatic or sensor-triggered scanning, the UI
                    // is re-enabled immediately and the image queue is not processed here.
                    if (((Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.NORMAL_SCAN) ||
                        (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.CARD_SCAN)) &&
                        (((autoScanMenuItem.Enabled && autoScanMenuItem.Checked) ||
                        (HallSensorMenuItem.Enabled && HallSensorMenuItem.Checked) ||
                        (AutoCoverSensorMenuItem.Enabled && AutoCoverSensorMenuItem.Checked))))
                        enabledUI(true);
                    else
                    {
                        // The multi-page TIFF is closed only for NORMAL and AUTO scans. Other scan
                        // types leave it open here.
                        if (Settings.Default.MAIN_FileFormatIndex == (int)MAIN_FILEFORMAT_INDEX.TIFF_MULTIPLE_PAGES && multipagesBitmap != null)
                        {
                            if (scanType == SCAN_TYPE.NORMAL || scanType == SCAN_TYPE.AUTO)
                                closeTiffMultipages();
                            if (scanType == SCAN_TYPE.AUTO)
                                postProcessMPTO();
                        }

                        // Multi-page PDF is assembled here only for AUTO scans. For other scan
                        // types, queued pages stay in the queue.
                        if (Settings.Default.MAIN_FileFormatIndex != (int)MAIN_FILEFORMAT_INDEX.PDF_MULTIPLE_PAGES && imagesQueue.Count > 0)
                            imageProcessing();
                        else if (Settings.Default.MAIN_FileFormatIndex == (int)MAIN_FILEFORMAT_INDEX.PDF_MULTIPLE_PAGES && imagesQueue.Count > 0 && scanType == SCAN_TYPE.AUTO)
                        {
                            pdfMultipagesProcessing();
                            postProcessMPTO();
                            enabledUI(true);
                        }
                        else
                            enabledUI(true);
                    }


                    // Only after setup does the driver's MiiCapEnableScanner value drive the menu.
                    // Value 1 checks auto scan (MAIN_ScanAdvanced 1), 2 checks the hall sensor
                    // (3), and 3 checks the cover sensor (4). Checking any of them unchecks repeat
                    // scan.
                    if (autoScanMenuItem.Enabled && bScanSetup)
                    {
                        Int16 wAutoDetection = Convert.ToInt16(MiiGetCapabilityOneValue(CapabilityId.MiiCapEnableScanner));
                        autoScanMenuItem.Checked = (wAutoDetection == 1) ? true : false;
                        if (autoScanMenuItem.Checked)
                        {
                            repeatScanMenuItem.Checked = false;
                            if (Settings.Default.MAIN_ScanAdvanced != 1)
                                Settings.Default.MAIN_ScanAdvanced = 1;
                        }
                        else
                        {
                            if (Settings.Default.MAIN_ScanAdvanced == 1)
                                Settings.Default.MAIN_ScanAdvanced = 0;
                        }
                    }
                    else if (HallSensorMenuItem.Enabled && bScanSetup)
                    {
                        int wAutoDetection = MiiGetCapabilityOneValue(CapabilityId.MiiCapEnableScanner);
                        HallSensorMenuItem.Checked = (wAutoDetection == 2) ? true : false;
                        if (HallSensorMenuItem.Checked)
                        {
                            repeatScanMenuItem.Checked = false;
                            if (Settings.Default.MAIN_ScanAdvanced != 3)
                                Settings.Default.MAIN_ScanAdvanced = 3;
                        }
                        else
                        {
                            if (Settings.Default.MAIN_ScanAdvanced == 3)
                                Settings.Default.MAIN_ScanAdvanced = 0;
                        }
                    }
                    else if (AutoCoverSensorMenuItem.Enabled && bScanSetup)
                    {
                        int wAutoDetection = MiiGetCapabilityOneValue(CapabilityId.MiiCapEnableScanner);
                        AutoCoverSensorMenuItem.Checked = (wAutoDetection == 3) ? true : false;
                        if (AutoCoverSensorMenuItem.Checked)
                        {
                            repeatScanMenuItem.Checked = false;
                            if (Settings.Default.MAIN_ScanAdvanced != 4)
                                Settings.Default.MAIN_ScanAdvanced = 4;
                        }
                        else
                        {
                            if (Settings.Default.MAIN_ScanAdvanced == 4)
                                Settings.Default.MAIN_ScanAdvanced = 0;
                        }
                    }

                    // Button launches save their settings under btnArgs2, release TWAIN and exit.
                    // A button scan stays open only for multi-page formats or OCR saved as one
                    // file, where more pages may still be added.
                    if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                    {
                        SaveUISettingsToFile(btnArgs2);
                        if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
                        {
                            if (Settings.Default.MAIN_FileFormatIndex != (int)MAIN_FILEFORMAT_INDEX.PDF_MULTIPLE_PAGES && Settings.Default.MAIN_FileFormatIndex != (int)MAIN_FILEFORMAT_INDEX.TIFF_MULTIPLE_PAGES)
                            {
                                if (gButtonSetting.wFunction == (Int16)BUTTONSCANFUNC.OCR && gButtonSetting.stOCRSetting.bSaveasOneFile)
                                {
                                    if (utilitySettingForm != null)
                                        utilitySettingForm.Show();
                                }
                                else
                                {
                                    if (ntwain != null)
                                        CleanupTwain();

                                    if (jThumbnailView.Items.Count > 0)
                                        postButtonScan();

                                    Application.Exit();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (ntwain != null)
                                CleanupTwain();
                            Application.Exit();
                            return;
                        }
                    }

                    // Software duplex: after the front pass, back-side names count downward.
                    // SuffixStep becomes -1, or -2 for the multi-page variant, and the suffix
                    // moves back by one (7 becomes 6). The modal dialog then waits for the stack
                    // to be turned over.
                    if (scanType == SCAN_TYPE.SWDUPLEX || scanType == SCAN_TYPE.SWDUPLEX_MPTO)
                    {
                        if (!utilitySettingForm.IsFrontSideScanned)
                        {
                            if (scanType == SCAN_TYPE.SWDUPLEX_MPTO)
                                FileNamingForm.SuffixStep = -2;
                            else
                            {
                                FileNamingForm.SuffixStep = -1;
                                FileNamingForm.ResetABString();
                            }
                            long SDCurrentSuffix = FileNamingForm.GetMethodCurrentSuffix((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex);
                            if (scanType == SCAN_TYPE.SWDUPLEX)
                                currentSuffix = SDCurrentSuffix;
                            FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, SDCurrentSuffix - 1);
                            UpdateFileNamingControls();

                            utilitySettingForm.IsFrontSideScanned = true;
                            utilitySettingForm.SDChangeBackSideComment();
                            utilitySettingForm.ShowDialog(this);
                        }
                        else
                            utilitySettingForm.UtilityForm_FormClosed(null, null);

                    }

                    // This is the negation of the automatic-scan condition above. Multi-page jobs
                    // then reopen the utility form modally to continue the batch.
                    if (!(((Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.NORMAL_SCAN) ||
                        (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.CARD_SCAN)) &&
                        ((autoScanMenuItem.Enabled && autoScanMenuItem.Checked) ||
                        (HallSensorMenuItem.Enabled && HallSensorMenuItem.Checked) ||
                        (AutoCoverSensorMenuItem.Enabled && AutoCoverSensorMenuItem.Checked))))
                    {
                        if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                        {
                            if (utilitySettingForm != null)
                            {

                                try
                                {
                                    DialogResult dr = utilitySettingForm.ShowDialog(this);
                                }
                                catch
                                {
                                    // ShowDialog throws if the form is already visible. In that
                                    // case it is shown modelessly instead.
                                    utilitySettingForm.Show();
                                }
                            }
                        }
                    }

                    // The barcode string survives to the next scan only for the directory and
                    // multi-page barcode functions.
                    if ((MDUtilities.barcodeFuncType != BARCODE_FUNCTION_TYPE.SaveAsDirectory) && (MDUtilities.barcodeFuncType != BARCODE_FUNCTION_TYPE.SaveAsFileNameAndMulitipages))
                        MDUtilities.barcodeString = string.Empty;

                    // Unless a fixed password is set, PDF encryption settings are reset after
                    // every scan.
                    if (!FileFormatForm.PDF_ImageFixedPasswordState)
                    {
                        FileFormatForm.PDF_ImageEncryptionState = false;
                        FileFormatForm.PDF_ImageFixedPasswordState = false;
                        FileFormatForm.PDF_ImageShowPasswordState = false;
                        FileFormatForm.PDF_EncryptionPassword = string.Empty;
                        FileFormatForm.PDF_VerifyPassword = string.Empty;
                    }


                    updateNumberOfSelectedPages();
                    updateNumberOfSelectedAndTotalPages();


                    // With OCR output named by barcode into a directory, a scan that found no
                    // barcode still yields the literal placeholder path. The directory created for
                    // it is removed.
                    if (Settings.Default.MAIN_FileFormatIndex == (int)MAIN_FILEFORMAT_INDEX.OCR &&
                        Settings.Default.MAIN_FileNamingMethodIndex == (int)FILENAMINGMETHOD.BARCODE_METHOD &&
                        MDUtilities.barcodeFuncType == BARCODE_FUNCTION_TYPE.SaveAsDirectory &&
                        GetCurrentFileName(true, true).Equals("[BARCODE]\\[BARCODE]"))
                    {
                        string filepath = locationComboBox.Text + "\\" + GetCurrentFileName(true, true) + formatStr;
                        MDUtilities.CheckAndDeleteDirectory(Path.GetDirectoryName(filepath));
                    }

                    // Forces collection so bitmap memory from the finished batch is released
                    // before the next scan.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    isEscapePress = false;
                    this.FileNamingForm.IsAutoResetSuffix = false;
                    
                    if (Settings.Default.MAIN_ScanModeIndex != 1)
                        this.Activate();
                    
                    Log.Write("ntwain.SourceDisabled End");
                }));
            };
            // Setting CancelAll when a stop was requested cancels every remaining transfer in the
            // batch.
            ntwain.TransferReady += (s, e) =>
            {
                Log.Write("ntwain.TransferReady Start");
                Log.Write(string.Format("ntwain.TransferReady : _stopScan = {0}", _stopScan));
                e.CancelAll = _stopScan;
                Log.Write("ntwain.TransferReady End");
            };

            ntwain.TransferError += (s, e) =>
            {
                Log.Write("ntwain.TransferError Start");
                Log.Write(string.Format("ntwain.TransferError : isEscapePress = {0}, e.ReturnCode = {1}", isEscapePress, e.ReturnCode));
                // An Escape press or a Cancel return code is not treated as an error. Any other
                // failure gets the same cleanup and exit rules as a normal end of scan.
                if (!isEscapePress && e.ReturnCode != NTwain.Data.ReturnCode.Cancel)
                {
                    isScanDone = true;
                    if (utilitySettingForm != null)
                    {
                        utilitySettingForm.Enabled = true;
                        if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                            utilitySettingForm.Hide();
                        else
                            utilitySettingForm.Activate();
                    }

                    if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                    {
                        SaveUISettingsToFile(btnArgs2);
                        if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
                        {
                            if (Settings.Default.MAIN_FileFormatIndex != (int)MAIN_FILEFORMAT_INDEX.PDF_MULTIPLE_PAGES && Settings.Default.MAIN_FileFormatIndex != (int)MAIN_FILEFORMAT_INDEX.TIFF_MULTIPLE_PAGES)
                            {
                                if (gButtonSetting.wFunction == (Int16)BUTTONSCANFUNC.OCR && gButtonSetting.stOCRSetting.bSaveasOneFile)
                                {
                                    if (utilitySettingForm != null)
                                        utilitySettingForm.Show();
                                }
                                else
                                {
                                    if (ntwain != null)
                                        CleanupTwain();

                                    if (jThumbnailView.Items.Count > 0)
                                        postButtonScan();

                                    Application.Exit();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (ntwain != null)
                                CleanupTwain();
                            Application.Exit();
                            return;
                        }
                    }

                    if (scanType == SCAN_TYPE.SWDUPLEX || scanType == SCAN_TYPE.SWDUPLEX_MPTO)
                        utilitySettingForm.Show();
                    else if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                    {
                        // A multi-page job that already holds pages reopens the utility form. With
                        // no pages, the form is closed and discarded, and removed blank pages are
                        // still reported.
                        if (multipagesBitmap != null || imagesQueue.Count > 0)
                        {
                            try
                            {
                                DialogResult dr = utilitySettingForm.ShowDialog(this);
                            }
                            catch
                            {
                                utilitySettingForm.Show();
                            }
                        }
                        else
                        {
                            utilitySettingForm.Close();
                            utilitySettingForm = null;

                            iBlankPageCounts += Convert.ToInt32(MiiGetCapabilityOneValue(CapabilityId.MiiCapDetectedBlankPageCount));
                            ShowRemoveBlankPageCountsMessage();
                        }
                    }
                    else
                    {
                        enabledUI(true);
                        Activate();
                    }

                    this.FileNamingForm.IsAutoResetSuffix = false;
                }
                Log.Write("ntwain.TransferError End");
            };
        }

        /// <summary>
        /// Steps the TWAIN state machine down in order. State 4 (source open) closes the source,
        /// which leaves state 3, and then the DSM is closed. Anything still above 2 is forced to 2.
        /// The session object is kept.
        /// </summary>
        private void CleanupTwain()
        {

            if (ntwain.State == 4)
            {
                ntwain.CurrentSource.Close();
            }
            if (ntwain.State == 3)
            {
                ntwain.Close();
            }
            if (ntwain.State > 2)
            {
                ntwain.ForceStepDown(2);
            }
        }

        /// <summary>
        /// Returns false if the session cannot be created, if the DSM is already open (state 3 or
        /// higher), or if no source exactly matches MDUtilities.twainDSName. The first matching
        /// name becomes the default source.
        /// </summary>
        private bool InitTwain()
        {
            if (ntwain == null)
            {
                try
                {
                    SetupTwain();
                }
                catch
                {
                    return false;
                }

            }
            if (ntwain == null) return false;
            // open the DSM
            if (ntwain.State < 3)
            {
                // Hooking this form's handle routes TWAIN messages through the form's message
                // loop.
                ntwain.Open(new WindowsFormsMessageLoopHook(this.Handle));
            }
            else
                return false;

            bool dsFound = false;

            if (ntwain.State >= 3)
            {
                foreach (var ds in ntwain.GetSources())
                {

                    if (ds.Name.Equals(MDUtilities.twainDSName))
                    {

                        ntwain.DefaultSource = ds;
                        dsFound = true;
                        break;
                    }
                }
            }

            if (!dsFound)
                return false;
            return true;
        }


        private void InitControls()
        {
            this.Text = "  Torviza ScanWizard DI (AP)  ";
            #region new
            isFront = true;
            imagesQueue = new Queue();

            isOddPage = true;

            Control.CheckForIllegalCrossThreadCalls = false;
            // The worker reports progress and accepts cancellation. Its completion handler runs
            // after DoWork ends.
            mWorker = new BackgroundWorker();
            mWorker.DoWork += new DoWorkEventHandler(worker_DoWork);
            mWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            mWorker.WorkerReportsProgress = true;
            mWorker.WorkerSupportsCancellation = true;
            mWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            numberOfSelectedPages = 0;
            numberOfListViewTotalPages = 0;
            numberOfTotalPages = 0;

            // The label shows the selected, listed and total page counts, each starting at 0.
            selectedAndPagesLabel.Text = numberOfSelectedPages + "/" + numberOfListViewTotalPages + "/" + numberOfTotalPages;
            jThumbnailView.CanLoad = true;

            MDUtilities.CheckAndCreateDirectory(MDUtilities.DefaultSaveDirectory);
            MDUtilities.CheckAndCreateDirectory(MDUtilities.DefaultBackupDirectory);

            fileList = new List<string>();
            previewFileList = new List<string>();
            thumbnailList = new List<Bitmap>();

            if (FileFormatForm == null)
            {
                FileFormatForm = new MDFileFormatForm();
                if (FileFormatForm == null)
                    fileFormatSettingsMenuItem.Enabled = false;
            }

            if (FileNamingForm == null)
            {
                FileNamingForm = new MDFileNamingForm(this);
                if (FileNamingForm == null)
                    fileNamingSettingsMenuItem.Enabled = false;
            }

            if (OCRSettingsForm == null)
            {
                OCRSettingsForm = new MDOCRSettingForm();
                if (OCRSettingsForm == null)
                    ocrButton.Enabled = false;
            }

            //Cloud
            if (CloudForm == null)
            {
                CloudForm = new MDCloudForm();
                if (CloudForm == null)
                    cloudButton.Enabled = false;
            }

            if (TTSForm == null)
            {
                TTSForm = new MDTTSForm();
                if (TTSForm == null)
                    TTSForm.Enabled = false;
            }
            #endregion

        }
    }
}
