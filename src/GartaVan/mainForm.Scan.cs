using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media.Imaging;

using NTwain;
using NTwain.Data;

using GartaVan.Properties;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        // The progress window of the job mWorker runs; the worker reports to it through ProgressChanged.
        private ProgressBarForm processingProgress = null;

        #region Scan
        /// <summary>
        /// The start of every scan: the scan button, Space/Enter, the button launch and the
        /// scanner's button message. It reads only the settings and the menus, never its arguments.
        /// </summary>
        private void scanButton_ButtonClick(object sender, EventArgs e)
        {
            Log.Write("scanButton_ButtonClick Start");
            // A press while a pass or its dialog is still running is ignored.
            if (!scanButton.Enabled || ntwain == null || ntwain.State != 4)
            {
                Log.Write("scanButton_ButtonClick End (scanner busy)");
                return;
            }
            if (!MDUtilities.CheckHDDAvailableFreeSpace(locationComboBox.Text))
            {
                Log.Write("scanButton_ButtonClick End (not enough free space)");
                MessageBox.Show(MDLocalize.GetString("Msg_DiskSpaceNotEnough"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                {
                    CleanupTwain();
                    Application.Exit();
                }
                return;
            }

            // A new scan is never the end of a setup session, and starts with a fresh pass state.
            bScanSetup = false;
            isScanDone = false;
            isEscapePress = false;
            _stopScan = false;
            isRepeatOrAutoScanCompleted = false;
            iBlankPageCounts = 0;
            wPreviousPageBlankCount = 0;
            isFront = true;
            isOddPage = true;
            if (utilitySettingForm != null)
            {
                utilitySettingForm.Dispose();
                utilitySettingForm = null;
            }

            FILE_FORMAT format = (FILE_FORMAT)Settings.Default.MAIN_FileFormatIndex;
            bool isMultipages = format == FILE_FORMAT.PDFMP || format == FILE_FORMAT.TIFFMP;
            FILENAMINGMETHOD method = (FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex;
            SetFileNamingSuffixStep();
            currentSuffix = FileNamingForm.GetMethodCurrentSuffix(method);
            // The pages of one multi-page file are saved one by one before they are joined, so a
            // date or text name needs a number for this run; postProcessMPTO takes it off again.
            if (isMultipages && method == FILENAMINGMETHOD.DATESUFFIX && !Settings.Default.FILENAMING_DATE_bAddSuffix)
            {
                Settings.Default.FILENAMING_DATE_bAddSuffix = true;
                isModifyDateAddSuffix = true;
            }
            else if (isMultipages && method == FILENAMINGMETHOD.TEXTSUFFIX && !Settings.Default.FILENAMING_TEXT_bAddSuffix)
            {
                Settings.Default.FILENAMING_TEXT_bAddSuffix = true;
                isModifyTextAddSuffix = true;
            }
            UpdateFileNamingControls();
            SaveUISettingsToFile(btnArgs2);

            // The scan mode capability follows the checked advanced item, as in scan setup: 1 auto,
            // 2 hall sensor, 3 cover sensor, 0 none.
            int autoscanIndex = 0;
            if (autoScanMenuItem.Enabled && autoScanMenuItem.Checked)
                autoscanIndex = 1;
            else if (HallSensorMenuItem.Enabled && HallSensorMenuItem.Checked)
                autoscanIndex = 2;
            else if (AutoCoverSensorMenuItem.Enabled && AutoCoverSensorMenuItem.Checked)
                autoscanIndex = 3;
            TWOneValue autoScanVal = new TWOneValue();
            autoScanVal.Item = Convert.ToUInt32(autoscanIndex);
            autoScanVal.ItemType = ItemType.UInt8;
            using (TWCapability autoScan = new TWCapability((CapabilityId)TWSS_EX.AUTOSCAN, autoScanVal))
                ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(autoScan);

            enabledUI(false);
            SCAN_MODE mode = (SCAN_MODE)Settings.Default.MAIN_ScanModeIndex;
            int advanced = Settings.Default.MAIN_ScanAdvanced;
            if (mode == SCAN_MODE.BOOK_SCAN)
            {
                // Repeat and auto book passes are started by repeatScanTimer while the book dialog is open.
                if (advanced == (int)SCANADVANCED.REPEAT)
                    scanType = SCAN_TYPE.BOOK_REPEAT;
                else if (advanced == (int)SCANADVANCED.NONE)
                    scanType = SCAN_TYPE.BOOK_MANUAL;
                else
                    scanType = SCAN_TYPE.BOOK_AUTO;
                if (scanType == SCAN_TYPE.BOOK_AUTO)
                    enableAutoPaperSensor(true);
                if (scanType != SCAN_TYPE.BOOK_MANUAL)
                    startRepeatScanTimer();
                // No pass runs before the dialog opens; the first tick or its scan button starts one.
                isScanDone = true;
                BookScan(scanType);
            }
            else if (mode == SCAN_MODE.SOFT_DUPLEX_SCAN)
            {
                scanType = isMultipages ? SCAN_TYPE.SWDUPLEX_MPTO : SCAN_TYPE.SWDUPLEX;
                softDuplexScanHandle();
            }
            else if (advanced != (int)SCANADVANCED.NONE)
            {
                // Repeat, auto and the sensors: the first pass starts now, repeatScanTimer starts
                // the next ones until Stop closes the dialog.
                scanType = advanced == (int)SCANADVANCED.REPEAT ? SCAN_TYPE.REPEAT : SCAN_TYPE.AUTO;
                utilitySettingForm = new UtilityForm(this, scanType);
                startScanPass(mode);
                startRepeatScanTimer();
                if (utilitySettingForm.ShowDialog(this) == DialogResult.OK)
                    isRepeatOrAutoScanCompleted = true;
            }
            else if (isMultipages)
            {
                // The Continue/Done dialog is shown after each pass by SourceDisabled.
                scanType = mode == SCAN_MODE.CARD_SCAN ? SCAN_TYPE.CARD_MPTO : SCAN_TYPE.NORMAL_MPTO;
                if (format == FILE_FORMAT.TIFFMP)
                    tiffMPTOHandle();
                else
                    pdfMPTOHandle();
                startScanPass(mode);
            }
            else
            {
                scanType = SCAN_TYPE.NORMAL;
                // A button OCR job saved as one file asks Continue/Done after each pass.
                if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN && (FunctionTypes)gButtonSetting.wFunction == FunctionTypes.OCR && gButtonSetting.stOCRSetting.bSaveasOneFile)
                    utilitySettingForm = new UtilityForm(this, SCAN_TYPE.NONE);
                startScanPass(mode);
            }
            Log.Write("scanButton_ButtonClick End");
        }

        private void startScanPass(SCAN_MODE mode)
        {
            if (mode == SCAN_MODE.CARD_SCAN)
                CardScanHandle();
            else
                normalScanHandle();
        }

        // The repeat intervals in seconds, by MAIN_RepeatScanIndex (REPEATSCAN order).
        private static readonly int[] repeatScanSeconds = { 1, 2, 3, 4, 5, 10, 15, 20, 30 };

        /// <summary>
        /// Starts repeatScanTimer at the chosen repeat interval (1, 2, 3, 4, 5, 10, 15, 20 or 30 s
        /// for MAIN_RepeatScanIndex 0 to 8), or every second for the auto modes.
        /// </summary>
        private void startRepeatScanTimer()
        {
            if (repeatScanTimer == null)
                return;
            int index = Settings.Default.MAIN_RepeatScanIndex;
            bool isRepeat = scanType == SCAN_TYPE.REPEAT || scanType == SCAN_TYPE.BOOK_REPEAT;
            repeatScanTimer.Stop();
            repeatScanTimer.Interval = isRepeat && index >= 0 && index < repeatScanSeconds.Length ? repeatScanSeconds[index] * 1000 : 1000;
            repeatScanTimer.Start();
        }
        #endregion

        #region Page transfer
        /// <summary>
        /// One transferred page: saved under the next name of the naming form, queued for its
        /// post-processing and listed with its thumbnail. NativeData is freed when this returns,
        /// so everything that reads the DIB (the FIO writer) happens here.
        /// </summary>
        private void NTwainDataTransferred(object sender, DataTransferredEventArgs e)
        {
            Log.Write("NTwainDataTransferred Start");
            // Escape only sets a flag; TransferReady then cancels the rest of the batch.
            if (isEscapePress)
                _stopScan = true;
            if (e.NativeData == IntPtr.Zero)
            {
                Log.Write("NTwainDataTransferred End (no data)");
                return;
            }
            // Blank pages of the earlier passes have been counted into the names by now.
            wPreviousPageBlankCount = (ushort)iBlankPageCounts;

            FILE_FORMAT format = (FILE_FORMAT)Settings.Default.MAIN_FileFormatIndex;
            // Multi-page TIFF, and multi-page PDF from the two soft duplex passes, are put in name
            // order through sortFileList; other multi-page PDF pages go through imagesQueue.
            bool useSortList = format == FILE_FORMAT.TIFFMP || (format == FILE_FORMAT.PDFMP && scanType == SCAN_TYPE.SWDUPLEX_MPTO);
            bool isFirstPage = format == FILE_FORMAT.TIFFMP || format == FILE_FORMAT.PDFMP ? (useSortList ? sortFileList.Count == 0 : imagesQueue.Count == 0) : true;

            PostScanThreadParam param = new PostScanThreadParam();
            param.dibImage = e.NativeData;
            param.image = new Bitmap(e.GetNativeImageStream());
            // The resolution comes from the DIB header (pixels per metre), which the BMP loader may skip.
            int xPelsPerMeter = Marshal.ReadInt32(e.NativeData, 24);
            int yPelsPerMeter = Marshal.ReadInt32(e.NativeData, 28);
            if (xPelsPerMeter > 0 && yPelsPerMeter > 0)
                param.image.SetResolution(xPelsPerMeter * 0.0254f, yPelsPerMeter * 0.0254f);

            // The folders are written with backslashes; the image writers get the path with this
            // system's separator (the same path on Windows).
            string fileName = GetCurrentFileName(true, true);
            GetNextFileName(true, true);
            param.saveFilePath = (locationComboBox.Text + Path.DirectorySeparatorChar + fileName + fileExtension).Replace('\\', Path.DirectorySeparatorChar);
            MDUtilities.CheckAndCreateDirectory(Path.GetDirectoryName(param.saveFilePath));

            // Only the first page of a multi-page file gets an item; its path becomes the file's.
            Bitmap thumbnail = null;
            Image preview = null;
            string previewPath = null;
            if (isFirstPage || Settings.Default.MAIN_ScanRealTimeDisplay)
            {
                Point previewSize = MDUtilities.CalculateThumbNailWidthHeight(param.image.Width, param.image.Height, false);
                preview = param.image.GetThumbnailImage(previewSize.X, previewSize.Y, null, IntPtr.Zero);
            }
            if (isFirstPage && jThumbnailView.Items.Count < maxiconNumOfListView)
            {
                Point thumbNailSize = MDUtilities.CalculateThumbNailWidthHeight(param.image.Width, param.image.Height, true);
                thumbnail = (Bitmap)param.image.GetThumbnailImage(thumbNailSize.X, thumbNailSize.Y, null, IntPtr.Zero);
            }

            if (format == FILE_FORMAT.FASTJPEG)
            {
                writeFIO((int)FIO_FMT.FIO_FMT_JPG, (int)FIO_ATTR.FIO_ATTR_JPEG_COMPRESS_QUANT, (int)FileFormatForm.GetJPEG_Quality(), param.saveFilePath, new IntPtr[] { param.dibImage });
                param.image.Dispose();
            }
            else
                saveImage(param);

            // A barcode name is resolved from the saved page, which then moves to that name.
            if (param.saveFilePath.Contains(MDUtilities.barcodeFileName))
            {
                OCRProcessor barcodeProcessor = new OCRProcessor(OCR_PROFILE_TYPE.BARCODE);
                string barcodePath = barcodeProcessor.barcodeProcessing(param.saveFilePath, param.saveFilePath);
                barcodeProcessor.unloadEngine();
                if (!barcodePath.Equals(param.saveFilePath))
                {
                    MDUtilities.CheckAndCreateDirectory(Path.GetDirectoryName(barcodePath));
                    File.Move(param.saveFilePath, barcodePath);
                    param.saveFilePath = barcodePath;
                }
            }
            // The preview is kept under the page's final name (a barcode name is known only now).
            if (thumbnail != null)
            {
                previewPath = (Path.Combine(MDUtilities.DefaultBackupDirectory, Path.GetFileNameWithoutExtension(param.saveFilePath)) + ".jpg").Replace('\\', Path.DirectorySeparatorChar);
                preview.Save(previewPath, ImageFormat.Jpeg);
            }
            MDUtilities.fileSizeToCheck = new FileInfo(param.saveFilePath).Length;

            if (useSortList)
                sortFileList[param.saveFilePath] = MDUtilities.fileSizeToCheck;
            else if (format == FILE_FORMAT.PDF || format == FILE_FORMAT.PDFMP || format == FILE_FORMAT.JPEG2K)
                imagesQueue.Enqueue(param.saveFilePath);

            numberOfTotalPages++;
            if (thumbnail != null)
            {
                // A file saved again under the same name replaces its old item.
                removeFileFromThumbnailView(param.saveFilePath);
                List<bool> checkedItems = new List<bool>();
                foreach (ListViewItem item in jThumbnailView.Items)
                    checkedItems.Add(item.Checked);
                fileList.Add(param.saveFilePath);
                thumbnailList.Add(thumbnail);
                previewFileList.Add(previewPath);
                numberOfListViewTotalPages++;
                jThumbnailView.ReLoadItems(fileList.ToArray(), thumbnailList);
                for (int i = 0; i < checkedItems.Count && i < jThumbnailView.Items.Count; i++)
                    jThumbnailView.Items[i].Checked = checkedItems[i];
                jThumbnailView.Items[jThumbnailView.Items.Count - 1].EnsureVisible();
            }
            if (Settings.Default.MAIN_ScanRealTimeDisplay && preview != null)
                imageViewPictureBox.Image = preview;
            else if (preview != null)
                preview.Dispose();
            updateNumberOfSelectedPages();
            updateNumberOfSelectedAndTotalPages();

            if (Settings.Default.SCANNER_bDuplex)
                isFront = !isFront;
            if (Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.BOOK_SCAN)
                isOddPage = !isOddPage;

            // A full disk stops the batch after this page.
            if (!MDUtilities.CheckHDDAvailableFreeSpace(locationComboBox.Text))
            {
                _stopScan = true;
                MessageBox.Show(MDLocalize.GetString("Msg_DiskSpaceNotEnough"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Log.Write("NTwainDataTransferred End");
        }

        /// <summary>
        /// Writes the DIBs as one file through the FIO writer: one page each, in order.
        /// </summary>
        private bool writeFIO(int fioFormat, int valueType, int value, string path, IntPtr[] dibs)
        {
            IntPtr fio = FIOCreate(fioFormat, IntPtr.Zero);
            if (fio == IntPtr.Zero)
            {
                Log.Write("writeFIO : Create FIO failure.");
                return false;
            }
            bool ok = FIOBeginWrite(fio, path) == 1;
            FIOSetValueInt32(fio, valueType, value);
            foreach (IntPtr dib in dibs)
                ok = ok && FIODoWrite(fio, dib) == 1;
            ok = FIOEndWrite(fio) == 1 && ok;
            FIORelease(fio);
            if (!ok)
                Log.Write(string.Format("writeFIO : {0} write failure.", path));
            return ok;
        }
        #endregion

        #region File format
        /// <summary>
        /// The eight format items, in FILE_FORMAT order. A sender that is none of them (the button
        /// launch passes null for an unknown format) changes nothing.
        /// </summary>
        private void fileFormat_SelectedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem[] items = { bmpMenuItem, jpegMenuItem, jpeg2KMenuItem, pdfMenuItem, pdfMultiplePagesMenuItem, tiffMenuItem, tiffMultiplePagesMenuItem, fastjpegMenuItem };
            string[] extensions = { ".bmp", ".jpg", ".jp2", ".pdf", ".pdf", ".tif", ".tif", ".jpg" };
            int index = Array.IndexOf(items, sender);
            if (index < 0)
                return;

            foreach (ToolStripMenuItem item in items)
                item.Checked = item == sender;
            Settings.Default.MAIN_FileFormatIndex = index;
            fileExtension = extensions[index];
            // PDF pages are saved as TIFF and JPEG 2000 pages as JPEG before they are converted.
            switch ((FILE_FORMAT)index)
            {
                case FILE_FORMAT.BMP:
                    imageCodecInfo = GetEncoder(ImageFormat.Bmp);
                    break;
                case FILE_FORMAT.JPEG:
                case FILE_FORMAT.JPEG2K:
                case FILE_FORMAT.FASTJPEG:
                    imageCodecInfo = GetEncoder(ImageFormat.Jpeg);
                    break;
                default:
                    imageCodecInfo = GetEncoder(ImageFormat.Tiff);
                    break;
            }
            // The device compresses to JPEG itself only for fast JPEG.
            if (ntwain != null && ntwain.State == 4 && MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_JPEG) == 1)
            {
                TWOneValue value = new TWOneValue();
                value.Item = Convert.ToUInt32(index == (int)FILE_FORMAT.FASTJPEG);
                value.ItemType = ItemType.Bool;
                using (TWCapability twCapability = new TWCapability(MICapability.ICAP_FASTJPEGENABLE, value))
                    ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twCapability);
            }
            UpdateStatus(STATUSBLOCK.FILEFORMAT);
            // The next file name on the status bar carries the format's extension.
            UpdateStatus(STATUSBLOCK.FILENAME);
        }
        #endregion

        #region Post-scan processing
        /// <summary>
        /// Converts the queued single pages: PDF pages (saved as TIFF) are exported as PDF and
        /// JPEG 2000 pages (saved as JPEG) are re-encoded, each in place.
        /// </summary>
        private void imageProcessing()
        {
            Log.Write("imageProcessing Start");
            string[] files = new string[imagesQueue.Count];
            imagesQueue.CopyTo(files, 0);
            imagesQueue.Clear();
            runPostScanJob(files);
            Log.Write("imageProcessing End");
        }

        /// <summary>
        /// Joins the pages of one multi-page PDF into the first page's file: the soft duplex pages
        /// of sortFileList in name order, otherwise imagesQueue in scan order. The OCR processor
        /// drives the progress window itself, so this runs on the UI thread.
        /// </summary>
        public void pdfMultipagesProcessing()
        {
            Log.Write("pdfMultipagesProcessing Start");
            if (imagesQueue.Count == 0 && sortFileList.Count == 0)
                return;
            enabledUI(false);
            ProgressBarForm progress = new ProgressBarForm(this);
            progress.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Initializing"));
            OCRProcessor processor = createImageProcessor();
            progress.ShowProgress(15);
            try
            {
                if (sortFileList.Count > 0)
                    processor.imageProcessing(sortFileList, progress);
                else
                    processor.imageProcessing(imagesQueue, progress);
                progress.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Complete"));
            }
            catch (Exception exc)
            {
                Log.Write(string.Format("pdfMultipagesProcessing fail, ex.Message = {0}", exc.Message));
                MessageBox.Show(exc.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            processor.unloadEngine();
            imagesQueue.Clear();
            sortFileList.Clear();
            progress.EndProgress();
            enabledUI(true);
            Log.Write("pdfMultipagesProcessing End");
        }

        /// <summary>
        /// Writes the pages of sortFileList, in name order, as one TIFF over the first page's
        /// file, and deletes the other pages.
        /// </summary>
        public void tiffMultipagesProcessing()
        {
            Log.Write("tiffMultipagesProcessing Start");
            SortedList<string, long> pages = new SortedList<string, long>(sortFileList);
            sortFileList.Clear();
            if (pages.Count > 0)
                runPostScanJob(pages);
            Log.Write("tiffMultipagesProcessing End");
        }

        private OCRProcessor createImageProcessor()
        {
            OCRProcessor processor = new OCRProcessor(OCR_PROFILE_TYPE.DOCUMENT);
            processor.JpegQuality = FileFormatForm.GetPDF_JPEGQuality();
            processor.compression = FileFormatForm.GetPDF_Compression();
            processor.bitDepth = Settings.Default.SCANNER_nBitDepth;
            processor.PDF_EncryptionState = FileFormatForm.PDF_ImageEncryptionState;
            processor.PDF_EncryptionPassword = FileFormatForm.PDF_EncryptionPassword;
            return processor;
        }

        /// <summary>
        /// Runs one job on mWorker (a string[] of single pages, or the SortedList of a multi-page
        /// TIFF) and waits for it, keeping the windows painted: the callers go on with the
        /// finished files (MPTO post-processing, the button launch's exit).
        /// </summary>
        private void runPostScanJob(object pages)
        {
            if (mWorker.IsBusy)
            {
                Log.Write("runPostScanJob : worker busy");
                return;
            }
            enabledUI(false);
            processingProgress = new ProgressBarForm(this);
            processingProgress.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Initializing"));
            object[] job = { pages, pages is string[] ? createImageProcessor() : null };
            mWorker.RunWorkerAsync(job);
            while (mWorker.IsBusy)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            object[] job = (object[])e.Argument;
            string[] files = job[0] as string[];
            if (files != null)
            {
                OCRProcessor processor = (OCRProcessor)job[1];
                try
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        worker.ReportProgress(15 + 85 * i / files.Length, MDLocalize.GetString("Msg_RecognizingPage") + (i + 1) + " / " + files.Length + "...");
                        processor.imageProcessing(files[i]);
                    }
                }
                finally
                {
                    processor.unloadEngine();
                }
            }
            else
            {
                SortedList<string, long> pages = (SortedList<string, long>)job[0];
                string target = pages.Keys[0];
                string tempPath = target + ".tmp";
                List<IntPtr> dibs = new List<IntPtr>();
                try
                {
                    for (int i = 0; i < pages.Count; i++)
                    {
                        worker.ReportProgress(15 + 70 * i / pages.Count, MDLocalize.GetString("Msg_RecognizingPage") + (i + 1) + " / " + pages.Count + "...");
                        using (Bitmap page = new Bitmap(new MemoryStream(File.ReadAllBytes(pages.Keys[i]))))
                            dibs.Add(bitmapToDib(page, Settings.Default.SCANNER_nBitDepth));
                    }
                    // Only LZW of the TIFF options has a FIO counterpart; the others are written uncompressed.
                    FIO_COMPRESSION compression = FileFormatForm.GetTIFF_Compression() == TiffCompressOption.Lzw ? FIO_COMPRESSION.FIO_COMPRESSION_LZW : FIO_COMPRESSION.FIO_COMPRESSION_NONE;
                    if (!writeFIO((int)FIO_FMT.FIO_FMT_TIF, (int)FIO_ATTR.FIO_ATTR_TIFF_COMPRESS_FMT, (int)compression, tempPath, dibs.ToArray()))
                        throw new IOException(tempPath);
                    foreach (string file in pages.Keys)
                        File.Delete(file);
                    File.Move(tempPath, target);
                }
                finally
                {
                    foreach (IntPtr dib in dibs)
                        Marshal.FreeHGlobal(dib);
                }
            }
            worker.ReportProgress(100, MDLocalize.GetString("Msg_OCRProgress_Complete"));
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (processingProgress == null)
                return;
            if (e.UserState is string)
                processingProgress.ShowMessage((string)e.UserState);
            processingProgress.ShowProgress(e.ProgressPercentage);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (processingProgress != null)
            {
                processingProgress.EndProgress();
                processingProgress = null;
            }
            if (e.Error != null)
            {
                Log.Write(string.Format("worker_RunWorkerCompleted : ex.Message = {0}", e.Error.Message));
                MessageBox.Show(e.Error.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            enabledUI(true);
        }

        /// <summary>
        /// A packed DIB (header, gray palette, bottom-up rows) of the page at 1, 8 or 24 bits, in
        /// unmanaged memory the caller frees with Marshal.FreeHGlobal.
        /// </summary>
        private static IntPtr bitmapToDib(Bitmap page, int bitDepth)
        {
            if (bitDepth != 1 && bitDepth != 8)
                bitDepth = 24;
            int width = page.Width, height = page.Height;
            int stride = (width * bitDepth + 31) / 32 * 4;
            int colors = bitDepth == 24 ? 0 : 1 << bitDepth;
            byte[] dib = new byte[40 + colors * 4 + stride * height];
            int[] header = { 40, width, height, 1 | (bitDepth << 16), 0, stride * height, (int)Math.Round(page.HorizontalResolution / 0.0254), (int)Math.Round(page.VerticalResolution / 0.0254), colors, 0 };
            Buffer.BlockCopy(header, 0, dib, 0, 40);
            for (int i = 0; i < colors; i++)
                dib[40 + i * 4] = dib[41 + i * 4] = dib[42 + i * 4] = (byte)(i * 255 / (colors - 1));

            using (Bitmap rgb = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                if (page.HorizontalResolution > 0 && page.VerticalResolution > 0)
                    rgb.SetResolution(page.HorizontalResolution, page.VerticalResolution);
                using (Graphics g = Graphics.FromImage(rgb))
                    g.DrawImage(page, 0, 0, width, height);
                BitmapData data = rgb.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] row = new byte[Math.Abs(data.Stride)];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
                    int to = 40 + colors * 4 + (height - 1 - y) * stride;
                    for (int x = 0; x < width; x++)
                    {
                        int gray = (row[x * 3 + 2] * 299 + row[x * 3 + 1] * 587 + row[x * 3] * 114) / 1000;
                        if (bitDepth == 24)
                            Buffer.BlockCopy(row, x * 3, dib, to + x * 3, 3);
                        else if (bitDepth == 8)
                            dib[to + x] = (byte)gray;
                        else if (gray >= 128)
                            dib[to + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                rgb.UnlockBits(data);
            }
            IntPtr native = Marshal.AllocHGlobal(dib.Length);
            Marshal.Copy(dib, 0, native, dib.Length);
            return native;
        }
        #endregion
    }
}
