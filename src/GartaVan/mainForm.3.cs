using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using JaiControls;
using ImageMagick;
using NTwain;
using NTwain.Data;
using Form = System.Windows.Forms.Form;
using Application = System.Windows.Forms.Application;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using DialogResult = System.Windows.Forms.DialogResult;
using Message = System.Windows.Forms.Message;
using Math = System.Math;
using Microsoft.Win32;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        public void postProcessMPTO()
        {
            //跟下一次掃描補齊suffix
            if (isModifyDateAddSuffix | isModifyTextAddSuffix)
            {
                FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, currentSuffix);
            }
            else
            {
                FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, currentSuffix + 1);
            }

            // Only one of the two temporary suffix flags is cleared per call. Date takes priority
            // when both are set.
            if (isModifyDateAddSuffix)
            {
                isModifyDateAddSuffix = false;
                Properties.Settings.Default.FILENAMING_DATE_bAddSuffix = false;
            }
            else if (isModifyTextAddSuffix)
            {
                isModifyTextAddSuffix = false;
                Properties.Settings.Default.FILENAMING_TEXT_bAddSuffix = false;
            }

            // A button-started scan saves the settings file and releases TWAIN before the
            // application exits. Exit comes last so the file is written first.
            if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
            {
                SaveUISettingsToFile(btnArgs2);
                if (ntwain != null)
                {
                    CleanupTwain();
                }
                postButtonScan();
                Application.Exit();
            }
            else
            {
                //清除barcode_error目錄
                string barcodeErrorPath = Path.Combine(locationComboBox.Text, MDUtilities.barcodeErrorFolderName);
                if (Directory.Exists(barcodeErrorPath))
                {
                    try
                    {
                        // The folder is removed only when it holds no files and no subfolders. An
                        // IOException is logged and the scan result is kept.
                        if (Directory.GetFiles(barcodeErrorPath).Length == 0 && Directory.GetDirectories(barcodeErrorPath).Length == 0)
                            Directory.Delete(barcodeErrorPath);
                    }
                    catch (IOException ex)
                    {
                        Log.Write(
                            $"postProcessMPTO : Delete {barcodeErrorPath} error, ex.Message is {ex.Message}");
                    }
                }

                //update counting num
                UpdateFileNamingControls();
                ShowRemoveBlankPageCountsMessage();
            }
        }

        private void tiffMPTOHandle()
        {
            // The form is created and placed here but not shown.
            utilitySettingForm = new UtilityForm(this, scanType);
            utilitySettingForm.descriptionLabel.Text = MDLocalize.GetString("Msg_MPTOScanComment");
            utilitySettingForm.StartPosition = FormStartPosition.CenterParent;
        }
        private void pdfMPTOHandle()
        {
            utilitySettingForm = new UtilityForm(this, scanType);
            utilitySettingForm.descriptionLabel.Text = MDLocalize.GetString("Msg_MPTOScanComment");
            utilitySettingForm.StartPosition = FormStartPosition.CenterParent;
        }

        private void enableAutoPaperSensor(bool isEnable)
        {
            TWOneValue cap = new TWOneValue();
            // The bool is sent as UInt32, so false becomes 0 and true becomes 1.
            cap.Item = Convert.ToUInt32(isEnable);
            cap.ItemType = (ItemType.Bool);
            var rc = ReturnCode.Failure;

            // Sensors are tried in a fixed order and only the first one the source reports is
            // written. If none is reported, nothing is set and the source keeps its current value.
            if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x8429))) //HALLSENSOR
            {
                using (var twcap_ = new TWCapability((CapabilityId)0x8425, cap))
                {
                    rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                }
            }
            else if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x845C))) //AUTOCOVERSENSOR
            {
                using (var twcap_ = new TWCapability((CapabilityId)0x845D, cap))
                {
                    rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                }
            }
            else if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x845F))) //AUTODETECTSENSOR
            {
                // This branch writes the same capability, 0x8425, as the first branch.
                using (var twcap_ = new TWCapability((CapabilityId)0x8425, cap))
                {
                    rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                }
            }
        }

        public void normalScanHandle()
        {
            Log.Write("normalScanHandle Start");
            try
            {
                // Enable is attempted only in state 4. In any other state the call is only logged
                // and the UI stays as it is.
                if (ntwain.State == 4)
                {
                    _stopScan = false;

                    if (!(ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, Handle) == ReturnCode.Success))
                    {
                        Log.Write("normalScanHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                        // In a button-started run a failed enable ends the program. postButtonScan
                        // runs only if some pages were already scanned.
                        if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                        {
                            if (ntwain != null)
                            {
                                CleanupTwain();
                            }

                            if (jThumbnailView.Items.Count > 0)
                                postButtonScan();
                            Log.Write("normalScanHandle : Application.Exit()");
                            Application.Exit();
                        }
                    }
                }
                else
                {
                    Log.Write(
                        $"normalScanHandle : Not do EnableScan cause ntwain.State =  {ntwain.State}");
                }

                Log.Write("normalScanHandle End");
            }
            catch (TwainException ex)
            {
                Log.Write(
                    $"normalScanHandle End fail, ex.Message = {ex.Message}");
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // Stepping down to state 4 lets the next scan call Enable again.
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }

        public void bookScanHandle()
        {
            Log.Write("bookScanHandle Start");

            try
            {
                if (ntwain.State == 4)
                {
                    _stopScan = false;

                    if (!(ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, Handle) == ReturnCode.Success))
                    {
                        Log.Write("bookScanHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                    }
                }
                else
                {
                    Log.Write(
                        $"bookScanHandle : Not do EnableScan cause ntwain.State =  {ntwain.State}");
                }

                Log.Write("bookScanHandle End");
            }
            catch (TwainException ex)
            {
                Log.Write(
                    $"bookScanHandle End fail, ex.Message = {ex.Message}");
                System.Windows.Forms.MessageBox.Show(ex.Message);
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }
        public void softDuplexScanHandle()
        {
            utilitySettingForm = new UtilityForm(this, scanType);
            // The dialog starts with the front side marked as not yet scanned.
            utilitySettingForm.IsFrontSideScanned = false;
            utilitySettingForm.StartPosition = FormStartPosition.CenterParent;
            utilitySettingForm.bookSettingPictureBox.Image = Properties.Resources.SWDuplexFront;
            DialogResult result = utilitySettingForm.ShowDialog(this);
        }

        public void CardScanHandle()
        {
            Log.Write("CardScanHandle Start");

            try
            {
                if (ntwain.State == 4)
                {
                    _stopScan = false;

                    if (!(ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, Handle) == ReturnCode.Success))
                    {
                        Log.Write("CardScanHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                    }
                }
                else
                {
                    Log.Write(
                        $"CardScanHandle : Not do EnableScan cause ntwain.State =  {ntwain.State}");
                }

                Log.Write("CardScanHandle End");
            }
            catch (TwainException ex)
            {
                Log.Write(
                    $"CardScanHandle End fail, ex.Message = {ex.Message}");
                System.Windows.Forms.MessageBox.Show(ex.Message);
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }

        public void BarcodePreviewHandle()
        {
            Log.Write("BarcodePreviewHandle Start");
            try
            {
                // The X resolution is read once. It is restored after the preview together with
                // the fixed 200 dpi override.
                int nXRes = GetCapabilityOneValue(CapabilityId.ICapXResolution);
                var rc_ = ntwain.CurrentSource.Capabilities.ICapXResolution.SetValue(200);
                rc_ = ntwain.CurrentSource.Capabilities.ICapYResolution.SetValue(200);

                int savedScanModeIndex = Properties.Settings.Default.MAIN_ScanModeIndex;
                // The settings are overridden only long enough to write the scan file. The saved
                // values are put back and written again below.
                Properties.Settings.Default.MAIN_ScanModeIndex = 0;
                int savedScanAdvanced = Properties.Settings.Default.MAIN_ScanAdvanced;
                Properties.Settings.Default.MAIN_ScanAdvanced = 0;
                int savedScanType = (int)scanType;
                savedScanType = 0;
                SaveUISettingsToFile(btnArgs2);

                //因條碼掃描一律不要跳頁，將空白頁偵測關閉
                byte savedDetectBlankPage = 0;
                // Capability 0x83FE is changed only when one of the three sensor capabilities
                // reports true. When none does, savedDetectBlankPage stays 0.
                if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x8429)) ||
                    Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x845C)) ||
                    Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x845F)))
                {
                    savedDetectBlankPage = Convert.ToByte(MiiGetCapabilityOneValue((CapabilityId)0x83FE));
                    TWOneValue cap_ = new TWOneValue();
                    cap_.Item = Convert.ToUInt32(false);
                    cap_.ItemType = (ItemType.Int8);
                    using (var twcap_ = new TWCapability((CapabilityId)0x83FE, cap_))
                    {
                        rc_ = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                    }
                }

                //因條碼掃描一律不要跳頁，將DiscardBlank關閉
                bool savedDiscardBlank = Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x83FA));
                // Capability 0x83FA is switched off and later back on only when it was on at the
                // start. A source where it was off is left alone.
                if (savedDiscardBlank)
                {
                    TWOneValue cap_ = new TWOneValue();
                    cap_.Item = Convert.ToUInt32(false);
                    cap_.ItemType = (ItemType.Bool);
                    using (var twcap_ = new TWCapability((CapabilityId)0x83FA, cap_))
                    {
                        rc_ = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                    }
                }

                TWOneValue cap = new TWOneValue();
                cap.Item = Convert.ToUInt32(1);
                cap.ItemType = (ItemType.Fix32);
                // Capability 0x0001 is set to 1 through Set, not MiiSetCurrent, before the source
                // is enabled.
                using (var twcap_ = new TWCapability((CapabilityId)0x0001, cap))
                {
                    rc_ = ntwain.CurrentSource.DGControl.Capability.Set(twcap_);
                }

                if (ntwain.State == 4)
                {
                    _stopScan = false;

                    if (!(ntwain.CurrentSource.Enable(SourceEnableMode.NoUI, false, Handle) == ReturnCode.Success))
                    {
                        Log.Write("BarcodePreviewHandle : EnableScan() != ReturnCode.Success");
                        isScanDone = true;
                        enabledUI(true);
                    }
                }
                else
                {
                    Log.Write(
                        $"BarcodePreviewHandle : Not do EnableScan cause ntwain.State =  {ntwain.State}");
                }

                //恢復cap
                rc_ = ntwain.CurrentSource.Capabilities.ICapXResolution.SetValue(nXRes);
                rc_ = ntwain.CurrentSource.Capabilities.ICapYResolution.SetValue(nXRes);

                Properties.Settings.Default.MAIN_ScanModeIndex = savedScanModeIndex;
                Properties.Settings.Default.MAIN_ScanAdvanced = savedScanAdvanced;
                scanType = (SCAN_TYPE) savedScanType;
                SaveUISettingsToFile(btnArgs2);

                // The restore check covers only the first two sensor capabilities.
                if (Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x8429)) ||
                    Convert.ToBoolean(MiiGetCapabilityOneValue((CapabilityId)0x845C)))
                {
                    TWOneValue cap_ = new TWOneValue();
                    cap_.Item = Convert.ToUInt32(savedDetectBlankPage);
                    cap_.ItemType = (ItemType.UInt8);
                    using (var twcap_ = new TWCapability((CapabilityId)0x83FE, cap_))
                    {
                        rc_ = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                    }
                }

                if (savedDiscardBlank)
                {
                    TWOneValue cap_ = new TWOneValue();
                    cap_.Item = Convert.ToUInt32(true);
                    cap_.ItemType = (ItemType.Bool);
                    using (var twcap_ = new TWCapability((CapabilityId)0x83FA, cap_))
                    {
                        rc_ = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
                    }
                }

                Log.Write("BarcodePreviewHandle End");
            }
            catch (TwainException ex)
            {
                Log.Write(
                    $"BarcodePreviewHandle End fail, ex.Message = {ex.Message}");
                System.Windows.Forms.MessageBox.Show(ex.Message);
                ntwain.ForceStepDown(4);
                enabledUI(true);
            }
        }

        private void SaveUISettingsToFile(string btnString)
        {
            GALROTEC_APScanArgument APScanArg = new GALROTEC_APScanArgument();

            APScanArg.nScanMode = (short)Properties.Settings.Default.MAIN_ScanModeIndex;
            APScanArg.nAutoScanMode = (short)Properties.Settings.Default.MAIN_ScanAdvanced;

            APScanArg.nFileFormat = (short)Properties.Settings.Default.MAIN_FileFormatIndex;
            APScanArg.nBtnScanStatus = (short)btn_Status;
            
            try
            {
                // Convert.ToInt16 throws when the start number is not numeric or lies outside
                // -32768..32767, and the suffix then falls back to 0.
                APScanArg.nSuffix = Convert.ToInt16(Properties.Settings.Default.FILENAMING_SEQ_StartNumber);
            }
            catch
            {
                APScanArg.nSuffix = 0;
            }

            // Only file formats 4 and 6 are treated as multipage.
            if (Properties.Settings.Default.MAIN_FileFormatIndex == 4 ||
                Properties.Settings.Default.MAIN_FileFormatIndex == 6)
                APScanArg.bScanIsMultiPage = 1;
            else
                APScanArg.bScanIsMultiPage = 0;

            ASCIIEncoding asc = new ASCIIEncoding();
            APScanArg.sBtnScanSetting = new byte[256];
            byte[] byteString = asc.GetBytes(btnString);
            // Array.Copy needs btnString to have at most 256 characters, or it throws. ASCII
            // encoding gives one byte per character, so byteString.Length matches
            // btnString.Length. The remaining bytes stay zero.
            Array.Copy(byteString, 0, APScanArg.sBtnScanSetting, 0, btnString.Length);
            // When FileNamingForm is null, bGetBarCodeFrame keeps its default value.
            if (FileNamingForm != null)
            {
                // Barcode naming and barcode subfolders both need the barcode frame, so either one
                // sets the flag.
                if (Properties.Settings.Default.MAIN_FileNamingMethodIndex == (int) FILENAMINGMETHOD.BARCODE ||
                    FileNamingForm.subFolderCheckBox.Checked)
                    APScanArg.bGetBarCodeFrame = 1;
                else
                    APScanArg.bGetBarCodeFrame = 0;
            }

            // The array is filled before marshalling so StructureToPtr has an array to write.
            APScanArg.nReserved = new short[49];

            if (!System.IO.Directory.Exists(MDUtilities.DefaultBackupDirectory))
            {
                System.IO.Directory.CreateDirectory(MDUtilities.DefaultBackupDirectory);
            }

            string backupFilePath = MDUtilities.DefaultBackupDirectory + "\\scanarg.dat";

            // The file holds exactly the marshalled size of the struct, written from offset 0.
            int sizeOfAppArg = Marshal.SizeOf(APScanArg);
            byte[] args_ = null;
            args_ = new byte[sizeOfAppArg];
            IntPtr ptrArgs = Marshal.AllocHGlobal(sizeOfAppArg);
            Marshal.StructureToPtr(APScanArg, ptrArgs, true);
            Marshal.Copy(ptrArgs, args_, 0, sizeOfAppArg);
            Marshal.FreeHGlobal(ptrArgs);
            FileStream file_ = File.OpenWrite(backupFilePath);
            file_.Write(args_, 0, sizeOfAppArg);
            file_.Close();

        }

        /// <summary>
        /// Writes the same file layout as SaveUISettingsToFile, but with fixed defaults in place of
        /// the current settings. Only the button status and btnString come from the caller.
        /// </summary>
        private void SaveDefaultUISettingsToFile(string btnString)
        {
            Log.Write("SaveDefaultUISettingsToFile Start");

            GALROTEC_APScanArgument APScanArg = new GALROTEC_APScanArgument();

            APScanArg.nScanMode = 0;
            APScanArg.nAutoScanMode = 0;

            APScanArg.nFileFormat = 1;
            APScanArg.nBtnScanStatus = (short)btn_Status;
            APScanArg.nSuffix = 1;
            APScanArg.bScanIsMultiPage = 0;

            ASCIIEncoding asc = new ASCIIEncoding();
            APScanArg.sBtnScanSetting = new byte[256];
            byte[] byteString = asc.GetBytes(btnString);
            // The same limit applies here: btnString must have at most 256 characters.
            Array.Copy(byteString, 0, APScanArg.sBtnScanSetting, 0, btnString.Length);
            APScanArg.bGetBarCodeFrame = 0;
            
            APScanArg.nReserved = new short[49];

            if (!Directory.Exists(MDUtilities.DefaultBackupDirectory))
            {
                Directory.CreateDirectory(MDUtilities.DefaultBackupDirectory);
            }

            string backupFilePath = MDUtilities.DefaultBackupDirectory + "\\scanarg.dat";

            int sizeOfAppArg = Marshal.SizeOf(APScanArg);
            byte[] args_ = null;
            args_ = new byte[sizeOfAppArg];
            IntPtr ptrArgs = Marshal.AllocHGlobal(sizeOfAppArg);
            Marshal.StructureToPtr(APScanArg, ptrArgs, true);
            Marshal.Copy(ptrArgs, args_, 0, sizeOfAppArg);
            Marshal.FreeHGlobal(ptrArgs);
            FileStream file_ = File.OpenWrite(backupFilePath);
            file_.Write(args_, 0, sizeOfAppArg);
            file_.Close();

            Log.Write("SaveDefaultUISettingsToFile End");
        }

        private void scanSetupButton_Click(object sender, EventArgs e)
        {
            Log.Write("scanSetupButton_Click Start");
            
            // The scan type NONE and bScanSetup mark this enable as the driver settings session,
            // not a scan.
            scanType = SCAN_TYPE.NONE;
            bScanSetup = true;

            SaveUISettingsToFile(btnArgs2);

            TWOneValue cap = new TWOneValue();
            int saveAutoPaperSensorValue = 0;
            // The menu choices are checked in order and mapped to 1, 2 or 3, with 0 when none is
            // both enabled and checked. This value is written to capability 0x83FE before the
            // driver UI opens.
            if (autoScanMenuItem.Enabled && autoScanMenuItem.Checked)
                saveAutoPaperSensorValue = 1;
            else if (HallSensorMenuItem.Enabled && HallSensorMenuItem.Checked)
                saveAutoPaperSensorValue = 2;
            else if (AutoCoverSensorMenuItem.Enabled && AutoCoverSensorMenuItem.Checked)
                saveAutoPaperSensorValue = 3;
            else
                saveAutoPaperSensorValue = 0;
            cap.Item = Convert.ToUInt32(saveAutoPaperSensorValue);
            cap.ItemType = (ItemType.UInt8);
            var rc = ReturnCode.Failure;
            using (var twcap_ = new TWCapability((CapabilityId)0x83FE, cap))
            {
                rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twcap_);
            }

            // The UI stays disabled while the driver dialog is open. This method re-enables it
            // only when Enable throws.
            enabledUI(false);

            try
            {
                if (ntwain.State == 4)
                {
                    _stopScan = false;
                    Log.Write("scanSetupButton_Click : ntwain.CurrentSource.Enable(ShowUI)");
                    rc = ntwain.CurrentSource.Enable(SourceEnableMode.ShowUI, true, Handle);
                }
                else
                {
                    Log.Write(
                        $"scanSetupButton_Click : Not do ShowUI cause ntwain.State = {ntwain.State}");
                }
            }
            catch (TwainException ex)
            {
                Log.Write(
                    $"scanSetupButton_Click End fail, ex.Message = {ex.Message}");
                System.Windows.Forms.MessageBox.Show(ex.Message);
                enabledUI(true);
            }

            Log.Write("scanSetupButton_Click End");
        }

        private void imageLocationButton_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(locationComboBox.Text);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void locationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var index_ = locationComboBox.SelectedIndex;

                // Count - 2 is always the Browse entry and Count - 1 the Clear entry, because
                // resetLocationComboboxItems appends those two last.
                if (index_ == locationComboBox.Items.Count - 2)
                {
                    FolderBrowserDialog browserDialog_ = new FolderBrowserDialog();
                    browserDialog_.Description = MDLocalize.GetString("Msg_LocationBrowserDescrip");
                    browserDialog_.RootFolder = Environment.SpecialFolder.MyComputer;
                    browserDialog_.SelectedPath = locationComboBox.Items[Properties.Settings.Default.MAIN_ImageLocationIndex].ToString();

                    // The keystrokes are queued before ShowDialog, so the folder dialog receives
                    // them once it has focus.
                    System.Windows.Forms.SendKeys.Send("{TAB}{TAB}{RIGHT}");
                    using (new CenterDialog(this))
                    {

                        if (browserDialog_.ShowDialog() == DialogResult.OK)
                        {
                            index_ = locationComboBox.Items.IndexOf(browserDialog_.SelectedPath);
                            if (index_ == -1)
                            {
                                if (!MDUtilities.IsDirectoryWritable(browserDialog_.SelectedPath, false))
                                {
                                    System.Windows.Forms.MessageBox.Show(MDLocalize.GetString("Msg_ChangeSaveLocation"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    Properties.Settings.Default.MAIN_ImageLocationIndex = 0;
                                }
                                else
                                {
                                    locationComboBox.Items.Insert(locationComboBox.Items.Count - 2, browserDialog_.SelectedPath);
                                    // The combo list is laid out as the default folder, saved
                                    // folders, then Browse and Clear as the last two items. The
                                    // new path goes in just before Browse, so it lands at Count -
                                    // 3. For example, 3 items become 4 and the new path sits at
                                    // index 1.
                                    Properties.Settings.Default.MAIN_ImageLocationIndex = locationComboBox.Items.Count - 3;
                                    calculateLocationTextLength();
                                }
                            }
                            else
                                Properties.Settings.Default.MAIN_ImageLocationIndex = index_;
                        }
                    }
                    
                }
                else if (index_ == locationComboBox.Items.Count - 1)
                {
                    resetLocationComboboxItems();
                    Properties.Settings.Default.MAIN_ImageLocationIndex = 0;
                }
                else
                    Properties.Settings.Default.MAIN_ImageLocationIndex = index_;

                try
                {
                    // Setting SelectedIndex here raises this handler again when the index changes.
                    // The repeat call sees an ordinary folder index and only stores it, so it does
                    // not recurse further.
                    locationComboBox.SelectedIndex = Properties.Settings.Default.MAIN_ImageLocationIndex;
                }
                catch
                {
                    // A stored index past the end of the list throws, and the selection falls back
                    // to the default folder at index 0.
                    locationComboBox.SelectedIndex = Properties.Settings.Default.MAIN_ImageLocationIndex = 0;
                }
                locationComboBox.ToolTipText = locationComboBox.SelectedItem.ToString();

                UpdateStatus(STATUSBLOCK.FILENAME);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void resetLocationComboboxItems(StringCollection locations = null)
        {
            locationComboBox.Items.Clear();
            locationComboBox.Items.Add(MDUtilities.DefaultSaveDirectory);
            if (locations != null)
            {
                // The list is filled from the saved settings, not from the argument. The argument
                // only decides whether saved locations are added.
                foreach (string location in Properties.Settings.Default.MAIN_ImageLocations)
                    locationComboBox.Items.Add(location);
            }
            locationComboBox.Items.Add(MDLocalize.GetString("SaveLocation_Browse"));
            locationComboBox.Items.Add(MDLocalize.GetString("SaveLocation_Clear"));
        }

        #region File Naming Methods

        private void SelectFileNamingMethod(FILENAMINGMETHOD method)
        {
            switch (method)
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
                // Any value other than sequential, text or barcode selects date naming.
                default:
                    dateSuffixMenuItem.PerformClick();
                    break;
            }
        }

        private void fileNaming_SelectedChanged(object sender, EventArgs e)
        {
            sequentialMenuItem.Checked = false;
            dateSuffixMenuItem.Checked = false;
            textSuffixMenuItem.Checked = false;
            barcodeSuffixMenuItem.Checked = false;

            // The indices 0 to 3 must follow the FILENAMINGMETHOD order, because other code casts
            // MAIN_FileNamingMethodIndex back to that enum.
            if (sender == sequentialMenuItem)
            {
                Properties.Settings.Default.MAIN_FileNamingMethodIndex = 0;
                sequentialMenuItem.Checked = true;
            }
            else if(sender == dateSuffixMenuItem)
            {
                Properties.Settings.Default.MAIN_FileNamingMethodIndex = 1;
                dateSuffixMenuItem.Checked = true;
            }
            else if (sender == textSuffixMenuItem)
            {
                Properties.Settings.Default.MAIN_FileNamingMethodIndex = 2;
                textSuffixMenuItem.Checked = true;
            }
            else if (sender == barcodeSuffixMenuItem)
            {
                Properties.Settings.Default.MAIN_FileNamingMethodIndex = 3;
                barcodeSuffixMenuItem.Checked = true;
            }

            FileNamingForm.ResetABString();

            fileNamingButton.Text = GetCurrentFileName(false, false);

            UpdateFileNamingControls();
        }

        private void fileNamingSettingsMenuItem_Click(object sender, System.EventArgs e)
        {
            // The tab order in the naming dialog must match the method index, because the index
            // picks the tab and the chosen tab sets the method.
            FileNamingForm.namingMethodTabControl.SelectTab(Properties.Settings.Default.MAIN_FileNamingMethodIndex);

            if (Properties.Settings.Default.MAIN_FileNamingMethodIndex == (int)(FILENAMINGMETHOD.BARCODE))
                FileNamingForm.barcodeFrameButton.Show();
            else
                FileNamingForm.barcodeFrameButton.Hide();

            DialogResult result = FileNamingForm.ShowDialog(this); ;

            if (result == DialogResult.OK)
            {
                Properties.Settings.Default.MAIN_FileNamingMethodIndex = FileNamingForm.namingMethodTabControl.SelectedIndex;
                // PerformClick sends this through fileNaming_SelectedChanged, so the menu checks
                // and labels are refreshed as well.
                SelectFileNamingMethod((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex);
            }
        }
        
        private string GetCurrentFileName(bool bWithSubFolder = true, bool bAppendColorType = true)
        {
            string fileName = null;

            // Returns null when FileNamingForm has not been created.
            if (FileNamingForm != null)
                fileName = FileNamingForm.GetCurrentFileNameForMethod((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, bWithSubFolder, bAppendColorType);

            return fileName;
        }

        private string GetNextFileName(bool bWithSubFolder = true, bool bAppendColorType = true)
        {
            string fileName = null;

            if (FileNamingForm != null)
                fileName = FileNamingForm.GetNextFileNameForMethod((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, bWithSubFolder, bAppendColorType);

            // The labels are refreshed after every request, so the button shows the name the next
            // scan will use.
            UpdateFileNamingControls();

            return fileName;
        }

        private void UpdateFileNamingControls()
        {
            fileNamingButton.Text = GetCurrentFileName(false, false);
            // AutoSize is turned on first so the button measures its new text. Buttons 72 px wide
            // or narrower are then fixed at 72 px.
            fileNamingButton.AutoSize = true;
            int minWidth = 72;

            if (fileNamingButton.Size.Width <= minWidth)
            {
                fileNamingButton.AutoSize = false;
                fileNamingButton.Size = new System.Drawing.Size(minWidth, fileNamingButton.Size.Height);
            }

            sequentialMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_Sequential") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.SEQUENTIAL, false, false);
            dateSuffixMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_DateSuffix") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.DATESUFFIX, false, false);
            textSuffixMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_TextSuffix") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.TEXTSUFFIX, false, false);
            barcodeSuffixMenuItem.Text = MDLocalize.GetString("Main_Menu_FileNaming_BarcodeSuffix") + " " + FileNamingForm.GetCurrentFileNameForMethod(FILENAMINGMETHOD.BARCODE, false, false);

            UpdateStatus(STATUSBLOCK.FILENAME);
        }

        #endregion
    }
}
