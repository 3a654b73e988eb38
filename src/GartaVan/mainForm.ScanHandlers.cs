/*
 * Drives the main form's scan-time work. It prepares the book, MPTO and soft-duplex dialogs,
 * starts TWAIN acquisition for each scan type, and runs a barcode preview that overrides
 * capabilities for one page and then restores them. It also writes the scanarg.dat settings record
 * and handles the save-location and file naming menus. Every acquisition handler checks for TWAIN
 * state 4 before enabling the source without its UI; when the enable fails it sets isScanDone and
 * turns the UI back on. When btn_Status is not BTNSTATUS_NONE, the end-of-session paths clean up
 * TWAIN and call Application.Exit.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.Principal;
using System.Media;

using NTwain;
using NTwain.Data;

using ImageMagick;

using JaiControls;

using GartaVan.Properties;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region BOOK
        /// <summary>
        /// Shows the book setup dialog with an illustration chosen from the book scan mode and the
        /// scan side. Only when the dialog returns OK does it set the completion flag for auto or
        /// repeat book scans and, for multi-page formats, advance the naming suffix.
        /// </summary>
        private void BookScan(SCAN_TYPE scanType)
        {
            long suffix = FileNamingForm.GetMethodCurrentSuffix((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex);
            
            #region Book Setting Dialog
            utilitySettingForm = new UtilityForm(this, scanType);
            // Each mode has a left-side and a right-side image. A mode value outside these three
            // cases leaves the picture box as UtilityForm created it.
            switch ((BOOK_SCAN_MODE)Settings.Default.MAIN_BookScanModeIndex)
            {
                case BOOK_SCAN_MODE.LEFT_HAND:
                    if (MDUtilities.bookScanSide == BOOK_SCAN_SIDE.LEFT)
                        utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.left_hand01;
                    else
                        utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.rightSide_left_hand01;
                    break;
                case BOOK_SCAN_MODE.RIGHT_HAND:
                    if (MDUtilities.bookScanSide == BOOK_SCAN_SIDE.LEFT)
                        utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.right_hand01;
                    else
                        utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.rightSide_right_hand01;
                    break;
                case BOOK_SCAN_MODE.UPWARD:
                    if (MDUtilities.bookScanSide == BOOK_SCAN_SIDE.LEFT)
                        utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.upward_open01;
                    else
                        utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.rightSide_upward_open01;
                    break;
            }
            #endregion

            // Resets the page parity so the first page of the new session counts as odd.
            isOddPage = true;
            // On Cancel nothing below runs, so the suffix and the completion flag keep their old
            // values.
            if (utilitySettingForm.ShowDialog() == DialogResult.OK)
            {
                if (scanType == SCAN_TYPE.BOOK_AUTO || scanType == SCAN_TYPE.BOOK_REPEAT)
                    isRepeatOrAutoScanCompleted = true;

                // Multi-page formats write one file per session, so the next session needs
                // the next suffix. For example, suffix 5 becomes 6.
                if (Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP ||
                        Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP)
                {
                    FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, suffix + 1);
                    //update counting num
                    UpdateFileNamingControls();
                }
            }
        }
        #endregion
        #region Device AutoScan paper sensor
        /// <summary>
        /// Sends an on/off value to one sensing capability. The three queries are tried in order
        /// and only the first one the source reports as true gets a set call, so a source that
        /// supports several is only set through the first. If none reports true, nothing is sent
        /// and result stays Failure.
        /// </summary>
        private void enableAutoPaperSensor(bool isEnable)
        {
            TWOneValue autoScanVal = new TWOneValue();
            // Convert.ToUInt32 maps true to 1 and false to 0, which is the one-value payload for
            // the Bool item type.
            autoScanVal.Item = Convert.ToUInt32(isEnable);
            autoScanVal.ItemType = NTwain.Data.ItemType.Bool;

            ReturnCode result = ReturnCode.Failure;
            if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.GETAUTOMATEDSENSING)))
            {
                // The using block disposes the capability right after the set call, so its
                // container does not outlive the call.
                using (TWCapability autoDetect = new TWCapability((CapabilityId)TWSS_EX.AUTOMATEDSENSING, autoScanVal))
                    result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoDetect);
            }
            else if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSSE_EX.SCANNERSEPARATE_ENABLE)))
            {
                using (TWCapability autoDetect = new TWCapability((CapabilityId)TWSSE_EX.SCANNERSEPARATE_DET, autoScanVal))
                    result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoDetect);
            }
            else if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.GETPREFEEDSENSING)))
            {
                using (TWCapability autoDetect = new TWCapability((CapabilityId)TWSS_EX.AUTOMATEDSENSING, autoScanVal))
                    result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoDetect);
            }
        }
        #endregion

        #region TIFF MPTO Dialog
        /// <summary>
        /// Creates a fresh UtilityForm for the current scanType, sets its MPTO message and centers
        /// it on the main form. It does not show the form.
        /// </summary>
        private void tiffMPTOHandle()
        {
            utilitySettingForm = new UtilityForm(this, scanType);
            utilitySettingForm.descriptionLabel.Text = MDLocalize.GetString("Msg_MPTOScanComment");
            utilitySettingForm.StartPosition = FormStartPosition.CenterParent;
        }
        #endregion

        #region PDF MPTO Dialog
        /// <summary>
        /// Same setup as tiffMPTOHandle, used for the PDF multi-page format. The form is created
        /// and configured but not shown here.
        /// </summary>
        private void pdfMPTOHandle()
        {
            utilitySettingForm = new UtilityForm(this, scanType);
            utilitySettingForm.descriptionLabel.Text = MDLocalize.GetString("Msg_MPTOScanComment");
            utilitySettingForm.StartPosition = FormStartPosition.CenterParent;
        }
        #endregion

        #region MPTO Post Process

        /// <summary>
        /// Ends an MPTO session. It sets the naming suffix, clears any temporary add-suffix option,
        /// and then either exits in button-scan mode or tidies the working folder and refreshes the
        /// UI.
        /// </summary>
        public void postProcessMPTO()
        {
            #region Reset   File Naming, Modify Date/Text Add Suffix
            // When a date or text add-suffix option was switched on temporarily, currentSuffix is
            // written back unchanged. Otherwise it advances, so currentSuffix 7 becomes 8.
            if (isModifyDateAddSuffix || isModifyTextAddSuffix)
                FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, currentSuffix);
            else
                FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, currentSuffix + 1);

            // Because this is an else-if, only one flag is cleared per call. If both are set, the
            // date flag is cleared and the text flag stays set.
            if (isModifyDateAddSuffix)
            {
                isModifyDateAddSuffix = false;
                Settings.Default.FILENAMING_DATE_bAddSuffix = false;
            }
            else if (isModifyTextAddSuffix)
            {
                isModifyTextAddSuffix = false;
                Settings.Default.FILENAMING_TEXT_bAddSuffix = false;
            }
            #endregion

            // Scan Inform
            if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
            {
                // Settings are written to scanarg.dat before TWAIN is torn down, so the record
                // holds the final state of this run.
                SaveUISettingsToFile(btnArgs2);
                if (ntwain != null)
                    CleanupTwain();

                // In button-scan mode the session's output is handed to postButtonScan, and then
                // the whole application ends.
                postButtonScan();
                Application.Exit();
            }
            else
            {
                #region Process : Delete working folder
                // The working folder is the barcode error folder under the chosen save location.
                string workingFolder = Path.Combine(locationComboBox.Text, MDUtilities.barcodeErrorFolderName);
                if (Directory.Exists(workingFolder))
                {
                    try
                    {
                        // The folder is removed only when it has no files and no sub-folders, so
                        // images placed there are kept.
                        if (Directory.GetFiles(workingFolder).Length == 0 &&
                            Directory.GetDirectories(workingFolder).Length == 0)
                            Directory.Delete(workingFolder);
                    }
                    catch (IOException exc)
                    {
                        // Only IOException is caught and logged. Other exceptions from
                        // Directory.Delete, such as UnauthorizedAccessException, propagate to the
                        // caller.
                        Log.Write(String.Format("postProcessMPTO : Delete {0} error, ex.Message is {1}", workingFolder, exc.Message));
                    }
                }
                #endregion

                #region Final Process
                UpdateFileNamingControls();
                ShowRemoveBlankPageCountsMessage();
                #endregion
            }
        }
        #endregion

        #region Scan Normal Type
        /// <summary>
        /// Starts a normal acquisition with the source's own UI hidden, but only when the session
        /// is at TWAIN state 4 (source open, not enabled). In any other state it only logs. A
        /// failed enable ends the session; in button-scan mode it also exits the application.
        /// </summary>
        public void normalScanHandle()
        {
            Log.Write("normalScanHandle Start");
            try
            {
                if (ntwain.State == 4)
                {
                    // Cleared before every enable so that a stop request from an earlier session
                    // does not apply to this one.
                    _stopScan = false;
                    if (ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, this.Handle) != NTwain.Data.ReturnCode.Success)
                    {
                        Log.Write("normalScanHandle : EnableScan() != ReturnCode.Success");
                        // isScanDone and enabledUI(true) put the form back in its idle state
                        // because no transfer will follow.
                        isScanDone = true;
                        enabledUI(true);
                        // A Continue/Done session whose next pass cannot start ends as Done ends it.
                        if (utilitySettingForm != null && !utilitySettingForm.Visible)
                            utilitySettingForm.UtilityForm_FormClosed(null, null);
                        // In button-scan mode a failed start still ends the run. postButtonScan is
                        // called only when at least one thumbnail exists, so earlier passes of a
                        // Continue/Done session are still handed on.
                        if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                        {
                            if (ntwain != null)
                                CleanupTwain();

                            if (jThumbnailView.Items.Count > 0)
                                postButtonScan();

                            Log.Write("normalScanHandle : Application.Exit()");
                            Application.Exit();
                        }
                    }
                }
                else
                    Log.Write(String.Format("normalScanHandle : Not do EnableScan cause ntwain.State =  {0}", ntwain.State));

                Log.Write("normalScanHandle End");
            }
            catch (TwainException exc)
            {
                Log.Write(String.Format("normalScanHandle End fail, ex.Message = {0}", exc.Message));
                MessageBox.Show(exc.Message);
                // ForceStepDown(4) returns the session to the open-source state, so the next scan
                // can pass the State == 4 check again.
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }
        #endregion

        #region Scan BOOK_AUTO or BOOK_REPEAT Type
        /// <summary>
        /// Same start pattern as normalScanHandle, for auto and repeat book scans. Both failure
        /// paths also set utilitySettingForm.Enabled, so utilitySettingForm must be non-null here
        /// or a NullReferenceException follows.
        /// </summary>
        public void bookScanHandle()
        {
            Log.Write("bookScanHandle Start");

            try
            {
                if (ntwain.State == 4)
                {
                    _stopScan = false;
                    if (ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, this.Handle) != NTwain.Data.ReturnCode.Success)
                    {
                        Log.Write("bookScanHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                        // The book dialog is enabled again so the user can retry or close it after
                        // the failed start.
                        utilitySettingForm.Enabled = true;
                    }
                }
                else
                {
                    Log.Write(String.Format("bookScanHandle : Not do EnableScan cause ntwain.State =  {0}", ntwain.State));
                }

                Log.Write("bookScanHandle End");
            }
            catch (TwainException exc)
            {
                Log.Write(String.Format("bookScanHandle End fail, ex.Message = {0}", exc.Message));
                MessageBox.Show(exc.Message);
                ntwain.ForceStepDown(4);
                enabledUI(true);
                utilitySettingForm.Enabled = true;
            }
        }
        #endregion

        #region SoftDuplex Dialog
        /// <summary>
        /// Opens the soft-duplex dialog as a modal owned by the main form, showing the front-side
        /// illustration and with IsFrontSideScanned set to false. The dialog result is not used
        /// afterwards.
        /// </summary>
        public void softDuplexScanHandle()
        {
            utilitySettingForm = new UtilityForm(this, scanType);
            utilitySettingForm.IsFrontSideScanned = false;
            utilitySettingForm.StartPosition = FormStartPosition.CenterParent;
            utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.SWDuplexFront;
            DialogResult result = utilitySettingForm.ShowDialog(this);
        }
        #endregion

        #region Scan Card Type
        /// <summary>
        /// Starts a card scan in the same way as normalScanHandle. A failure only sets isScanDone
        /// and re-enables the UI; there is no dialog handling and no exit in button-scan mode.
        /// </summary>
        public void CardScanHandle()
        {
            Log.Write("CardScanHandle Start");

            try
            {
                if (ntwain.State == 4)
                {
                    _stopScan = false;
                    if (ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, this.Handle) != NTwain.Data.ReturnCode.Success)
                    {
                        Log.Write("CardScanHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                    }
                }
                else
                    Log.Write(String.Format("CardScanHandle : Not do EnableScan cause ntwain.State =  {0}", ntwain.State));

                Log.Write("CardScanHandle End");
            }
            catch (TwainException exc)
            {
                Log.Write(String.Format("CardScanHandle End fail, ex.Message = {0}", exc.Message));
                MessageBox.Show(exc.Message);
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }
        #endregion

        #region Barcode Preview Behavior
        /// <summary>
        /// Runs a one-page barcode preview. It saves and overrides the resolution, scan mode, auto
        /// scan and blank-page removal, enables the source, waits for the preview, and then puts
        /// each saved value back in the same order.
        /// </summary>
        public void BarcodePreviewHandle()
        {
            Log.Write("BarcodePreviewHandle Start");
            try
            {
                #region Step01 : 因為條碼 Preview使用固定 200 DPI，所以暫存原本使用者設定的 DPI，盤點前暫存 200 DPI，盤點後回復
                int usrSetDPI = GetCapabilityOneValue(CapabilityId.ICapXResolution);
                ReturnCode result = ntwain.CurrentSource.Capabilities.ICapXResolution.SetValue(200);
                result = ntwain.CurrentSource.Capabilities.ICapYResolution.SetValue(200);
                #endregion

                #region Step02 : 暫存原本使用者設定的 Scan Mode 與 Auto Scan Mode，盤點前設為 0，盤點後回復
                #region 暫存 Setting
                int nScanMode = Settings.Default.MAIN_ScanModeIndex;
                Settings.Default.MAIN_ScanModeIndex = 0;

                int nScanAutoMode = Settings.Default.MAIN_ScanAdvanced;
                Settings.Default.MAIN_ScanAdvanced = 0;

                SCAN_TYPE prevScanType = scanType;

                SaveUISettingsToFile(btnArgs2);
                #endregion
                #endregion

                #region Step03 : 暫存原本使用者設定的 Auto Scan，盤點前關掉，盤點後回復
                byte prevAutoScanValue = 0;
                if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.GETAUTOMATEDSENSING)) ||
                        Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSSE_EX.SCANNERSEPARATE_ENABLE)) ||
                        Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.GETPREFEEDSENSING))
                    )
                {
                    prevAutoScanValue = Convert.ToByte(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.AUTOSCAN));
                    TWOneValue autoScanOff = new TWOneValue();
                    autoScanOff.Item = Convert.ToUInt32(false);
                    autoScanOff.ItemType = NTwain.Data.ItemType.Int8;
                    using (TWCapability autoScanCap = new TWCapability((CapabilityId)TWSS_EX.AUTOSCAN, autoScanOff))
                        result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoScanCap);
                }
                #endregion

                #region Step04 : 因為 Preview 使用 Discard Blank Page，所以暫存原本使用者設定的 DetectBlankPage，盤點前關掉，盤點後回復
                bool prevScanBlankPageDiscard = Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.REMOVEBLANKPAGE));
                if (prevScanBlankPageDiscard)
                {
                    TWOneValue offVal = new TWOneValue();
                    offVal.Item = Convert.ToUInt32(false);
                    offVal.ItemType = NTwain.Data.ItemType.Bool;
                    using (TWCapability discardBlankPageOn = new TWCapability((CapabilityId)TWSS_EX.REMOVEBLANKPAGE, offVal))
                        result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(discardBlankPageOn);
                }
                #endregion

                #region Preview Barcode
                // A transfer count of 1 limits the preview to a single page.
                TWOneValue xferCountVal = new TWOneValue();
                xferCountVal.Item = 1;
                xferCountVal.ItemType = NTwain.Data.ItemType.Int16;
                using (TWCapability xferCount = new TWCapability(CapabilityId.CapXferCount, xferCountVal))
                    result = ntwain.CurrentSource.DGControl.Capability.Set(xferCount);

                // The capability changes above are made whatever the state is; only the enable
                // itself needs state 4.
                if (ntwain.State == 4)
                {
                    _stopScan = false;
                    if (ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, this.Handle) != NTwain.Data.ReturnCode.Success)
                    {
                        Log.Write("BarcodePreviewHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                    }
                }
                else
                    Log.Write(String.Format("BarcodePreviewHandle : Not do EnableScan cause ntwain.State =  {0}", ntwain.State));
                #endregion

                waitForBarcodePreview();
                #region 盤點後回復使用者原本設定的 DPI
                // The restore runs once the preview has ended, on both success and failure. A
                // TwainException thrown earlier skips all of these restores.
                result = ntwain.CurrentSource.Capabilities.ICapXResolution.SetValue(usrSetDPI); ;
                result = ntwain.CurrentSource.Capabilities.ICapYResolution.SetValue(usrSetDPI);
                #endregion

                #region 盤點後回復原本使用者設定的 Scan Mode
                // scanType is restored together with the settings because the preview can run
                // while another scan type is selected.
                Settings.Default.MAIN_ScanModeIndex = nScanMode;
                Settings.Default.MAIN_ScanAdvanced = nScanAutoMode;
                scanType = prevScanType;
                SaveUISettingsToFile(btnArgs2);
                #endregion

                #region 盤點後回復原本使用者設定的 Auto Scan
                // The support check is repeated, so AUTOSCAN is restored only if the source still
                // reports one of the sensing capabilities.
                if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.GETAUTOMATEDSENSING)) ||
                    Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSSE_EX.SCANNERSEPARATE_ENABLE)) ||
                    Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)TWSS_EX.GETPREFEEDSENSING)))
                {
                    TWOneValue autoScanRestore = new TWOneValue();
                    autoScanRestore.Item = Convert.ToUInt32(prevAutoScanValue);
                    autoScanRestore.ItemType = NTwain.Data.ItemType.UInt8;
                    using (TWCapability autoScanCap = new TWCapability((CapabilityId)TWSS_EX.AUTOSCAN, autoScanRestore))
                        result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoScanCap);
                }
                #endregion

                #region 盤點後回復原本使用者設定的 RemoveBlankPage
                if (prevScanBlankPageDiscard)
                {
                    TWOneValue restoreVal = new TWOneValue();
                    restoreVal.Item = Convert.ToUInt32(true);
                    restoreVal.ItemType = NTwain.Data.ItemType.Bool;
                    using (TWCapability discardBlankPageOn = new TWCapability((CapabilityId)TWSS_EX.REMOVEBLANKPAGE, restoreVal))
                        result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(discardBlankPageOn);
                }
                #endregion

                Log.Write("BarcodePreviewHandle End");
            }
            catch (TwainException exc)
            {
                Log.Write(String.Format("BarcodePreviewHandle End fail, ex.Message = {0}", exc.Message));
                MessageBox.Show(exc.Message);
                // In the catch path the session steps down to state 4 and the UI is re-enabled,
                // but the temporary settings from Steps 01 to 04 remain in effect.
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }        
        #endregion

        #region Update scanarg.dat
        /// <summary>
        /// Writes the current UI settings and button-scan state as one marshalled
        /// GALROTEC_APScanArgument record to scanarg.dat in the backup directory. The folder is created
        /// first if it does not exist.
        /// </summary>
        private void SaveUISettingsToFile(string btnString)
        {
            GALROTEC_APScanArgument Args ;
            Args = new GALROTEC_APScanArgument();

            #region Refresh user's setting to the scanarg dat file
            // Each setting is narrowed to Int16 to fit the record's fields. The casts do not check
            // range.
            Args.nScanMode = (Int16)Settings.Default.MAIN_ScanModeIndex;
            Args.nAutoScanMode = (Int16)Settings.Default.MAIN_ScanAdvanced;
            Args.nFileFormat = (Int16)Settings.Default.MAIN_FileFormatIndex;
            // The button-scan status is stored as its numeric enum value.
            Args.nBtnScanStatus = (Int16)btn_Status;
            
            try
            {
                // Any conversion failure, such as a start number above 32767 or non-numeric text,
                // falls back to a stored suffix of 0.
                Args.nSuffix = Convert.ToInt16(Settings.Default.FILENAMING_SEQ_StartNumber);
            }
            catch
            {
                Args.nSuffix = 0;
            }

            // BookScan uses the same pair of multi-page formats when it advances the suffix.
            if (Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP ||
                    Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP)
                Args.bScanIsMultiPage = 1;
            else
                Args.bScanIsMultiPage = 0;

            ASCIIEncoding enc = new ASCIIEncoding();
            // The button-scan string goes into a fixed 256-byte field, and the bytes after the
            // string stay zero. The ASCII encoder turns non-ASCII characters into '?', one byte
            // per character, so the string length equals the byte count.
            Args.sBtnScanSetting = new byte[256];
            byte[] arr = enc.GetBytes(btnString);
            Array.Copy(arr, 0, Args.sBtnScanSetting, 0, btnString.Length);

            // When FileNamingForm is null, bGetBarCodeFrame is left at its default value.
            if (FileNamingForm != null)
            {
                // The barcode method also shows the barcode frame button in the file naming
                // settings. A barcode sub-folder needs the frame as well.
                if (Settings.Default.MAIN_FileNamingMethodIndex == (int)FILENAMINGMETHOD.BARCODE || FileNamingForm.subFolderCheckBox.Checked)
                    Args.bGetBarCodeFrame = 1;
                else
                    Args.bGetBarCodeFrame = 0;
            }

            // The reserved array is given its full length before marshalling, like sBtnScanSetting
            // above.
            Args.nReserved = new Int16[47];

            // The backup directory is created on demand, so the first save also works on a new
            // profile.
            if (!Directory.Exists(MDUtilities.DefaultBackupDirectory))
                Directory.CreateDirectory(MDUtilities.DefaultBackupDirectory);

            String Path = MDUtilities.DefaultBackupDirectory + "\\scanarg.dat";
            // The record is copied into unmanaged memory with StructureToPtr and then into a
            // managed byte array. The unmanaged buffer is freed before the file is written.
            int size = Marshal.SizeOf(Args);
            byte[] bytes = null;

            bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(Args, buffer, true);
            Marshal.Copy(buffer, bytes, 0, size);
            Marshal.FreeHGlobal(buffer);

            FileStream myFileStream;
            // File.OpenWrite does not truncate an existing file. Because every write is the full
            // marshalled size of the same type, each save replaces all of the record's bytes.
            myFileStream = File.OpenWrite(Path);
            myFileStream.Write(bytes, 0, size);
            myFileStream.Close();
            #endregion
        }

        /// <summary>
        /// Writes a scanarg.dat record in the same layout as SaveUISettingsToFile, but with fixed
        /// defaults: scan mode 0, auto scan 0, file format 1, suffix 1, single page and no barcode
        /// frame. Only the button status and the button string come from the current state.
        /// </summary>
        private void SaveDefaultUISettingsToFile(string btnString)
        {
            Log.Write("SaveDefaultUISettingsToFile Start");
            GALROTEC_APScanArgument Args;
            Args = new GALROTEC_APScanArgument();

            #region Refresh user's setting to the scanarg dat file
            Args.nScanMode = 0; // Default
            Args.nAutoScanMode = 0; // Default
            Args.nFileFormat = 1; // Default
            Args.nBtnScanStatus = (Int16)btn_Status;
            Args.nSuffix = 1; // Default

            Args.bScanIsMultiPage = 0;

            ASCIIEncoding enc = new ASCIIEncoding();
            Args.sBtnScanSetting = new byte[256];
            byte[] arr = enc.GetBytes(btnString);
            Array.Copy(arr, 0, Args.sBtnScanSetting, 0, btnString.Length);

            Args.bGetBarCodeFrame = 0;

            Args.nReserved = new Int16[47];

            if (!Directory.Exists(MDUtilities.DefaultBackupDirectory))
                Directory.CreateDirectory(MDUtilities.DefaultBackupDirectory);

            String Path = MDUtilities.DefaultBackupDirectory + "\\scanarg.dat";
            int size = Marshal.SizeOf(Args);
            byte[] bytes = null;

            bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(Args, buffer, true);
            Marshal.Copy(buffer, bytes, 0, size);
            Marshal.FreeHGlobal(buffer);

            FileStream myFileStream;
            myFileStream = File.OpenWrite(Path);
            myFileStream.Write(bytes, 0, size);
            myFileStream.Close();
            #endregion
            Log.Write("SaveDefaultUISettingsToFile End");
        }
        #endregion

        #region Scan machine setup
        /// <summary>
        /// Opens the source's own setup UI. It first clears scanType, marks a setup session, saves
        /// the settings, and sends AUTOSCAN a value taken from the auto-scan menu items.
        /// </summary>
        private void scanSetupButton_Click(object sender, EventArgs e)
        {
            Log.Write("scanSetupButton_Click Start");
            scanType = SCAN_TYPE.NONE;
            bScanSetup = true;
            SaveUISettingsToFile(btnArgs2);

            TWOneValue autoScanVal = new TWOneValue();
            int autoscanIndex = 0;

            // The first item that is both enabled and checked decides the value: auto scan 1, Hall
            // sensor 2, cover sensor 3, otherwise 0. For example, if auto scan is disabled and the
            // Hall sensor item is checked, the value is 2.
            if (autoScanMenuItem.Enabled == true && autoScanMenuItem.Checked == true)
                autoscanIndex = 1;
            else if (HallSensorMenuItem.Enabled == true && HallSensorMenuItem.Checked == true)
                autoscanIndex = 2;
            else if (AutoCoverSensorMenuItem.Enabled == true && AutoCoverSensorMenuItem.Checked == true)
                autoscanIndex = 3;
            else
                autoscanIndex = 0;
            
            autoScanVal.Item = Convert.ToUInt32(autoscanIndex);
            autoScanVal.ItemType = NTwain.Data.ItemType.UInt8;

            ReturnCode result = ReturnCode.Failure;
            // AUTOSCAN is sent whatever the menu state is, so with no item checked the source
            // receives 0.
            using (TWCapability autoScan = new TWCapability((CapabilityId)TWSS_EX.AUTOSCAN, autoScanVal))
                result = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoScan);

            // Prevent UI not in normal used status after occuring error
            enabledUI(false);
            try
            {
                if (ntwain.State == 4)
                {
                    _stopScan = false;
                    Log.Write("scanSetupButton_Click : ntwain.CurrentSource.Enable(ShowUI)");
                    // ShowUI with modal true hands the settings to the source's dialog. The UI
                    // stays disabled after this call returns; only the exception path below
                    // re-enables it here.
                    result = ntwain.CurrentSource.Enable(SourceEnableMode.ShowUI, true, this.Handle);
                }
                else
                    Log.Write(String.Format("scanSetupButton_Click : Not do ShowUI cause ntwain.State = {0}", ntwain.State));
            }

            catch (TwainException exc)
            {
                Log.Write(String.Format("scanSetupButton_Click End fail, ex.Message = {0}", exc.Message));
                MessageBox.Show(exc.Message);
                // Unlike the scan handlers, this catch does not call ForceStepDown.
                enabledUI(true);
            }
            Log.Write("scanSetupButton_Click End");
        }
        #endregion

        #region Location Behavior
        private void imageLocationButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start opens the folder path in the shell. Errors such as a missing
                // folder are reported in a message box.
                Process.Start(locationComboBox.Text);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// The combo box holds the default folder at index 0, then saved folders, then the Browse
        /// and Clear commands as the last two items. With five items, for example, index 3 is
        /// Browse and index 4 is Clear.
        /// </summary>
        private void locationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int index = locationComboBox.SelectedIndex;
                if (index == locationComboBox.Items.Count - 2)  //SaveLocation_Browse
                {
                    // Change item settings
                    FolderBrowserDialog dlg = new FolderBrowserDialog();
                    dlg.Description = MDLocalize.GetString("Msg_LocationBrowserDescrip");
                    dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                    // The folder dialog starts at the location currently stored in settings.
                    dlg.SelectedPath = locationComboBox.Items[Settings.Default.MAIN_ImageLocationIndex].ToString();

                    SendKeys.Send("{TAB}{TAB}{RIGHT}");
                    using (new CenterDialog(this))
                    {
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            // check if selected drive is readonly or protected
                            index = locationComboBox.Items.IndexOf(dlg.SelectedPath);
                            // A path that is already in the list is only selected, so no duplicate
                            // is added.
                            if (index == -1)
                            {
                                if (!MDUtilities.IsDirectoryWritable(dlg.SelectedPath, false))
                                {
                                    MessageBox.Show(
                                        MDLocalize.GetString("Msg_ChangeSaveLocation"),
                                        MDUtilities.twainAPName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning
                                    );
                                    // An unwritable folder is not added, and the selection falls
                                    // back to the default save directory at index 0.
                                    Settings.Default.MAIN_ImageLocationIndex = 0;
                                }
                                else
                                {
                                    // The new path goes just before Browse. For example, with four
                                    // items it is inserted at index 2, the count becomes 5, and
                                    // the new item's index is 5 − 3 = 2.
                                    locationComboBox.Items.Insert(
                                        locationComboBox.Items.Count - 2,
                                        dlg.SelectedPath
                                    );
                                    Settings.Default.MAIN_ImageLocationIndex = locationComboBox.Items.Count - 3;
                                    calculateLocationTextLength();
                                }
                            }
                            else
                                Settings.Default.MAIN_ImageLocationIndex = index;
                        }
                    }
                }
                else if (index == locationComboBox.Items.Count - 1)    // SaveLocation_Clear
                {
                    // Called without locations, so the list is rebuilt with only the default
                    // folder and the two commands.
                    resetLocationComboboxItems();
                    Settings.Default.MAIN_ImageLocationIndex = 0;
                }
                else
                    Settings.Default.MAIN_ImageLocationIndex = index;
                try
                {
                    // When this value differs from the current index, WinForms raises
                    // SelectedIndexChanged again, and the handler then takes the plain-index
                    // branch.
                    locationComboBox.SelectedIndex = Settings.Default.MAIN_ImageLocationIndex;
                }
                catch
                {
                    // An index that is out of range for the rebuilt list resets both the selection
                    // and the setting to the default folder.
                    locationComboBox.SelectedIndex = Settings.Default.MAIN_ImageLocationIndex = 0;
                }
                locationComboBox.ToolTipText = locationComboBox.SelectedItem.ToString();

                UpdateStatus(STATUSBLOCK.FILENAME);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Rebuilds the list so the default folder always comes first and Browse and Clear always
        /// come last. The handler above relies on that order for its Count − 2 and Count − 1
        /// checks.
        /// </summary>
        private void resetLocationComboboxItems(StringCollection locations = null)
        {
            locationComboBox.Items.Clear();
            locationComboBox.Items.Add(MDUtilities.DefaultSaveDirectory);
            if (locations != null)
                foreach (string location in Settings.Default.MAIN_ImageLocations)
                    locationComboBox.Items.Add(location);
            locationComboBox.Items.Add(MDLocalize.GetString("SaveLocation_Browse"));
            locationComboBox.Items.Add(MDLocalize.GetString("SaveLocation_Clear"));
        }
        #endregion

        #region File Naming behavior
        /// <summary>
        /// PerformClick raises the menu item's Click event, so choosing a method from code runs the
        /// same handlers as a user click. DATESUFFIX and any unknown value select the date item.
        /// </summary>
        private void SelectFileNamingMethod(FILENAMINGMETHOD method)
        {
            switch(method)
            {
                case FILENAMINGMETHOD.SEQUENTIAL:
                    sequentialMenuItem.PerformClick();
                    break;
                case FILENAMINGMETHOD.TEXTSUFFIX:
                    textSuffixMenuItem.PerformClick();
                    break;
                case FILENAMINGMETHOD.BARCODE:
                    barcodeSuffixMenuItem.PerformClick();
                    break;
                default:
                    dateSuffixMenuItem.PerformClick();
                    break;
            }
        }
        /// <summary>
        /// All four checks are cleared first so that exactly one item is checked afterwards. A
        /// sender that matches none of the items leaves none checked and the method index
        /// unchanged.
        /// </summary>
        private void fileNaming_SelectedChanged(object sender, EventArgs e)
        {
            sequentialMenuItem.Checked =
                dateSuffixMenuItem.Checked =
                textSuffixMenuItem.Checked =
                barcodeSuffixMenuItem.Checked = false;
            if(sender == sequentialMenuItem)
            {
                Settings.Default.MAIN_FileNamingMethodIndex = (int)FILENAMINGMETHOD.SEQUENTIAL;
                sequentialMenuItem.Checked = true;
            }
            else if(sender == dateSuffixMenuItem)
            {
                Settings.Default.MAIN_FileNamingMethodIndex = (int)FILENAMINGMETHOD.DATESUFFIX;
                dateSuffixMenuItem.Checked = true;
            }
            else if (sender == textSuffixMenuItem)
            {
                Settings.Default.MAIN_FileNamingMethodIndex = (int)FILENAMINGMETHOD.TEXTSUFFIX;
                textSuffixMenuItem.Checked = true;
            }
            else if(sender == barcodeSuffixMenuItem)
            {
                Settings.Default.MAIN_FileNamingMethodIndex = (int)FILENAMINGMETHOD.BARCODE;
                barcodeSuffixMenuItem.Checked = true;
            }
            // The naming form's AB string is reset before the displayed names are rebuilt.
            FileNamingForm.ResetABString();
            fileNamingButton.Text = GetCurrentFileName(false, false);
            UpdateFileNamingControls();
        }

        private void fileNamingSettingsMenuItem_Click(object sender, EventArgs e)
        {
            FileNamingForm.namingMethodTabControl.SelectTab(Settings.Default.MAIN_FileNamingMethodIndex);
            // The barcode frame button is shown only while the barcode method is the active one.
            if (Settings.Default.MAIN_FileNamingMethodIndex == (int)FILENAMINGMETHOD.BARCODE)
                FileNamingForm.barcodeFrameButton.Show();
            else
                FileNamingForm.barcodeFrameButton.Hide();

            DialogResult dr = FileNamingForm.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                Settings.Default.MAIN_FileNamingMethodIndex = FileNamingForm.namingMethodTabControl.SelectedIndex;
                // Choosing the method through the menu item also refreshes the check marks and the
                // displayed names.
                SelectFileNamingMethod((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex);
            }
        }

        /// <summary>
        /// Returns null when FileNamingForm has not been created. The defaults include the
        /// sub-folder and color type parts.
        /// </summary>
        private string GetCurrentFileName(bool bWithSubFolder = true, bool bAppendColorType = true)
        {
            string filename = null;
            if (FileNamingForm != null)
                filename = FileNamingForm.GetCurrentFileNameForMethod((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, bWithSubFolder, bAppendColorType);
            return filename;
        }

        /// <summary>
        /// Gets the next file name for the active method from FileNamingForm, then refreshes the
        /// naming controls. It returns null when FileNamingForm is null.
        /// </summary>
        private string GetNextFileName(bool bWithSubFolder = true, bool bAppendColorType = true)
        {
            string filename = null;
            if (FileNamingForm != null)
                filename = FileNamingForm.GetNextFileNameForMethod((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, bWithSubFolder, bAppendColorType);
            UpdateFileNamingControls();
            return filename;
        }

        private void UpdateFileNamingControls()
        {
            fileNamingButton.Text = GetCurrentFileName(false, false);

            // sync the pre-filename and display the pre-filename at the status bar
            fileNamingButton.AutoSize = true;
            // AutoSize is turned on first so the button measures its text. Anything 72 pixels wide
            // or less is fixed at 72, so a 50-pixel name gets a 72-pixel button while a 120-pixel
            // name keeps its auto size.
            if (fileNamingButton.Size.Width <= 72)
            {
                fileNamingButton.AutoSize = false;
                fileNamingButton.Size = new Size(72, fileNamingButton.Size.Height);
            }

            // Each menu item shows its localized label followed by that method's current name,
            // without sub-folder or color type, so every method's next name can be seen before
            // picking it.
            sequentialMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_Sequential") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.SEQUENTIAL, false, false);
            dateSuffixMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_DateSuffix") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.DATESUFFIX, false, false);
            textSuffixMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_TextSuffix") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.TEXTSUFFIX, false, false);
            barcodeSuffixMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_BarcodeSuffix") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.BARCODE, false, false);
            UpdateStatus(STATUSBLOCK.FILENAME);
        }
        #endregion
    }
}
