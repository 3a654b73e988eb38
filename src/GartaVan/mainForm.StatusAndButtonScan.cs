/*
 * Keeps the main scanning window's buttons and status bar in step with the page selection and
 * settings, and carries out a scan started from the scanner's hardware button. The checked count
 * in numberOfSelectedPages feeds the button enabling, and the page counters shown in the label
 * fall as pages are removed. For a button scan, analysisBtnSettingData fills gButtonSetting from a
 * binary settings file, setButtonSettingToUI and createButtonScanFolder apply it before scanning,
 * and postButtonScan uses the same record afterwards to print, e-mail, run OCR or open the files
 * in another program. The window also adds Help and About entries to its system menu, reacts to a
 * scanner-button window message, and rotates one page in place while keeping the file, thumbnail
 * and preview lists aligned.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Diagnostics;
using NTwain;
using NTwain.Data;
using GartaVan.Properties;
using Microsoft.Win32;
using System.Linq;
using System.Security.Cryptography;
using System.Printing;
using System.Data.SQLite;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        private void updateNumberOfSelectedPages()
        {
            // Counts from scratch on each call, so the field always equals the number of checked
            // thumbnails, 0 for an empty view.
            numberOfSelectedPages = 0;
            foreach (ListViewItem lName in jThumbnailView.Items)
            {
                if (lName.Checked == true)
                    numberOfSelectedPages ++;
            }
        }

        /// <summary>
        /// Uses the stored counters without recounting, so updateNumberOfSelectedPages must run
        /// first whenever checks change.
        /// </summary>
        public void updateNumberOfSelectedAndTotalPages()
        {
            if (numberOfSelectedPages > 0)
            {
                ocrButton.Enabled = true;
                emailButton.Enabled = true;
                printButton.Enabled = true;
                deleteButton.Enabled = true;
                
                // The cloud button is enabled only when cloud support is present; without it the
                // button keeps its earlier state here.
                if (CloudForm.IsSupportCloud)
                    cloudButton.Enabled = true;

                // Text-to-speech works on a single page, so it is enabled only when exactly one
                // page is checked; 2 or more checked pages disable it.
                if (numberOfSelectedPages == 1)
                    TTSButton.Enabled = true;
                else
                    TTSButton.Enabled = false;
            }
            else
            {
                ocrButton.Enabled = false;
                emailButton.Enabled = false;
                printButton.Enabled = false;
                deleteButton.Enabled = false;
                cloudButton.Enabled = false;
                TTSButton.Enabled = false;
            }
            // Shows checked pages, pages in the list view and all pages, for example "2/5/7" when
            // 2 of 5 listed pages are checked out of 7 in total.
            selectedAndPagesLabel.Text = numberOfSelectedPages + "/" + numberOfListViewTotalPages + "/" + numberOfTotalPages;
        }

        /// <summary>
        /// Turns every scan and page control on or off together, for example around a running scan.
        /// </summary>
        public void enabledUI(bool boolValue)
        {
            scanButton.Enabled = boolValue;
            scanSetupButton.Enabled = boolValue;
            locationComboBox.Enabled = boolValue;
            fileNamingButton.Enabled = boolValue;
            fileFormatButton.Enabled = boolValue;
            imageLocationButton.Enabled = boolValue;
            ocrButton.Enabled = boolValue;
            emailButton.Enabled = boolValue;
            printButton.Enabled = boolValue;
            selectAllButton.Enabled = boolValue;
            selectNoneButton.Enabled = boolValue;
            invertSelectButton.Enabled = boolValue;
            deleteButton.Enabled = boolValue;
            TTSButton.Enabled = boolValue;

            // Without cloud support the cloud button is left as it was rather than following
            // boolValue.
            if (CloudForm.IsSupportCloud)
                cloudButton.Enabled = boolValue;
                
            // Runs after the blanket enable so that enabling the UI never turns on page actions
            // while nothing is checked; with zero checked pages these six stay off.
            if (numberOfSelectedPages <= 0)
            {
                ocrButton.Enabled = false;
                emailButton.Enabled = false;
                printButton.Enabled = false;
                deleteButton.Enabled = false;
                cloudButton.Enabled = false;
                TTSButton.Enabled = false;
            }
                
        }

        /// <summary>
        /// Refreshes one block of the status bar from the current settings and menu texts.
        /// </summary>
        private void UpdateStatus(STATUSBLOCK block)
        {
            switch (block)
            {
                case STATUSBLOCK.SCANMODE:
                    // Normal scan is the default, so any mode index other than book, card or soft
                    // duplex shows the normal-scan item.
                    ToolStripMenuItem modeItem = normalScanMenuItem;
                    if (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.BOOK_SCAN)
                        modeItem = bookScanMenuItem;
                    else if (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.CARD_SCAN)
                        modeItem = cardScanMenuItem;
                    else if (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.SOFT_DUPLEX_SCAN)
                        modeItem = softDuplexScanMenuItem;
                    string modeText = modeItem.Text;
                    // Only these four advanced settings add a suffix; any other value leaves the
                    // label as the plain mode text, for example "<mode> / <auto item text>" when
                    // auto paper detection is set.
                    switch ((SCANADVANCED)Settings.Default.MAIN_ScanAdvanced)
                    {
                        case SCANADVANCED.AUTOPAPERDETECTION:
                            modeText += " / " + autoScanMenuItem.Text;
                            break;
                        case SCANADVANCED.REPEAT:
                            modeText += " / " + repeatScanMenuItem.Text;
                            break;
                        case SCANADVANCED.HALLSENSORDETECTION:
                            modeText += " / " + HallSensorMenuItem.Text;
                            break;
                        case SCANADVANCED.AUTOCOVERDETECTION:
                            modeText += " / " + AutoCoverSensorMenuItem.Text;
                            break;
                    }
                    // The label copies both the icon and the text of the matching menu item, so it
                    // follows any change to the menu item's text.
                    scanModeStatusLabel.Image = modeItem.Image;
                    scanModeStatusLabel.Text = modeText;
                    break;
                case STATUSBLOCK.PROGRESS:
                    // The bar shows only while a scan is part way through: with Maximum 10 it is
                    // visible for values 1 to 9 and hidden at 0 and at 10.
                    progressStatusBar.Visible = progressStatusBar.Value > 0 && progressStatusBar.Value < progressStatusBar.Maximum;
                    break;
                case STATUSBLOCK.FILENAME:
                    // When no name can be formed the label falls back to the bare folder;
                    // otherwise folder, name and extension are joined, for example folder D:\Out,
                    // name IMG_00001 and ".jpg" give D:\Out\IMG_00001.jpg.
                    string name = GetCurrentFileName(true, true);
                    fileNameStatusLabel.Text = name == null ? locationComboBox.Text : Path.Combine(locationComboBox.Text, name + fileExtension);
                    break;
                case STATUSBLOCK.FILEFORMAT:
                    // The array order must match the values stored in MAIN_FileFormatIndex,
                    // because the index is used directly as a position in it.
                    ToolStripMenuItem[] formatItems = { bmpMenuItem, jpegMenuItem, jpeg2KMenuItem, pdfMenuItem, pdfMultiplePagesMenuItem, tiffMenuItem, tiffMultiplePagesMenuItem, fastjpegMenuItem };
                    int index = Settings.Default.MAIN_FileFormatIndex;
                    // An index outside 0 to 7 falls back to the JPEG item's text instead of
                    // throwing.
                    string formatText = (index >= 0 && index < formatItems.Length) ? formatItems[index].Text : jpegMenuItem.Text;
                    // Appends the scanner bit depth, giving text such as "<format text>, 24 bit".
                    fileFormatStatusLabel.Text = formatText + ", " + Settings.Default.SCANNER_nBitDepth + " bit";
                    break;
            }
        }

        /// <summary>
        /// Returns the first installed GDI+ encoder whose FormatID equals the format's Guid, or
        /// null when no encoder matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {

            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }


        /// <summary>
        /// Reports whether another handle blocks exclusive read-write access; a file that opens
        /// with FileShare.None counts as free.
        /// </summary>
        protected virtual bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // Any IOException, whether a sharing violation or another I/O error, is reported
                // as locked; other exception types are not caught and reach the caller.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable
                return true;
            }
            finally
            {
                // The test handle is closed at once, so calling this leaves nothing held open on
                // the file.
                if (stream != null)
                {
                    //the file is not locked
                    stream.Close();
                    stream.Dispose();
                    //GC force close lock
                    GC.Collect();
                    // Blocks until pending finalizers have run, so each call can take noticeably
                    // longer than the open itself.
                    GC.WaitForPendingFinalizers();
                }
            }

            //file is not locked
            return false;
        }


        /// <summary>
        /// Removes only the first item whose Tag matches filePath exactly; a path that matches no
        /// item changes nothing.
        /// </summary>
        private void removeFileFromThumbnailView(string filePath)
        {
            for (int i = 0; i < jThumbnailView.Items.Count; i++)
            {
                ListViewItem lName = jThumbnailView.Items[i];
                // The comparison is ordinal and case-sensitive, so a path differing only in letter
                // case does not match.
                if (filePath.Equals(lName.Tag.ToString()))
                {
                    // ImageIndex is one-based while fileList, thumbnailList and previewFileList
                    // are zero-based and kept in parallel; an item with ImageIndex 3 removes entry
                    // 2 from each list.
                    fileList.RemoveAt(lName.ImageIndex - 1);
                    thumbnailList.RemoveAt(lName.ImageIndex - 1);
                    numberOfListViewTotalPages--;
                    previewFileList.RemoveAt(lName.ImageIndex - 1);
                    numberOfTotalPages--;
                    // The selected counter drops only if the removed page was checked, keeping it
                    // equal to the number of checked items.
                    if (lName.Checked)
                        numberOfSelectedPages--;

                    // Clears the preview when the removed page was the one on display.
                    if (lName.Selected)
                        imageViewPictureBox.Image = null;

                    // The view item is deleted last, after the lists and counters that read its
                    // ImageIndex and Checked state.
                    jThumbnailView.deleteItem(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false and leaves a fresh default gButtonSetting when the file is absent; true
        /// means every field was read.
        /// </summary>
        private bool analysisBtnSettingData(string btnSettingFile)
        {
            gButtonSetting = new SD_ButtonSetting();
            // The file name is joined to the install path with a backslash rather than through
            // Path.Combine.
            string settingFilePath = MDUtilities.ScanWizardDIInstallPath + "\\" + btnSettingFile;

            if (File.Exists(settingFilePath))
            {
                using (BinaryReader settingBR = new BinaryReader(File.Open(settingFilePath, FileMode.Open)))
                {
                    // The fields are read strictly in file order, so the reads below must follow
                    // the stored layout: skip the header, then button id, 128-byte label,
                    // function, the six function blocks, the mode code and the multi-stream block.
                    settingBR.ReadBytes(MDUtilities.SettingHeaderSize);
                    gButtonSetting.wButton = settingBR.ReadUInt16();
                    gButtonSetting.szLabel = settingBR.ReadBytes(128);
                    gButtonSetting.wFunction = settingBR.ReadUInt16();
                    // Each block is read with its fixed size from MDUtilities, so a wrong size
                    // shifts every field read after it.
                    gButtonSetting.stScantoSetting = (SD_ScanToSetting)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.ScanToSettingSize, FunctionTypes.ScanTo);
                    gButtonSetting.stCopySetting = (SD_CopySetting)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.CopySettingSize, FunctionTypes.Copy);
                    gButtonSetting.stEmailSetting = (SD_EmailSetting)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.EmailSettingSize, FunctionTypes.Email);
                    gButtonSetting.stOCRSetting = (SD_OCRSetting)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.OCRSettingSize, FunctionTypes.OCR);
                    gButtonSetting.stIDCardIdentifySetting = (SD_IDCardIdentifySetting)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.IDCardIdentifySettingSize, FunctionTypes.IDCardIdentify);
                    gButtonSetting.stCardScanSetting = (SD_CardScanSetting)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.CardScanSettingSize, FunctionTypes.CardScan);
                    gButtonSetting.dwModeCode = settingBR.ReadUInt32();
                    gButtonSetting.stMultiDataStream = (SD_MultiDataStream)MDUtilities.GetButtonScanFunctionStruct(settingBR, MDUtilities.MultiDataStreamSize, FunctionTypes.MultiDataStream);
                    // A file shorter than this layout makes BinaryReader throw
                    // EndOfStreamException, which this method does not catch.
                    settingBR.Close();
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Copies the button setting in gButtonSetting into the scan mode, save folder, file
        /// format, OCR options and file naming controls, so analysisBtnSettingData must have filled
        /// it first.
        /// </summary>
        private void setButtonSettingToUI()
        {
            string lastLocation = MDUtilities.DefaultSaveDirectory;
            int zeroIndex = 0;

            // Copy and OCR without a saved image keep this JPEG default, because those cases do
            // not assign fileformat.
            FILE_FORMAT fileformat = FILE_FORMAT.JPEG;

            switch ((FunctionTypes)gButtonSetting.wFunction)
            {
                case FunctionTypes.ScanTo:
                    normalScanMenuItem.PerformClick();
                    fileformat = (FILE_FORMAT)gButtonSetting.stScantoSetting.wFileFormat;

                    // The fixed-size char array is trimmed of trailing NULs and then cut at the
                    // first NUL left inside it, so only the text before the first terminator
                    // remains.
                    if ((zeroIndex = new string(gButtonSetting.stScantoSetting.szFilePath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                        lastLocation = new string(gButtonSetting.stScantoSetting.szFilePath).TrimEnd('\0').Substring(0, zeroIndex);
                    else
                        lastLocation = new string(gButtonSetting.stScantoSetting.szFilePath).TrimEnd('\0');

                    // Inserting at Count - 2 keeps the last two entries at the end; with 5 entries
                    // the path goes to position 3, the count becomes 6, and Count - 3 then selects
                    // that new entry.
                    locationComboBox.Items.Insert(locationComboBox.Items.Count - 2, lastLocation);
                    locationComboBox.SelectedIndex = locationComboBox.Items.Count - 3;
                    // The handler is called directly so that the folder change is applied at once
                    // through the same code a user selection would run.
                    locationComboBox_SelectedIndexChanged(null,null);
                    FileNamingForm.seq_StartNumberUpDown.Value = gButtonSetting.stScantoSetting.nStartNumber;
                    break;

                case FunctionTypes.Copy:
                    normalScanMenuItem.PerformClick();
                    // A copy job always numbers from 1, whatever start number the setting holds.
                    FileNamingForm.seq_StartNumberUpDown.Value = 1;
                    break;

                case FunctionTypes.Email:
                    normalScanMenuItem.PerformClick();
                    fileformat = (FILE_FORMAT)gButtonSetting.stEmailSetting.wFileFormat;

                    if ((zeroIndex = new string(gButtonSetting.stEmailSetting.szFilePath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                        lastLocation = new string(gButtonSetting.stEmailSetting.szFilePath).TrimEnd('\0').Substring(0, zeroIndex);
                    else
                        lastLocation = new string(gButtonSetting.stEmailSetting.szFilePath).TrimEnd('\0');

                    locationComboBox.Items.Insert(locationComboBox.Items.Count - 2, lastLocation);
                    locationComboBox.SelectedIndex = locationComboBox.Items.Count - 3;
                    locationComboBox_SelectedIndexChanged(null,null);
                    FileNamingForm.seq_StartNumberUpDown.Value = gButtonSetting.stEmailSetting.nStartNumber;
                    break;

                case FunctionTypes.OCR:
                    normalScanMenuItem.PerformClick();

                    if (gButtonSetting.stOCRSetting.bSaveOCRImage)
                    {
                        // TIF is the default extension if the array holds no text; only TIF and
                        // BMP are matched exactly, and any other text means JPEG.
                        string fileExt = "TIF";
                        if ((zeroIndex = new string(gButtonSetting.stOCRSetting.cOCRImgExt).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                            fileExt = new string(gButtonSetting.stOCRSetting.cOCRImgExt).TrimEnd('\0').Substring(0, zeroIndex);
                        else
                            fileExt = new string(gButtonSetting.stOCRSetting.cOCRImgExt).TrimEnd('\0');

                        if (fileExt.Equals("TIF"))
                            fileformat = FILE_FORMAT.TIFF;
                        else if (fileExt.Equals("BMP"))
                            fileformat = FILE_FORMAT.BMP;
                        else
                            fileformat = FILE_FORMAT.JPEG;
                    }

                    OCRSettingsForm.SetFileFormat((OCR_FILEFORMAT)gButtonSetting.stOCRSetting.wFileFormat);
                    // The export mode is applied only when the OCR file format is PDF.
                    if ((OCR_FILEFORMAT)gButtonSetting.stOCRSetting.wFileFormat == OCR_FILEFORMAT.PDF)
                    {
                        // The PDF export mode is passed on only for PDF output, matching the
                        // existing note.
                        OCRSettingsForm.SetPDF_ExportMode(gButtonSetting.stOCRSetting.wPDFExportMode);
                    }

                    OCRSettingsForm.SetLanguage((OCR_LANGUAGES)gButtonSetting.stOCRSetting.nLanguage);
                    // zeroIndex may hold a position or -1 from the extension search above, so it
                    // is reset so that the path search starts at the beginning of the string.
                    zeroIndex = 0;
                    
                    if ((zeroIndex = new string(gButtonSetting.stOCRSetting.szFilePath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                        lastLocation = new string(gButtonSetting.stOCRSetting.szFilePath).TrimEnd('\0').Substring(0, zeroIndex);
                    else
                        lastLocation = new string(gButtonSetting.stOCRSetting.szFilePath).TrimEnd('\0');

                    // Uses the same insert-before-last-two pattern on the OCR form's own folder
                    // list, then calls that form's handler directly.
                    OCRSettingsForm.locationComboBox.Items.Insert(OCRSettingsForm.locationComboBox.Items.Count - 2, lastLocation);
                    OCRSettingsForm.locationComboBox.SelectedIndex = OCRSettingsForm.locationComboBox.Items.Count - 3;
                    OCRSettingsForm.ocrSaveFilePathComboBox_SelectedIndexChanged(null, null);
                    

                    OCRSettingsForm.SetPDFMultiplePages(gButtonSetting.stOCRSetting.bSaveasOneFile);
                    // The OCR start number is set on the main file naming form, which sequential
                    // naming below uses.
                    FileNamingForm.seq_StartNumberUpDown.Value = gButtonSetting.stOCRSetting.nStartNumber;
                    break;

                case FunctionTypes.IDCardIdentify:
                    normalScanMenuItem.PerformClick();
                    fileformat = (FILE_FORMAT)gButtonSetting.stIDCardIdentifySetting.wFileFormat;

                    if ((zeroIndex = new string(gButtonSetting.stIDCardIdentifySetting.szFilePath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                        lastLocation = new string(gButtonSetting.stIDCardIdentifySetting.szFilePath).TrimEnd('\0').Substring(0, zeroIndex);
                    else
                        lastLocation = new string(gButtonSetting.stIDCardIdentifySetting.szFilePath).TrimEnd('\0');

                    locationComboBox.Items.Insert(locationComboBox.Items.Count - 2, lastLocation);
                    locationComboBox.SelectedIndex = locationComboBox.Items.Count - 3;
                    locationComboBox_SelectedIndexChanged(null, null);
                    FileNamingForm.seq_StartNumberUpDown.Value = gButtonSetting.stIDCardIdentifySetting.nStartNumber;
                    break;

                case FunctionTypes.CardScan:
                    // Card scans switch to card scan mode, while every other function selects
                    // normal scan.
                    cardScanMenuItem.PerformClick();
                    fileformat = (FILE_FORMAT)gButtonSetting.stCardScanSetting.wFileFormat;

                    if ((zeroIndex = new string(gButtonSetting.stCardScanSetting.szFilePath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                        lastLocation = new string(gButtonSetting.stCardScanSetting.szFilePath).TrimEnd('\0').Substring(0, zeroIndex);
                    else
                        lastLocation = new string(gButtonSetting.stCardScanSetting.szFilePath).TrimEnd('\0');

                    locationComboBox.Items.Insert(locationComboBox.Items.Count - 2, lastLocation);
                    locationComboBox.SelectedIndex = locationComboBox.Items.Count - 3;
                    locationComboBox_SelectedIndexChanged(null, null);
                    FileNamingForm.seq_StartNumberUpDown.Value = gButtonSetting.stCardScanSetting.nStartNumber;
                    break;

            }

            // formatItem stays null when fileformat matches none of the cases below.
            ToolStripMenuItem formatItem = null;

            switch (fileformat)
            {
                case FILE_FORMAT.BMP:
                    formatItem = bmpMenuItem;
                    break;
                case FILE_FORMAT.JPEG:
                    formatItem = jpegMenuItem;
                    break;
                case FILE_FORMAT.JPEG2K:
                    formatItem = jpeg2KMenuItem;
                    break;
                case FILE_FORMAT.PDF:
                    formatItem = pdfMenuItem;
                    break;
                case FILE_FORMAT.PDFMP:
                    formatItem = pdfMultiplePagesMenuItem;
                    break;
                case FILE_FORMAT.TIFF:
                    formatItem = tiffMenuItem;
                    break;
                case FILE_FORMAT.TIFFMP:
                    formatItem = tiffMultiplePagesMenuItem;
                    break;
                case FILE_FORMAT.FASTJPEG:
                    formatItem = fastjpegMenuItem;
                    break;
            }

            // Called directly with the chosen menu item as sender, as if that item had been
            // clicked.
            fileFormat_SelectedChanged(formatItem, null);

            // Disables the four advanced-scan menu items for a button scan.
            autoScanMenuItem.Enabled = false;
            repeatScanMenuItem.Enabled = false;
            HallSensorMenuItem.Enabled = false;
            AutoCoverSensorMenuItem.Enabled = false;
            // Builds a one-value capability holding 0 as UInt8 and sends it to the current TWAIN
            // source to switch off automatic snapping; ntwain.CurrentSource must be open here.
            TWOneValue value = new TWOneValue();
            value.Item = Convert.ToUInt32(false);
            value.ItemType = ItemType.UInt8;

            ReturnCode rc = ReturnCode.Failure;
            using (var cap = new TWCapability(MICapability.CAP_AUTOSNAP, value))
                rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(cap);

            // The A/B side suffix is cleared for card scans, for settings without a multi-data
            // stream, and for simplex scanning; any one of these conditions turns it off.
            if ((FunctionTypes)gButtonSetting.wFunction == FunctionTypes.CardScan)
                FileNamingForm.appendABCheckBox.CheckState = CheckState.Unchecked;

            if (!gButtonSetting.stMultiDataStream.bIsMultiDataStream)
            {
                FileNamingForm.appendABCheckBox.CheckState = CheckState.Unchecked;
                FileNamingForm.appendColorTypeCheckBox.CheckState = CheckState.Unchecked;
            }

            if (!Settings.Default.SCANNER_bDuplex)
                FileNamingForm.appendABCheckBox.CheckState = CheckState.Unchecked;

            // Button scans always use sequential names five digits long; the index is stored
            // before the menu click so that settings and menu agree.
            FileNamingForm.seq_NumberLengthUpDown.Value = 5;
            Settings.Default.MAIN_FileNamingMethodIndex = (int)FILENAMINGMETHOD.SEQUENTIAL;
            sequentialMenuItem.PerformClick();
            
        }

        /// <summary>
        /// Creates the shared button-scan folder and then a subfolder named after the function;
        /// Copy and IDCardIdentify match no case and use the shared folder itself.
        /// </summary>
        private bool createButtonScanFolder()
        {
            string functionPath = MDUtilities.ScanWizardDIButtonScanFolder;

            if (MDUtilities.CheckAndCreateDirectory(functionPath))
            {
                switch ((FunctionTypes)gButtonSetting.wFunction)
                {
                    case FunctionTypes.ScanTo:
                        functionPath = functionPath + "\\" + "Scan";
                        break;
                    case FunctionTypes.Email:
                        functionPath = functionPath + "\\" +  "E-mail";
                        break;
                    case FunctionTypes.OCR:
                        functionPath = functionPath + "\\" +  "OCR";
                        break;
                    case FunctionTypes.CardScan:
                        functionPath = functionPath + "\\" +  "Card";
                        break;
                }

                // Returns false if either folder cannot be created, and true only when both exist.
                if (!MDUtilities.CheckAndCreateDirectory(functionPath))
                    return false;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Runs the follow-up step for the function in gButtonSetting on the files now in fileList.
        /// </summary>
        public void postButtonScan()
        {
            string path = null;
            int zeroIndex = 0; 

            switch ((FunctionTypes)gButtonSetting.wFunction)
            {
                case FunctionTypes.ScanTo:

                    if (gButtonSetting.stScantoSetting.bSendtoApplication)
                    {
                        ProcessStartInfo psi = new ProcessStartInfo();
                        // The application path is taken from its NUL-padded array the same way as
                        // the folder paths in setButtonSettingToUI.
                        if ((zeroIndex = new string(gButtonSetting.stScantoSetting.szAppFullPath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                            path = new string(gButtonSetting.stScantoSetting.szAppFullPath).TrimEnd('\0').Substring(0, zeroIndex);
                        else
                            path = new string(gButtonSetting.stScantoSetting.szAppFullPath).TrimEnd('\0');
                        psi.FileName = path;

                        // Each existing file is opened in its own run of the application, with the
                        // path quoted so spaces survive; missing files are skipped.
                        foreach(string filePath in fileList)
                        {
                            string file = filePath;
                            if (File.Exists(file))
                            {
                                psi.Arguments = "\"" + file + "\"";
                                Process p = Process.Start(psi);
                                // Waits until the started program is idle; a program with no
                                // message loop is not waited for.
                                while (!waitForApplicationIdle(p))
                                {
                                }

                                // A half-second pause follows each idle wait before the next file
                                // is handed over.
                                Thread.Sleep(500);
                            }
                        }

                    }
                    break;

                case FunctionTypes.Copy:
                    // Each page is printed in portrait and deleted once the file can be opened
                    // exclusively again.
                    foreach (var fileItem in fileList)
                    {
                        string file = fileItem;
                        if (File.Exists(file))
                        {

                            printHelper.ImageFile = file;
                            printHelper.Landscape = false;
                            printHelper.printing();
                            // Polls until IsFileLocked reports the file free; the loop does not
                            // end while the file stays locked.
                            while (IsFileLocked(new System.IO.FileInfo(file)))
                            {
                            }

                            File.Delete(file);
                        }
                    }
                    break;

                case FunctionTypes.Email:

                    if (gButtonSetting.stEmailSetting.bSendtoApplication)
                    {
                        // Checks every page so that the e-mail handler sends all scanned pages.
                        foreach (var item in jThumbnailView.Items)
                        {
                            ListViewItem lName = (ListViewItem)item;
                            lName.Checked = true;
                        }

                        emailButton_Click(null, null);

                    }
                    break;

                case FunctionTypes.OCR:

                    // Every page is checked before ocrProcessing so that OCR covers all scanned
                    // pages.
                    foreach (var item in jThumbnailView.Items)
                    {
                        ListViewItem lName = (ListViewItem)item;
                        lName.Checked = true;
                    }
                    ocrProcessing();

                    if (gButtonSetting.stOCRSetting.bSendtoApplication)
                    {
                        ProcessStartInfo psi = new ProcessStartInfo();
                        if ((zeroIndex = new string(gButtonSetting.stOCRSetting.szAppFullPath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                            path = new string(gButtonSetting.stOCRSetting.szAppFullPath).TrimEnd('\0').Substring(0, zeroIndex);
                        else
                            path = new string(gButtonSetting.stOCRSetting.szAppFullPath).TrimEnd('\0');
                        psi.FileName = path;

                        foreach (string filePath in fileList)
                        {

                            string file = filePath;
                            // The OCR output path is rebuilt from the source file's base name, the
                            // OCR format's extension and the OCR form's folder; only outputs that
                            // exist are opened.
                            string fileLocation = OCRSettingsForm.GetLocation();
                            string fileName1 = MDUtilities.combineSaveFilenameAndFileExtension(Path.GetFileNameWithoutExtension(file), 
                                                                                               (OCR_FILEFORMAT)gButtonSetting.stOCRSetting.wFileFormat);

                            string fileNameOCRed = Path.Combine(fileLocation, fileName1);
                            if (File.Exists(fileNameOCRed))
                            {
                                psi.Arguments = "\"" + fileNameOCRed + "\"";
                                Process p = Process.Start(psi);
                                while (!waitForApplicationIdle(p))
                                {
                                }

                            }
                        };
                    }

                    // Originals are moved into the OCR folder when images are kept, with a
                    // numbered name if that name is taken, and deleted otherwise; this runs after
                    // the OCR outputs were opened.
                    foreach (var filePath in fileList)
                    {
                        if (gButtonSetting.stOCRSetting.bSaveOCRImage)
                        {
                            //檢查OCR資料夾是否有重名檔次貸
                            string ocrNewFilePath = Path.Combine(OCRSettingsForm.GetLocation(), Path.GetFileName(filePath));
                            ocrNewFilePath = MDUtilities.AutoAddIndexToFileName(ocrNewFilePath);
                            File.Move(filePath, ocrNewFilePath);
                        }
                        else
                            File.Delete(filePath);
                    }

                    break;

                case FunctionTypes.IDCardIdentify:
                    break;

                case FunctionTypes.CardScan:

                    // Same quoted per-file launch, idle wait and pause as the ScanTo case, using
                    // the card scan application path.
                    if (gButtonSetting.stCardScanSetting.bSendtoApplication)
                    {
                        ProcessStartInfo psi = new ProcessStartInfo();
                        if ((zeroIndex = new string(gButtonSetting.stCardScanSetting.szAppFullPath).TrimEnd('\0').IndexOf('\0', zeroIndex)) != -1)
                            path = new string(gButtonSetting.stCardScanSetting.szAppFullPath).TrimEnd('\0').Substring(0, zeroIndex);
                        else
                            path = new string(gButtonSetting.stCardScanSetting.szAppFullPath).TrimEnd('\0');
                        psi.FileName = path;

                        foreach (string filePath in fileList)
                        {
                            string file = filePath;
                            if (File.Exists(file))
                            {
                                psi.Arguments = "\"" + file + "\"";
                                Process p = Process.Start(psi);
                                while (!waitForApplicationIdle(p))
                                {

                                }
                                Thread.Sleep(500);
                            }
                        }
                    }
                    break;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call runs first so the window handle exists before its system menu is read.
            base.OnHandleCreated(e);

            IntPtr systemMenu = GetSystemMenu(this.Handle,false);
            // MF_BYPOSITION | MF_SEPARATOR
            InsertMenu(systemMenu, 5, 0xC00, 0, string.Empty);
            // Help and About are placed at positions 6 and 7, after the separator at 5; their ids
            // come back through WndProc.
            InsertMenu(systemMenu, 6, MF_BYPOSITION, HelpSysMenuID, MDLocalize.GetString("Main_Menu_Help"));
            InsertMenu(systemMenu, 7, MF_BYPOSITION, AboutSysMenuID, MDLocalize.GetString("Main_Menu_About"));
        }

        protected override void WndProc(ref Message m)
        {
            // Default handling runs first, so the system menu commands keep their normal behaviour
            // before the extra ids are checked.
            base.WndProc(ref m);

            if (m.Msg == WM_SYSCOMMAND)
            {
                // WParam carries the menu id of a system command, which is matched against the two
                // ids added in OnHandleCreated.
                switch (m.WParam.ToInt32())
                {
                    case HelpSysMenuID:
                        buttonHelp_Click();
                        break;
                    case AboutSysMenuID:
                        buttonAbout_Click();
                        break;
                }
            }
            else if (m.Msg == SCANNER_BUTTON_PRESSED)
            {
                // A scanner button press starts a scan only when no button operation is in
                // progress; otherwise the message is ignored.
                if (btn_Status == BTNSTATUS.BTNSTATUS_NONE)
                    scanButton_ButtonClick(null, null);
            }
        }

        private void buttonHelp_Click()
        {
            try
            {
                string manualPath =  Path.Combine(Application.StartupPath, "manuals");
                // English is the fallback; French, German, Simplified Chinese, Traditional Chinese
                // and Korean are tried in that order, and the first manual found is used.
                string fileName = "swdi5_en.pdf";

                if (File.Exists(Path.Combine(manualPath, "swdi5_fr.pdf")))
                    fileName = "swdi5_fr.pdf";
                else if (File.Exists(Path.Combine(manualPath, "swdi5_de.pdf")))
                    fileName = "swdi5_de.pdf";
                else if (File.Exists(Path.Combine(manualPath, "swdi5_zh-CN.pdf")))
                    fileName = "swdi5_zh-CN.pdf";
                else if (File.Exists(Path.Combine(manualPath, "swdi5_zh-TW.pdf")))
                    fileName = "swdi5_zh-TW.pdf";
                else if (File.Exists(Path.Combine(manualPath, "swdi5_ko.pdf")))
                    fileName = "swdi5_ko.pdf";
                

                // Even the English manual is not checked for existence; any failure, including a
                // missing file, ends in the localized help error message.
                Process.Start(Path.Combine(manualPath, fileName));
            }
            catch
            {
                MessageBox.Show(this, MDLocalize.GetString("Msg_HelpError"), MDUtilities.twainAPName, MessageBoxButtons.OK);
            }
        }

        private void buttonAbout_Click()
        {
            AboutBox ab = new AboutBox();
            // Shown modally, so the main window waits until the box is closed.
            ab.ShowDialog();
        }

        /// <summary>
        /// Sizes the folder drop-down to the longest entry at six pixels per character, so a
        /// longest entry of 40 characters gives a width of 240.
        /// </summary>
        private void calculateLocationTextLength()
        {
            try
            {
                int index = 0;
                int maxLength = 0;

                ComboBox.ObjectCollection objCol = locationComboBox.Items;
                // The first entry seeds the maximum, so an empty list throws here and ends in the
                // caught exception's message box.
                maxLength = objCol[index].ToString().Length;

                for (++index; index < locationComboBox.Items.Count; index++)
                {
                    maxLength = Math.Max(maxLength, objCol[index].ToString().Length);
                }

                locationComboBox.DropDownWidth = (maxLength * 6);
    
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #region File Format Menu

        private void bmpMenuItem_MouseEnter(object sender, EventArgs e)
        {
            
        }
        
        #endregion

        private void rotateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The preview is cleared and finalizers are run before the page file is opened
                // again.
                imageViewPictureBox.Image = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // With no selection the earlier value of selectedIndex is used.
                if (jThumbnailView.SelectedItems.Count > 0)
                    selectedIndex = jThumbnailView.SelectedItems[0].Index;   

                ListViewItem lName = jThumbnailView.Items[selectedIndex];
                string imagePath = lName.Tag.ToString();


                // A missing file shows a message and returns before any list is changed.
                if (!File.Exists(imagePath))
                {
                    MessageBox.Show(null, string.Format(MDLocalize.GetString("Msg_FileNotFound"), imagePath), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                Image fileImage = null;
                // The backup path is the page's base name with ".jpg" in the backup folder; it
                // receives the rotated JP2 or PDF image and later the preview.
                string backupFilePath = Path.Combine(MDUtilities.DefaultBackupDirectory, Path.GetFileNameWithoutExtension(imagePath)) + ".jpg";
                bool isJp2OrPdf = false;

                if (Path.GetExtension(imagePath).Equals(".jp2") || Path.GetExtension(imagePath).Equals(".pdf"))
                {
                    isJp2OrPdf = true;

                    OCRProcessor ocrPro = new OCRProcessor(OCR_PROFILE_TYPE.DOCUMENT);
                    // JP2 and PDF pages are rotated by the OCR engine, which is unloaded straight
                    // after; when it reports no rotation the method stops with the multi-page
                    // message.
                    bool rotated = ocrPro.jp2AndPDFRotateProcessing(imagePath);
                    ocrPro.unloadEngine();
                    if (!rotated)
                    {
                        MessageBox.Show(MDLocalize.GetString("Msg_MultiplePageFileNotSupportRotate"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    fileImage = Image.FromFile(backupFilePath);
                }
                else
                    fileImage = Image.FromFile(imagePath);
                // A TIFF without resolution tags (libgdiplus writes none) reads as 0 dpi; GDI+ reads it as 96.
                if (fileImage.HorizontalResolution <= 0 || fileImage.VerticalResolution <= 0)
                    ((Bitmap)fileImage).SetResolution(96f, 96f);

                // Multi-page images are refused, since only the first frame would be rotated.
                if (fileImage.GetFrameCount(FrameDimension.Page) > 1)
                {
                    MessageBox.Show(MDLocalize.GetString("Msg_MultiplePageFileNotSupportRotate"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    fileImage.Dispose();
                    return;
                }


                // Size in inches is pixels divided by dots per inch; 20000 pixels at 300 dpi is
                // about 66.7 inches and is refused, while 6000 at 300 is 20 inches and passes.
                if ((fileImage.Height / fileImage.VerticalResolution) > 65.0f)
                {
                    MessageBox.Show(MDLocalize.GetString("Msg_LengthOver65InchNotSupportRotate"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    fileImage.Dispose();
                    return;
                }

                if ((fileImage.Width / fileImage.HorizontalResolution) > 65.0f)
                {
                    MessageBox.Show(MDLocalize.GetString("Msg_LengthOver65InchNotSupportRotate"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    fileImage.Dispose();
                    return;
                }

                // Only the horizontal resolution is compared with the 600 dpi limit.
                if (fileImage.HorizontalResolution > 600.0f)
                {
                    MessageBox.Show(MDLocalize.GetString("Msg_ResolutionOver600DPINotSupportRotate"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    fileImage.Dispose();
                    return;
                }

                int iCounter = 0;
                // The checked states are saved by position because ReLoadItems rebuilds the items;
                // they are restored below in the same order.
                bool[] checkedStates = new bool[jThumbnailView.Items.Count];
                foreach (var item in jThumbnailView.Items)
                {
                    ListViewItem lv = (ListViewItem)item;
                    checkedStates[iCounter] = lv.Checked;
                    iCounter++;
                }

                fileImage.RotateFlip(RotateFlipType.Rotate90FlipNone);

                // For JP2 and PDF the backup file is removed, otherwise the page's own file, so
                // the rotated image can be written back to it.
                if (isJp2OrPdf)
                    System.IO.File.Delete(backupFilePath);
                else
                    System.IO.File.Delete(lName.Tag.ToString());

                // The old thumbnail and preview are removed and the new ones inserted at the same
                // zero-based position ImageIndex - 1, keeping the lists aligned with fileList.
                thumbnailList.RemoveAt(lName.ImageIndex - 1);
                previewFileList.RemoveAt(lName.ImageIndex - 1);


                // The list thumbnail and the larger preview each get their own size from
                // CalculateThumbNailWidthHeight; the preview is saved to the backup path and that
                // path is recorded.
                Point thumbNailResultPoint = MDUtilities.CalculateThumbNailWidthHeight(fileImage.Width, fileImage.Height, true);
                thumbnailList.Insert(lName.ImageIndex - 1, (Bitmap)fileImage.GetThumbnailImage(thumbNailResultPoint.X, thumbNailResultPoint.Y, null, IntPtr.Zero));

                Point previewResultPoint = MDUtilities.CalculateThumbNailWidthHeight(fileImage.Width, fileImage.Height, false);
                fileImage.GetThumbnailImage(previewResultPoint.X, previewResultPoint.Y, null, IntPtr.Zero).Save(backupFilePath);

                previewFileList.Insert(lName.ImageIndex - 1, backupFilePath);
                // The view is rebuilt from fileList, unchanged by the rotation, and the updated
                // thumbnails.
                jThumbnailView.ReLoadItems(fileList.ToArray(), thumbnailList);

                iCounter = 0;
                foreach (var item in jThumbnailView.Items)
                {
                    ListViewItem lv = (ListViewItem)item;
                    lv.Checked = checkedStates[iCounter];
                    iCounter++;
                }

                // The rotated preview is shown, and the page is scrolled into view and focused at
                // its one-based ImageIndex.
                if (lName.ImageIndex > 0)
                {
                    Image previewImage = System.Drawing.Image.FromFile(previewFileList[lName.ImageIndex - 1]);
                    if(previewImage != null){
                        imageViewPictureBox.Image = previewImage;
                    }
                    else
                        imageViewPictureBox.Image = null;
                }

                jThumbnailView.Items[lName.ImageIndex - 1].EnsureVisible();
                jThumbnailView.FocusedItem = jThumbnailView.Items[lName.ImageIndex - 1];

                // Other formats are written back to the original path through saveRotateImage; JP2
                // and PDF files were already rotated in place by the OCR engine.
                if (!isJp2OrPdf)
                    saveRotateImage((Bitmap)fileImage, imagePath);

                fileImage.Dispose();

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception err)
            {
                // Any failure in these steps is reported in one message box, and lists already
                // changed stay as they are.
                MessageBox.Show(err.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
