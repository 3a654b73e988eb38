/*
 * Sets up and tears down an NTwain session for the main form, and prepares the controls and helper
 * objects the form's scanning code relies on. SetupTwain builds the session and attaches its
 * handlers. TransferReady cancels pending transfers once _stopScan is set. SourceDisabled, queued
 * onto the form's thread, reads device capabilities back into the settings, syncs the menus,
 * finishes post-scan processing and decides whether to exit a button-started run. TransferError
 * repeats most of that wrap-up when a scan ends with an error other than a cancel. InitTwain runs
 * SetupTwain once, opens the DSM and picks the source named by MDUtilities.twainDSName,
 * CleanupTwain steps the session back down, and InitControls creates the queue, lists, worker and
 * settings forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Printing;

using NTwain;
using NTwain.Data;
using JaiControls;
using ImageMagick;
using System.Data;
using System.Data.SQLite;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        /////////////////////////////////////////////////////  TWAIN  /////////////////////////////////////////////////////
        /// <summary>
        /// Creates the TWAIN session and wires its events. Post-scan work runs in SourceDisabled,
        /// and TransferError covers scans that end abnormally.
        /// </summary>
        void SetupTwain()
        {
            // make an identity (normally you would do this at application startup)
            var appid = TWIdentity.CreateFromAssembly(DataGroups.Image, Assembly.GetEntryAssembly());
            // create the session
            ntwain = new TwainSession(appid);
            ntwain.StateChanged += (s, e) => { };
            // Each transferred image is passed to NTwainDataTransferred; the handlers below only
            // run at the start or end of a transfer cycle.
            ntwain.DataTransferred += NTwainDataTransferred;
            ntwain.SourceDisabled += (s, e) =>
            {
                // BeginInvoke queues the wrap-up onto the form's thread and returns at once, so
                // the menu, dialog and PerformClick calls below all run on the thread that owns
                // the form.
                this.BeginInvoke(new Action(() =>
                {
                    Log.Write("ntwain.SourceDisabled Start");
                    // Convert.ToBoolean turns any nonzero capability value into true, so any
                    // nonzero reading enables the matching feature.
                    bool bAutoFeedMode = Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x8424));  //Auto Feed Mode (Full Auto Document Feeding)
                    bool bFeederEnabled = Convert.ToBoolean(GetCapabilityOneValue(CapabilityId.CapFeederEnabled));

                    // The duplex setting is re-read from the source every time the source is
                    // disabled, after a scan run or after a settings run.
                    Properties.Settings.Default.SCANNER_bDuplex = Convert.ToBoolean(GetCapabilityOneValue(CapabilityId.CapDuplexEnabled));
                    // Book scan is offered only while the document feeder is off.
                    bookScanMenuItem.Enabled = !bFeederEnabled;
                    // A button-started card scan that does not keep even pages forces duplex off,
                    // overriding the value just read from the device.
                    if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN && (FunctionTypes)gButtonSetting.wFunction == FunctionTypes.CardScan && !gButtonSetting.stCardScanSetting.bRetainEvenPages)
                        Properties.Settings.Default.SCANNER_bDuplex = false;

                    // With bScanSetup true, the device feature capabilities are re-read into
                    // settings and menus; otherwise the blank pages removed by the device are
                    // counted and the file naming sequence is advanced to match.
                    if (bScanSetup)
                    {
                        Properties.Settings.Default.SCANNER_bCombineImage = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_COMBINE_IMAGE));
                        Properties.Settings.Default.SCANNER_nDataStreamTypes = Convert.ToInt32(MiiGetCapabilityOneValue(MICapability.DEVICE_DATA_STREAM_TYPES));
                        // FileNamingForm is told about the new stream type setting before the
                        // menus below depend on it.
                        FileNamingForm.StreamTypesChanged();
                        // Soft duplex needs both Auto Feed Mode and the feeder to be on.
                        softDuplexScanMenuItem.Enabled = bAutoFeedMode && bFeederEnabled;
                        // A saved soft duplex mode that the device can no longer support falls
                        // back to normal scan.
                        if (Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.SOFT_DUPLEX_SCAN && !softDuplexScanMenuItem.Enabled)
                        {
                            Properties.Settings.Default.MAIN_ScanModeIndex = (int)SCAN_MODE.NORMAL_SCAN;
                            // The index was just set to NORMAL_SCAN, so this switch takes the
                            // NORMAL_SCAN branch and clicks normalScanMenuItem, which lets that
                            // item's click handler apply the mode to the UI.
                            switch ((SCAN_MODE)Properties.Settings.Default.MAIN_ScanModeIndex)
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
                        // Each of these three menu items is both shown and enabled only when the
                        // device reports the matching feature.
                        autoScanMenuItem.Enabled = autoScanMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_ASSL));
                        HallSensorMenuItem.Enabled = HallSensorMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_HALL_SENSOR));
                        AutoCoverSensorMenuItem.Enabled = AutoCoverSensorMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_AUTO_COVER_SENSOR));
                        // This is an else-if chain, so one pass clears only the first item that is
                        // checked but no longer available, and then resets MAIN_ScanAdvanced to
                        // NONE.
                        if (autoScanMenuItem.Checked && !autoScanMenuItem.Enabled)
                        {
                            autoScanMenuItem.Checked = false;
                            Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                            UpdateStatus(STATUSBLOCK.SCANMODE);
                        }
                        else if (HallSensorMenuItem.Checked && !HallSensorMenuItem.Enabled)
                        {
                            HallSensorMenuItem.Checked = false;
                            Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                            UpdateStatus(STATUSBLOCK.SCANMODE);
                        }
                        else if (AutoCoverSensorMenuItem.Checked && !AutoCoverSensorMenuItem.Enabled)
                        {
                            AutoCoverSensorMenuItem.Checked = false;
                            Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                            UpdateStatus(STATUSBLOCK.SCANMODE);
                        }
                    }
                    else
                    {
                        // iBlankPageCounts is a running total. The loop calls GetNextFileName once
                        // for each blank page counted beyond wPreviousPageBlankCount. For example,
                        // a total of 5 with a previous count of 3 gives two calls. SWDUPLEX_MPTO
                        // scans skip this step.
                        iBlankPageCounts += Convert.ToInt32(MiiGetCapabilityOneValue((CapabilityId)0x842B));
                        if (scanType != SCAN_TYPE.SWDUPLEX_MPTO)
                            for (int i = 0; i < iBlankPageCounts - wPreviousPageBlankCount; i++)
                                GetNextFileName(true, true);
                        // The removed-blank-pages message appears only for AUTO, NORMAL and REPEAT
                        // scans.
                        if (scanType == SCAN_TYPE.AUTO || scanType == SCAN_TYPE.NORMAL || scanType == SCAN_TYPE.REPEAT)
                            ShowRemoveBlankPageCountsMessage();
                    }

                    // Multi-page TIFF and PDF are offered only when the stream type is 0 and image
                    // combining is off. Otherwise both are disabled, and a selected multi-page
                    // format is switched to its single-page form by clicking that menu item.
                    if (Properties.Settings.Default.SCANNER_nDataStreamTypes == 0 && !Properties.Settings.Default.SCANNER_bCombineImage)
                    {
                        tiffMultiplePagesMenuItem.Enabled = true;
                        pdfMultiplePagesMenuItem.Enabled = true;
                    }
                    else
                    {
                        tiffMultiplePagesMenuItem.Enabled = false;
                        pdfMultiplePagesMenuItem.Enabled = false;
                        if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP)
                            pdfMenuItem.PerformClick();
                        else if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP)
                            tiffMenuItem.PerformClick();
                    }

                    // Bit depth picks the pixel type: 1 gives BlackWhite, 8 gives Gray, and any
                    // other depth, such as 24, stays RGB. The result is given to both the file
                    // format form and the OCR form.
                    PixelType imageType = PixelType.RGB;
                    Properties.Settings.Default.SCANNER_nBitDepth = Convert.ToInt32(GetCapabilityOneValue(CapabilityId.ICapBitDepth));
                    if (Properties.Settings.Default.SCANNER_nBitDepth == 1)
                        imageType = PixelType.BlackWhite;
                    else if (Properties.Settings.Default.SCANNER_nBitDepth == 8)
                        imageType = PixelType.Gray;
                    FileFormatForm.pixelType = imageType;
                    OCRSettingsForm.pixelType = imageType;
                    UpdateStatus(STATUSBLOCK.FILEFORMAT);
                    UpdateFileNamingControls();

                    // The utility form is re-enabled after every run. It is hidden for the
                    // NORMAL_MPTO and CARD_MPTO scan types and brought forward for all others.
                    if (utilitySettingForm != null)
                    {
                        utilitySettingForm.Enabled = true;
                        if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                            utilitySettingForm.Hide();
                        else
                            utilitySettingForm.Activate();
                    }
                    // For BOOK_AUTO, the automatic paper sensor is switched back on only after a
                    // real scan, not after a settings run.
                    if (scanType == SCAN_TYPE.BOOK_AUTO)
                    {
                        if (!bScanSetup)
                            enableAutoPaperSensor(true);
                    }
                    // isScanDone is set before post-processing, so the code called below already
                    // sees the scan as finished.
                    isScanDone = true;
                    // In normal or card mode with an enabled and checked auto, Hall sensor or
                    // cover sensor option, no post-processing runs here and only the UI is
                    // re-enabled. Any other combination falls to the processing branch.
                    if ((Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.NORMAL_SCAN || Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.CARD_SCAN) &&
                        (autoScanMenuItem.Enabled && autoScanMenuItem.Checked || HallSensorMenuItem.Enabled && HallSensorMenuItem.Checked || AutoCoverSensorMenuItem.Enabled && AutoCoverSensorMenuItem.Checked))
                    {
                        //Auto or Hall-sensor scan;
                        enabledUI(true);
                    }
                    else
                    {
                        // For multi-page TIFF with an open multipagesBitmap, AUTO and NORMAL scans
                        // close the multi-page file, and AUTO also runs postProcessMPTO.
                        if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP && multipagesBitmap != null)
                        {
                            if (scanType == SCAN_TYPE.AUTO || scanType == SCAN_TYPE.NORMAL)
                                closeTiffMultipages();
                            if (scanType == SCAN_TYPE.AUTO)
                                postProcessMPTO();
                        }

                        // Queued images go to imageProcessing for every format except multi-page
                        // PDF. Multi-page PDF is assembled here only for AUTO scans. With an empty
                        // queue, only the UI is re-enabled.
                        if (Properties.Settings.Default.MAIN_FileFormatIndex != (int)FILE_FORMAT.PDFMP && imagesQueue.Count > 0)
                        {
                            imageProcessing();
                        }
                        else if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP && imagesQueue.Count > 0 && scanType == SCAN_TYPE.AUTO)
                        {
                            pdfMultipagesProcessing();
                            postProcessMPTO();
                            enabledUI(true);
                        }
                        else
                            enabledUI(true);
                    }

                    // After a settings run, CAP_AUTOSNAP picks the detection mode: 1 checks auto
                    // scan, 2 checks Hall sensor and 3 checks cover sensor. Only the first enabled
                    // item, in that order, is examined. A checked mode clears repeat scan and is
                    // stored in MAIN_ScanAdvanced, and an unchecked mode resets MAIN_ScanAdvanced
                    // to NONE only if it held that mode.
                    if (autoScanMenuItem.Enabled && bScanSetup)
                    {
                        autoScanMenuItem.Checked = MiiGetCapabilityOneValue(MICapability.CAP_AUTOSNAP) == 1;

                        if (autoScanMenuItem.Checked)
                        {
                            repeatScanMenuItem.Checked = false;
                            if (Properties.Settings.Default.MAIN_ScanAdvanced != (int)SCANADVANCED.AUTOPAPERDETECTION)
                                Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.AUTOPAPERDETECTION;
                        }
                        else
                        {
                            if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.AUTOPAPERDETECTION)
                                Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                        }
                    }
                    else if (HallSensorMenuItem.Enabled && bScanSetup)
                    {
                        HallSensorMenuItem.Checked = MiiGetCapabilityOneValue(MICapability.CAP_AUTOSNAP) == 2;

                        if (HallSensorMenuItem.Checked)
                        {
                            repeatScanMenuItem.Checked = false;
                            if (Properties.Settings.Default.MAIN_ScanAdvanced != (int)SCANADVANCED.HALLSENSORDETECTION)
                                Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.HALLSENSORDETECTION;
                        }
                        else
                        {
                            if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.HALLSENSORDETECTION)
                                Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                        }

                    }
                    else if (AutoCoverSensorMenuItem.Enabled && bScanSetup)
                    {
                        AutoCoverSensorMenuItem.Checked = MiiGetCapabilityOneValue(MICapability.CAP_AUTOSNAP) == 3;

                        if (AutoCoverSensorMenuItem.Checked)
                        {
                            repeatScanMenuItem.Checked = false;
                            if (Properties.Settings.Default.MAIN_ScanAdvanced != (int)SCANADVANCED.AUTOCOVERDETECTION)
                                Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.AUTOCOVERDETECTION;
                        }
                        else
                        {
                            if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.AUTOCOVERDETECTION)
                                Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                        }
                    }

                    //Super Distance
                    if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                    {
                        SaveUISettingsToFile(btnArgs2);

                        if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
                        {
                            if (Properties.Settings.Default.MAIN_FileFormatIndex != (int)FILE_FORMAT.PDFMP &&
                                Properties.Settings.Default.MAIN_FileFormatIndex != (int)FILE_FORMAT.TIFFMP)
                            {
                                if ((FunctionTypes)gButtonSetting.wFunction == FunctionTypes.OCR && gButtonSetting.stOCRSetting.bSaveasOneFile)
                                {
                                    if (utilitySettingForm != null)
                                        utilitySettingForm.Show();
                                }
                                else
                                {
                                    // The TWAIN session is stepped down before the thumbnails are
                                    // handed to postButtonScan and the application exits.
                                    if (ntwain != null)
                                        CleanupTwain();

                                    if (jThumbnailView.Items.Count > 0)
                                        postButtonScan();

                                    System.Windows.Forms.Application.Exit();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (ntwain != null)
                                CleanupTwain();

                            System.Windows.Forms.Application.Exit();
                            return;
                        }
                    }

                    // Software duplex uses two passes and requires utilitySettingForm to exist.
                    // After the front side, the suffix step is set to -2 for MPTO, or to -1 with
                    // the AB string reset, and the current suffix is stepped back by one; for
                    // example, 10 becomes 9. The form then opens modally for the back side. After
                    // the back side, its FormClosed handler is called directly.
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
                            long suffix = FileNamingForm.GetMethodCurrentSuffix((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex);
                            if (scanType == SCAN_TYPE.SWDUPLEX)
                                currentSuffix = suffix;
                            FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, suffix - 1);
                            UpdateFileNamingControls();

                            utilitySettingForm.IsFrontSideScanned = true;
                            utilitySettingForm.SDChangeBackSideComment();
                            utilitySettingForm.ShowDialog(this);
                        }
                        else
                            utilitySettingForm.UtilityForm_FormClosed(null, null);
                    }

                    // This condition is the exact negation of the sensor-driven test above, so
                    // MPTO scans show the utility form only when they are not sensor driven.
                    if (((Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.NORMAL_SCAN || Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.CARD_SCAN) &&
                        (autoScanMenuItem.Enabled && autoScanMenuItem.Checked || HallSensorMenuItem.Enabled && HallSensorMenuItem.Checked ||
                        AutoCoverSensorMenuItem.Enabled && AutoCoverSensorMenuItem.Checked)) == false)
                    {
                        if ((scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO) && utilitySettingForm != null)
                        {
                            // ShowDialog throws when the form is already visible, so the catch
                            // falls back to a modeless Show.
                            try
                            {
                                DialogResult result = utilitySettingForm.ShowDialog(this);
                            }
                            catch
                            {
                                utilitySettingForm.Show();
                            }
                        }
                    }
                    // The barcode string is kept between scans only for the SaveAsDirectory and
                    // SaveAsFileNameAndMulitipages barcode functions and is cleared for all
                    // others.
                    if (MDUtilities.barcodeFuncType != BARCODE_FUNCTION_TYPE.SaveAsDirectory && MDUtilities.barcodeFuncType != BARCODE_FUNCTION_TYPE.SaveAsFileNameAndMulitipages)
                        MDUtilities.barcodeString = String.Empty;
                    // Unless the fixed-password state is set, every PDF encryption field and
                    // password is cleared after each run.
                    if (!FileFormatForm.PDF_ImageFixedPasswordState)
                    {
                        FileFormatForm.PDF_ImageEncryptionState = false;
                        FileFormatForm.PDF_ImageFixedPasswordState = false;
                        FileFormatForm.PDF_ImageShowPasswordState = false;
                        FileFormatForm.PDF_EncryptionPassword = String.Empty;
                        FileFormatForm.PDF_VerifyPassword = String.Empty;
                    }
                    // If the Color Free flag is set, fast JPEG is forced. Otherwise the saved
                    // format's menu item is clicked again so its handler reapplies the format, and
                    // an unknown index falls back to JPEG.
                    if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x843D)))  //Color Free Flag
                    {
                        fastjpegMenuItem.PerformClick();
                    }
                    else
                    {
                        switch ((FILE_FORMAT)Properties.Settings.Default.MAIN_FileFormatIndex)
                        {
                            case FILE_FORMAT.BMP:
                                bmpMenuItem.PerformClick();
                                break;
                            case FILE_FORMAT.JPEG2K:
                                jpeg2KMenuItem.PerformClick();
                                break;
                            case FILE_FORMAT.PDF:
                                pdfMenuItem.PerformClick();
                                break;
                            case FILE_FORMAT.PDFMP:
                                pdfMultiplePagesMenuItem.PerformClick();
                                break;
                            case FILE_FORMAT.TIFF:
                                tiffMenuItem.PerformClick();
                                break;
                            case FILE_FORMAT.TIFFMP:
                                tiffMultiplePagesMenuItem.PerformClick();
                                break;
                            case FILE_FORMAT.FASTJPEG:
                                fastjpegMenuItem.PerformClick();
                                break;
                            default:
                                jpegMenuItem.PerformClick();
                                break;
                        }
                    }

                    // Both page counters are refreshed after the format and file lists may have
                    // changed.
                    updateNumberOfSelectedPages();
                    updateNumberOfSelectedAndTotalPages();

                    // This applies to fast JPEG with barcode naming and save-as-directory. If the
                    // current name is still the literal "[BARCODE]" folder and file pair, the
                    // folder part of location + name + fileExtension is passed to
                    // CheckAndDeleteDirectory. For example, a location of C:\Scans gives
                    // C:\Scans\[BARCODE].
                    if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.FASTJPEG && Properties.Settings.Default.MAIN_FileNamingMethodIndex == (int)FILENAMINGMETHOD.BARCODE
                        && MDUtilities.barcodeFuncType == BARCODE_FUNCTION_TYPE.SaveAsDirectory && GetCurrentFileName(true, true).Equals("[BARCODE]" + Path.DirectorySeparatorChar + "[BARCODE]"))
                    {
                        string path = locationComboBox.Text + Path.DirectorySeparatorChar + GetCurrentFileName(true, true) + fileExtension;
                        MDUtilities.CheckAndDeleteDirectory(Path.GetDirectoryName(path));
                    }

                    // A full collection runs and finalizers are awaited at the end of every cycle.
                    // The Escape flag and the automatic suffix reset are then cleared for the next
                    // scan.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    isEscapePress = false;
                    FileNamingForm.IsAutoResetSuffix = false;

                    // Book scanning does not bring the main window to the front.
                    if (Properties.Settings.Default.MAIN_ScanModeIndex != (int)SCAN_MODE.BOOK_SCAN)
                    {
                        Activate();
                    }

                    Log.Write("ntwain.SourceDisabled End");
                }));
            };

            // Raised before each transfer. Setting CancelAll from _stopScan makes a stop request
            // cancel every remaining page rather than only the current one.
            ntwain.TransferReady += (s, e) =>
            {
                Log.Write("ntwain.TransferReady Start");
                Log.Write(string.Format("ntwain.TransferReady : _stopScan = {0}", _stopScan));
                e.CancelAll = _stopScan;
                Log.Write("ntwain.TransferReady End");
            };

            // Ignored when Escape was pressed or the return code is Cancel. Otherwise it repeats
            // the utility-form and button-exit wrap-up of SourceDisabled, but reads no
            // capabilities and does no image processing.
            ntwain.TransferError += (s, e) =>
            {
                Log.Write("ntwain.TransferError Start");
                Log.Write(string.Format("ntwain.TransferError : isEscapePress = {0}, e.ReturnCode = {1}", isEscapePress, e.ReturnCode));
                if (!isEscapePress && e.ReturnCode != ReturnCode.Cancel)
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

                    //Super Distance
                    if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                    {
                        SaveUISettingsToFile(btnArgs2);

                        if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
                        {
                            if (Properties.Settings.Default.MAIN_FileFormatIndex != (int)FILE_FORMAT.PDFMP &&
                                Properties.Settings.Default.MAIN_FileFormatIndex != (int)FILE_FORMAT.TIFFMP)
                            {
                                if ((FunctionTypes)gButtonSetting.wFunction == FunctionTypes.OCR && gButtonSetting.stOCRSetting.bSaveasOneFile)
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

                                    System.Windows.Forms.Application.Exit();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (ntwain != null)
                                CleanupTwain();

                            System.Windows.Forms.Application.Exit();
                            return;
                        }
                    }

                    // Software duplex shows the utility form modelessly. MPTO scans with a pending
                    // multipagesBitmap, queued images or sorted files show it modally. Without
                    // pending work, the form is closed and dropped, and blank pages are counted
                    // and reported. All other scan types re-enable the UI and bring the window
                    // forward.
                    if (scanType == SCAN_TYPE.SWDUPLEX || scanType == SCAN_TYPE.SWDUPLEX_MPTO)
                    {
                        utilitySettingForm.Show();
                    }
                    else if (scanType == SCAN_TYPE.NORMAL_MPTO || scanType == SCAN_TYPE.CARD_MPTO)
                    {
                        if (multipagesBitmap != null || imagesQueue.Count > 0 || sortFileList.Count > 0)
                        {
                            try
                            {
                                DialogResult result = utilitySettingForm.ShowDialog(this);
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
                            iBlankPageCounts += Convert.ToInt32(MiiGetCapabilityOneValue((CapabilityId)0x842B));
                            ShowRemoveBlankPageCountsMessage();
                        }
                    }
                    else
                    {
                        enabledUI(true);
                        Activate();
                    }

                    FileNamingForm.IsAutoResetSuffix = false;
                }

                Log.Write("ntwain.TransferError End");
            };
        }

        /// <summary>
        /// The checks run in sequence, so each step feeds the next. State 4 (source open) closes
        /// the source and drops to 3, state 3 closes the DSM, and any state still above 2, such as
        /// 5 to 7 during a transfer, is forced down to 2.
        /// </summary>
        void CleanupTwain()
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
        /////////////////////////////////////////////////////  TWAIN  /////////////////////////////////////////////////////

        bool InitTwain()
        {
            // SetupTwain runs only when no session exists yet; any exception it throws makes
            // InitTwain return false.
            if (ntwain == null)
                try
                {
                    SetupTwain();
                }
                catch
                {
                    return false;
                }

            if (ntwain != null)
            {
                // open the DSM
                if (ntwain.State < 3)
                {
                    // The DSM is opened only below state 3. A session that is already open makes
                    // InitTwain return false instead of reusing it.
                    ntwain.Open(new WindowsFormsMessageLoopHook(this.Handle));
                }
                else
                    return false;

                // The first source whose name equals MDUtilities.twainDSName exactly becomes
                // DefaultSource. If the DSM failed to open or no name matches, the method returns
                // false.
                bool bMatch = false;
                if (ntwain.State >= 3)
                {
                    foreach (var ds in ntwain.GetSources())
                        if (ds.Name.Equals(MDUtilities.twainDSName))
                        {
                            ntwain.DefaultSource = ds;
                            bMatch = true;
                            break;
                        }
                }
                if (!bMatch)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Resets the per-session state and creates the objects that the scanning and file code
        /// share. Each settings form is created only if its field is still null.
        /// </summary>
        void InitControls()
        {
            //Set the Title Value
            this.Text = "  Torviza ScanWizard DI (AP)  ";
            isFront = true;
            imagesQueue = new Queue();
            isOddPage = true;

            CheckForIllegalCrossThreadCalls = false;
            // The background worker reports progress and supports cancellation; its work, progress
            // and completion run in worker_DoWork, worker_ProgressChanged and
            // worker_RunWorkerCompleted.
            mWorker = new BackgroundWorker();
            mWorker.DoWork += new DoWorkEventHandler(worker_DoWork);
            mWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            mWorker.WorkerReportsProgress = true;
            mWorker.WorkerSupportsCancellation = true;
            mWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            numberOfSelectedPages = 0;
            numberOfListViewTotalPages = 0;
            numberOfTotalPages = 0;
            // The label shows selected, list view total and overall total pages, so it starts as
            // "0/0/0".
            selectedAndPagesLabel.Text = numberOfSelectedPages + "/" + numberOfListViewTotalPages + "/" + numberOfTotalPages;

            jThumbnailView.CanLoad = true;

            // The default save and backup directories are created here if they are not already
            // present.
            MDUtilities.CheckAndCreateDirectory(MDUtilities.DefaultSaveDirectory);
            MDUtilities.CheckAndCreateDirectory(MDUtilities.DefaultBackupDirectory);

            fileList = new List<string>();
            previewFileList = new List<string>();
            thumbnailList = new List<Bitmap>();
            printHelper = new PrintHelper();

            // Each settings form is created once and kept in its field, so later calls reuse the
            // same instance and its settings.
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
                    TTSButton.Enabled = false;
            }
        }
    }//End MainForm

}//End namespace
