/*
 * Handles main-form actions on scanned pages: saving a rotated page image as TIFF, JPEG or BMP,
 * setting and resetting the file-naming suffix step between scans, and reporting how many blank
 * pages were dropped. It routes key presses either to the scan button or to an escape flag. It
 * copies checked thumbnails to a cloud folder on a worker thread and marks each copied item with
 * an overlay on the UI thread. It runs OCR on the last checked page and hands the resulting text
 * file to a native text-to-speech window. Small helpers read one TWAIN capability value through
 * the shared NTwain session, and menu handlers keep the sensor modes exclusive of repeat and auto
 * scan.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Printing;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        ToolStripMenuItem repeatScanMenuItem;
        public JaiControls.JThumbnailView jThumbnailView;
        ToolStripMenuItem displayModeToolStripMenuItem;
        ToolStripMenuItem HallSensorMenuItem;
        ToolStripMenuItem AutoCoverSensorMenuItem;
        /// <summary>
        /// Shared TWAIN session; the three capability helpers below read through its CurrentSource,
        /// so a source must be open before any of them is called.
        /// </summary>
        NTwain.TwainSession ntwain;
        /// <summary>
        /// Only software duplex, the default, makes ResetFileNameFormSetting push currentSuffix and
        /// reset the naming state; other values skip straight to the blank-page message.
        /// </summary>
        public SCAN_TYPE scanType = SCAN_TYPE.SWDUPLEX;

        /// <summary>
        /// Retrieves the number of milliseconds that have elapsed since the system was started. It is limited to the resolution of the system timer.
        /// (MSDN Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/ms724408%28v=vs.85%29.aspx)
        /// </summary>
        /// <returns>If the function succeeds, the return value is the number of milliseconds that have elapsed since the system was started.</returns>
        [DllImport("kernel32")]
        public static extern uint GetTickCount();
        /// <summary>
        /// The native entry point is bound under a different managed name; ExactSpelling stops the
        /// runtime from trying A- or W-suffixed variants, and with no CharSet given the path string
        /// is marshalled as ANSI. ttsTask passes the current tick count as key and the path of the
        /// OCR text file.
        /// </summary>
        [DllImport("MIITTS.dll", EntryPoint = "MII_TTSAPP_Dlg", ExactSpelling = true)]
        public static extern IntPtr OpenTTSUI(uint key, bool bAutoPlay, string szResPath);


        public long currentSuffix = 0x01;   // hidden long suffix data of file naming.
        public int iBlankPageCounts = 0;    // count of pages removed because they were detected as blank.
        

        /// <summary>
        /// Writes the bitmap to savePath in a format picked from the extension and disposes the
        /// bitmap when the write succeeds. Any exception yields false, and in that case the bitmap
        /// is not disposed, so the caller still owns it.
        /// </summary>
        private bool saveRotateImage(System.Drawing.Bitmap rotateImage, string savePath)
        {
            try
            {
                System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = null;
                // The extension test is an exact, case-sensitive comparison: "page.tif" takes this
                // branch, while "page.TIF" or "page.tiff" fall through to the BMP save at the end.
                if (System.IO.Path.GetExtension(savePath).Equals(".tif"))
                {
                    imageCodecInfo = GetEncoder(System.Drawing.Imaging.ImageFormat.Tiff);
                    // 24-bit colour is saved through GDI+ with a compression parameter; every
                    // other pixel format is rebuilt as a WPF bitmap and saved with the WPF TIFF
                    // encoder below.
                    if (rotateImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                    {
                        System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                        System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Compression;
                        System.Drawing.Imaging.EncoderParameter myEncoderParameter = null;
                        // Only Lzw is kept for a colour page; any other option (a black-and-white
                        // one, when the scanner is set to BW) writes it uncompressed, as a scan does.
                        switch (FileFormatForm.GetTIFF_Compression())
                        {
                            case System.Windows.Media.Imaging.TiffCompressOption.None:
                            default:
                                myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, (long)EncoderValue.CompressionNone);
                                break;
                            case System.Windows.Media.Imaging.TiffCompressOption.Lzw:
                                myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, (long)EncoderValue.CompressionLZW);
                                break;
                        }
                        encoderParameters.Param[0] = myEncoderParameter;
                        rotateImage.Save(savePath, imageCodecInfo, encoderParameters);
                    }
                    else
                    {
                        // The raw rows are copied out so a WPF BitmapSource can be built from
                        // them; the buffer is Stride times Height bytes, and GDI+ pads each row to
                        // a multiple of four bytes. Example: a 1-bit page 100 pixels wide needs 13
                        // bytes per row, padded to a stride of 16, so 50 rows give 800 bytes.
                        BitmapData bitmapData = rotateImage.LockBits(new System.Drawing.Rectangle(0, 0, rotateImage.Width, rotateImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, rotateImage.PixelFormat);
                        //Get the number of bytes to copy from Scan0
                        int length = bitmapData.Stride * bitmapData.Height;
                        byte[] imageData = new byte[length];
                        //Copy memory
                        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, imageData, 0, length);
                        //Done with bitmapData, so unlock
                        rotateImage.UnlockBits(bitmapData);

                        System.Windows.Media.Imaging.BitmapSource rotateBitmapSource = null;
                        // Only 1-bit indexed is mapped to black-and-white; any other non-24-bit
                        // format is read as 8-bit grey with a 256-level grey palette, so the
                        // copied bytes are taken as one byte per pixel.
                        if (rotateImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                        {
                            rotateBitmapSource = System.Windows.Media.Imaging.BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution,
                                System.Windows.Media.PixelFormats.BlackWhite, System.Windows.Media.Imaging.BitmapPalettes.BlackAndWhite, imageData, bitmapData.Stride);
                        }
                        else
                        {
                            rotateBitmapSource = System.Windows.Media.Imaging.BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution,
                                System.Windows.Media.PixelFormats.Gray8, System.Windows.Media.Imaging.BitmapPalettes.Gray256, imageData, bitmapData.Stride);
                        }

                        // FileMode.Create replaces any existing file at savePath.
                        var fStream = new System.IO.FileStream(savePath, System.IO.FileMode.Create);
                        System.Windows.Media.Imaging.TiffBitmapEncoder encoder = new System.Windows.Media.Imaging.TiffBitmapEncoder();
                        // Here the compression option from the file-format settings is applied as
                        // it stands, unlike the colour path above, which only distinguishes LZW
                        // from uncompressed.
                        encoder.Compression = FileFormatForm.GetTIFF_Compression();
                        // The encoder gets a single frame, so the TIFF holds one page.
                        encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(rotateBitmapSource));
                        encoder.Save(fStream);
                        fStream.Close();
                    }
                }
                else if (System.IO.Path.GetExtension(savePath).Equals(".jpg"))
                {
                    imageCodecInfo = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                    // Colour JPEG goes through GDI+ with the stored quality as its Quality
                    // parameter; other formats are rebuilt as WPF bitmaps the same way as in the
                    // TIFF branch.
                    if (rotateImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                    {
                        System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                        System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                        System.Drawing.Imaging.EncoderParameter myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, FileFormatForm.GetJPEG_Quality());
                        encoderParameters.Param[0] = myEncoderParameter;
                        rotateImage.Save(savePath, imageCodecInfo, encoderParameters);
                    }
                    else
                    {
                        BitmapData bitmapData = rotateImage.LockBits(new System.Drawing.Rectangle(0, 0, rotateImage.Width, rotateImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, rotateImage.PixelFormat);
                        //Get the number of bytes to copy from Scan0
                        int length = bitmapData.Stride * bitmapData.Height;
                        byte[] imageData = new byte[length];
                        //Copy memory
                        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, imageData, 0, length);
                        //Done with bitmapData, so unlock
                        rotateImage.UnlockBits(bitmapData);

                        System.Windows.Media.Imaging.BitmapSource rotateBitmapSource = null;
                        if (rotateImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                        {
                            rotateBitmapSource = System.Windows.Media.Imaging.BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution,
                                System.Windows.Media.PixelFormats.BlackWhite, System.Windows.Media.Imaging.BitmapPalettes.BlackAndWhite, imageData, bitmapData.Stride);
                        }
                        else
                        {
                            rotateBitmapSource = System.Windows.Media.Imaging.BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution,
                                System.Windows.Media.PixelFormats.Gray8, System.Windows.Media.Imaging.BitmapPalettes.Gray256, imageData, bitmapData.Stride);
                        }
                   
                        var fStream = new System.IO.FileStream(savePath, System.IO.FileMode.Create);
                        System.Windows.Media.Imaging.JpegBitmapEncoder encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
                        // The WPF JPEG encoder accepts a QualityLevel from 1 to 100, so a stored
                        // quality of 0 is raised to 1 here; the GDI+ path above passes 0
                        // unchanged.
                        encoder.QualityLevel = FileFormatForm.GetJPEG_Quality() == 0 ? 1 : (int)FileFormatForm.GetJPEG_Quality();
                        encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(rotateBitmapSource));
                        encoder.Save(fStream);
                        fStream.Close();
                    }
                }
                else
                    rotateImage.Save(savePath, System.Drawing.Imaging.ImageFormat.Bmp);
                // Disposal runs only on the success path; the forced collection and the wait for
                // finalizers follow before true is returned, so this call blocks until pending
                // finalizers finish.
                rotateImage.Dispose();
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                return true;
            }
            catch
            {
                // Every failure, from encoder lookup to file access, is reported only through this
                // false result.
                return false;
            }
        }

        /// <summary>
        /// Resets filename suffix data and some flag.
        /// Prevents all*.* from uncorrectly handling suffix counting.
        /// </summary>
        public void ResetFileNameFormSetting()
        {
            // Always puts the step back to 1 first, so a doubled step set by
            // SetFileNamingSuffixStep does not carry into the next scan.
            FileNamingForm.SuffixStep = 1;
            if (scanType == SCAN_TYPE.SWDUPLEX)
            {
                // The naming method index comes from saved settings and is paired with
                // currentSuffix, which starts at 1.
                FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, currentSuffix);
                FileNamingForm.ResetABString();
                UpdateFileNamingControls();
            }
            // Show how many blank pages were removed.
            ShowRemoveBlankPageCountsMessage();

        }

        /// <summary>
        /// Use this before you apply filenaming and saving files.
        /// Adjust step between suffix per scan.
        /// </summary>
        private void SetFileNamingSuffixStep()
        {
            // With a multi-page format in software duplex mode the suffix advances by 2 per scan
            // instead of 1.
            bool isMultiPage = (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP) || (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP);
            // Worked cases: multi-page PDF with the soft duplex scan mode gives a step of 2; the
            // same mode with a single-page format, or multi-page TIFF with any other mode, gives
            // 1.
            bool isSoftDuplex = Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.SOFT_DUPLEX_SCAN;
            if (isMultiPage && isSoftDuplex)
                FileNamingForm.SuffixStep = 2;
            else
                FileNamingForm.SuffixStep = 1;
        }

        /// <summary>
        /// Shows the blank page removal information.
        /// </summary>
        private void ShowRemoveBlankPageCountsMessage()
        {
            // The count is shown only when at least one page was dropped, but it is cleared below
            // in every case, so the next batch counts from zero.
            if (iBlankPageCounts > 0)
                System.Windows.Forms.MessageBox.Show(MDLocalize.GetString("Msg_BlankPageCompleted") + Environment.NewLine + Environment.NewLine + 
                                                     MDLocalize.GetString("Msg_BlankPageCount") + iBlankPageCounts.ToString(),
                                                     MDUtilities.twainAPName, System.Windows.Forms.MessageBoxButtons.OK);
            iBlankPageCounts = 0;
        }

        #region Esc to exit scanning

        private void mainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Log.Write("mainForm_KeyDown : e.KeyCode == Keys.Escape");
                // Only raises a flag for the scanning code to read; the key press is suppressed so
                // no other control receives it.
                isEscapePress = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                // Space and Return both start a scan through the scan button's handler with a null
                // sender and null arguments, so that handler must not depend on either; these
                // presses are not suppressed.
                scanButton_ButtonClick(null, null);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                scanButton_ButtonClick(null, null);
            }
        }

        #endregion

        private void cloudButton_Click(object sender, System.EventArgs e)
        {
            // Nothing happens unless the dialog returns OK.
            DialogResult res = CloudForm.ShowDialog(this);

            if (res == DialogResult.OK)
            {
                // Checked thumbnails are gathered in list order on the UI thread before the worker
                // starts, so the worker never enumerates the list view itself.
                var cloudItemsArray = new System.Collections.ArrayList();

                for (int i = 0; i < jThumbnailView.Items.Count; i++)
                {
                    System.Windows.Forms.ListViewItem item = jThumbnailView.Items[i];

                    if (item.Checked)
                    {
                        cloudItemsArray.Add(item);
                    }
                }

                // A new Thread is a foreground thread by default, so the process stays alive until
                // the copy loop ends; nothing here waits for it.
                System.Threading.Thread processThread = new System.Threading.Thread(() => cloudTask(cloudItemsArray));
                processThread.Start();
            }
        }

        /// <summary>
        /// Runs on a background thread: the files are copied there, and the thumbnail image lists
        /// and the list view are changed on the UI thread.
        /// </summary>
        private void cloudTask(System.Collections.ArrayList cloudItemsArray)
        {
            foreach (System.Windows.Forms.ListViewItem item in cloudItemsArray)
            {
                // Each item's Tag holds its source file path; the copy keeps the file name and
                // places it in the cloud form's save location.
                string sourcePath = item.Tag.ToString();
                string destPath = System.IO.Path.Combine(CloudForm.SaveLocationPath, System.IO.Path.GetFileName(sourcePath));

                try
                {
                    // Overwrite is false, so if a file of that name already exists the copy
                    // throws, the error is shown, and the loop moves on to the next item without
                    // drawing an overlay.
                    System.IO.File.Copy(sourcePath, destPath, false);

                    // Invoke runs the overlay drawing on the UI thread and blocks this worker
                    // until it finishes, so items are marked one at a time in copy order.
                    Invoke(new MethodInvoker(() =>
                    {
                        System.Drawing.Image overlayImage = Properties.Resources.Cloud;

                        // The thumbnail for an item is read at its list index plus one in both
                        // image lists; the icon is drawn at (1,1), 22 pixels square on the large
                        // image and 16 on the small one.
                        System.Drawing.Image largeThumbnail = jThumbnailView.LargeImageList.Images[item.Index + 1];
                        System.Drawing.Graphics largeGraphicsObject = System.Drawing.Graphics.FromImage(largeThumbnail);
                        largeGraphicsObject.DrawImage(overlayImage, 1, 1, 22, 22);
                        largeGraphicsObject.Dispose();
                        // Assigning the drawn image back makes the image list hold the overlaid
                        // version.
                        jThumbnailView.LargeImageList.Images[item.Index + 1] = largeThumbnail;

                        System.Drawing.Image smallThumbnail = jThumbnailView.SmallImageList.Images[item.Index + 1];
                        System.Drawing.Graphics smallGraphicsObject = System.Drawing.Graphics.FromImage(smallThumbnail);
                        smallGraphicsObject.DrawImage(overlayImage, 1, 1, 16, 16);
                        smallGraphicsObject.Dispose();
                        jThumbnailView.SmallImageList.Images[item.Index + 1] = smallThumbnail;

                        jThumbnailView.Refresh();
                    }));
                }
                catch (Exception ex)
                {
                    // Errors are reported per item, so one failed copy does not stop the rest.
                    System.Windows.Forms.MessageBox.Show(ex.Message, MDUtilities.twainAPName);
                }
            }
        }

        #region TTS
        private void TTSButton_Click(object sender, System.EventArgs e)
        {
            DialogResult res = TTSForm.ShowDialog(this);

            if (res == DialogResult.OK)
            {
                string filePath = string.Empty;

                // Walks the list from the end and stops at the first checked item, so only the
                // last checked page is read aloud; with nothing checked, filePath stays empty and
                // the not-found message below is shown.
                for (int i = jThumbnailView.Items.Count - 1; i >= 0; i--)
                {
                    System.Windows.Forms.ListViewItem item = jThumbnailView.Items[i];

                    if (item.Checked)
                    {
                        filePath = item.Tag.ToString();
                        break;
                    }
                }

                if (!System.IO.File.Exists(filePath))
                {
                    MessageBox.Show(null, string.Format(MDLocalize.GetString("Msg_FileNotFound"), filePath), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // ttsTask runs directly on the UI thread, so the form stays busy until OCR, the
                // speech window call and the file deletion have all finished.
                ttsTask(filePath);
            }
        }

        /// <summary>
        /// The OCR export is expected at the image path with a .txt extension; the speech window is
        /// opened on that text file, and the file is deleted afterwards.
        /// </summary>
        private void ttsTask(string filePath)
        {
            ProgressBarForm progressbar = new ProgressBarForm(this);
            // Display message
            progressbar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Initializing"));

            //Load OCR engine
            OCRProcessor myOCR = new OCRProcessor(OCR_PROFILE_TYPE.DOCUMENT);

            // Display progress
            progressbar.ShowProgress(10);

            // Set delegate function which responding to indicating progress progressbar
            myOCR.StepChangedEvent += new OCRProcessor.StepChangedEventHandler(progressbar.ShowMessage);

            //Prepare batch parameters
            progressbar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Preparing"));
            ProcessingSettings pSettings = new ProcessingSettings();
            // The OCR result is exported as Unicode text with UTF-16 encoding.
            pSettings.FileFormat = FREngine.FileExportFormatEnum.FEF_TextUnicodeDefaults;
            FREngine.TextExportParams textExportParams = myOCR.engineLoader.Engine.CreateTextExportParams();
            textExportParams.EncodingType = FREngine.TextEncodingTypeEnum.TET_UTF16;
            pSettings.ExportParams = textExportParams;

            //OCR Language Setting
            FREngine.LanguageDatabase languageDatabase = myOCR.engineLoader.Engine.CreateLanguageDatabase();
            // The language chosen in the TTS dialog is mapped to an OCR language name and turned
            // into a compound text language for recognition.
            string ocr_lang = GetOCRLanguageName(TTSForm.GetLanguage());
            pSettings.textLanguage = languageDatabase.CreateCompoundTextLanguage(ocr_lang);


            // Export goes to the image's own folder, which is where the .txt path below is looked
            // for.
            pSettings.ExportDirectory = System.IO.Path.GetDirectoryName(filePath);

            //Add image file path
            System.Collections.Generic.List<string> fileNameList = new System.Collections.Generic.List<string>();
            fileNameList.Add(filePath);
            if (fileNameList.Count > 0)
            {
                pSettings.OCRImagePathList = fileNameList;
                progressbar.ShowProgress(15);
                // The progress form is passed in so batch processing can report its own progress
                // after the 10 and 15 set here.
                myOCR.batchProcessing(pSettings, progressbar);
                progressbar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Complete"));
            }
            else
            {
                using(new CenterDialog(this))
                MessageBox.Show(this, MDLocalize.GetString("Msg_AtLeastSelectOneOCR"),
                    MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //Unload OCR
            myOCR.unloadEngine();
            myOCR = null;

            // Close progressbar
            progressbar.EndProgress();

            #region 啟動 TTS 語音辨識介面
            //Start the UI wbich play the voice of above OCR result
            uint key = GetTickCount();
            // ChangeExtension swaps only the extension, so "scan\page1.jpg" becomes
            // "scan\page1.txt".
            string path = System.IO.Path.ChangeExtension(filePath, "txt");
            try
            {
                // Exceptions from the native call, such as a missing DLL or entry point, are shown
                // in a message box and the method carries on.
                OpenTTSUI(key, Properties.Settings.Default.TTS_IsAutoSpeech, path);
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion

            #region 刪除 TTS 語音辨識檔
            // The text file is deleted once the native call returns or throws; File.Delete does
            // not throw when the file is absent.
            System.IO.File.Delete(path);
            #endregion
        }
        #endregion

        /// <summary>
        /// Reads a capability through the MiiGet call and returns its whole part; 0 comes back when
        /// the call fails or the value is not a single-value container, so a real 0 cannot be told
        /// apart from failure.
        /// </summary>
        private short MiiGetCapabilityOneValue(NTwain.Data.CapabilityId capID)
        {
            short retValue = 0;
            using (NTwain.Data.TWCapability cap = new NTwain.Data.TWCapability(capID))
            {
                var ret = ntwain.CurrentSource.DGControl.Capability.MiiGet(cap);

                if (ret == NTwain.Data.ReturnCode.Success)
                {
                    var capRead = NTwain.CapabilityReader.ReadValue(cap);

                    if (capRead.ContainerType == NTwain.Data.ContainerType.OneValue)
                    {
                        // Fix32 splits a value into whole and fraction parts, so a value of 1.5
                        // yields 1 and 300 yields 300.
                        retValue = capRead.OneValue.ConvertToFix32().Whole;
                    }
                }
            }
            return retValue;
        }


        /// <summary>
        /// Same reading pattern as the helper above, but through the standard GetCurrent operation,
        /// which asks for the capability's current value.
        /// </summary>
        private short GetCapabilityOneValue(NTwain.Data.CapabilityId capID)
        {
            short retValue = 0;
            using (NTwain.Data.TWCapability cap = new NTwain.Data.TWCapability(capID))
            {
                var ret = ntwain.CurrentSource.DGControl.Capability.GetCurrent(cap);

                if (ret == NTwain.Data.ReturnCode.Success)
                {
                    var capRead = NTwain.CapabilityReader.ReadValue(cap);

                    if (capRead.ContainerType == NTwain.Data.ContainerType.OneValue)
                    {
                        retValue = capRead.OneValue.ConvertToFix32().Whole;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Same pattern again through MiiGetCurrent; the three helpers differ only in the
        /// capability operation they call.
        /// </summary>
        private short MiiGetCurrentCapabilityOneValue(NTwain.Data.CapabilityId capID)
        {
            short retValue = 0;
            using (NTwain.Data.TWCapability cap = new NTwain.Data.TWCapability(capID))
            {
                var ret = ntwain.CurrentSource.DGControl.Capability.MiiGetCurrent(cap);

                if (ret == NTwain.Data.ReturnCode.Success)
                {
                    var capRead = NTwain.CapabilityReader.ReadValue(cap);

                    if (capRead.ContainerType == NTwain.Data.ContainerType.OneValue)
                    {
                        retValue = capRead.OneValue.ConvertToFix32().Whole;
                    }
                }
            }
            return retValue;
        }

        private void displayModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            displayModeToolStripMenuItem.Checked = !displayModeToolStripMenuItem.Checked;
            // Only the in-memory setting changes here; this handler makes no Save call.
            Properties.Settings.Default.MAIN_ScanRealTimeDisplay = displayModeToolStripMenuItem.Checked;
        }

        private void HallSensorMenuItem_Click(object sender, EventArgs e)
        {
            HallSensorMenuItem.Checked = !HallSensorMenuItem.Checked;
            if (HallSensorMenuItem.Checked)
            {
                // MAIN_ScanAdvanced holds 3 for the hall sensor, 4 for the auto cover sensor and 0
                // when neither is on; turning one on clears repeat scan, auto scan and the other
                // sensor item, so at most one advanced mode is checked.
                Properties.Settings.Default.MAIN_ScanAdvanced = 3;
                repeatScanMenuItem.Checked = false;
                // The chained assignment sets both items to false.
                autoScanMenuItem.Checked = AutoCoverSensorMenuItem.Checked = false;
            }
            else
                Properties.Settings.Default.MAIN_ScanAdvanced = 0;
            // The scan-mode block of the status bar is refreshed after every toggle, on or off.
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }

        private void AutoCoverSensorMenuItem_Click(object sender, EventArgs e)
        {
            AutoCoverSensorMenuItem.Checked = !AutoCoverSensorMenuItem.Checked;
            if (AutoCoverSensorMenuItem.Checked)
            {
                // Mirrors the hall sensor handler with the value 4.
                Properties.Settings.Default.MAIN_ScanAdvanced = 4;
                repeatScanMenuItem.Checked = false;
                autoScanMenuItem.Checked = HallSensorMenuItem.Checked = false;
            }
            else
                Properties.Settings.Default.MAIN_ScanAdvanced = 0;
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }
    }
}
