using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Media;
using System.Security.Principal;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using NTwain;
using NTwain.Data;

using JaiControls;
using JaiLog;
using JaiImage;

using MiiLocalization;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region Rotate Bitmap And Save...
        /// <summary>
        /// Writes the bitmap in the format picked by the path's extension and disposes it only when
        /// the save succeeds. Any exception gives false and leaves the bitmap undisposed. The
        /// caller must not use the bitmap after a true result.
        /// </summary>
        private bool saveRotateImage(Bitmap rotateImage, string savePath)
        {
            try
            {
                bool isVerticalResolutionIsSwSpecial = rotateImage.Height / rotateImage.HorizontalResolution > 14f;
                float dpi = rotateImage.HorizontalResolution;
                ImageCodecInfo oneCodecInfo = null;
                EncoderParameters oneParams;
                EncoderParameter oneParam;
                Encoder encoder;

                BitmapData bmpData;
                int dataLength;
                byte[] rgbValues;

                // The extension match is exact and case-sensitive, so ".TIF", ".tiff" or ".jpeg"
                // fall through to the BMP branch.
                if (Path.GetExtension(savePath).Equals(".tif"))
                {
                    oneCodecInfo = GetEncoder(ImageFormat.Tiff);
                    if (rotateImage.PixelFormat == PixelFormat.Format24bppRgb)
                    {
                        oneParams = new EncoderParameters(1);
                        encoder = System.Drawing.Imaging.Encoder.Compression;
                        oneParam = null;
                        switch (FileFormatForm.GetTIFF_Compression())
                        {
                            case System.Windows.Media.Imaging.TiffCompressOption.None:
                                oneParam = new EncoderParameter(encoder, (long)EncoderValue.CompressionNone);
                                break;
                            case System.Windows.Media.Imaging.TiffCompressOption.Lzw:
                                oneParam = new EncoderParameter(encoder, (long)EncoderValue.CompressionLZW);
                                break;
                        }
                        oneParams.Param[0] = oneParam;
                        rotateImage.Save(savePath, oneCodecInfo, oneParams);
                    }
                    else
                    {
                        // For formats other than 24bpp the raw rows are copied out and re-encoded
                        // through WPF. The lock is released before the BitmapSource is built
                        // because the managed copy holds all the pixel data.
                        bmpData = rotateImage.LockBits(new Rectangle(0, 0, rotateImage.Width, rotateImage.Height), ImageLockMode.ReadWrite, rotateImage.PixelFormat);
                        // Stride includes row padding to a 4-byte boundary. For example, 2550
                        // pixels at 1bpp is 319 bytes per row, padded to a stride of 320, so
                        // dataLength is 320 times the height.
                        dataLength = bmpData.Stride * bmpData.Height;
                        rgbValues = new byte[dataLength];

                        System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, rgbValues, 0, dataLength);

                        rotateImage.UnlockBits(bmpData);
                        BitmapSource tSource = null;
                        // Only 1bpp maps to black and white. Every other non-24bpp format is read
                        // as 8-bit gray with one byte per pixel.
                        if (rotateImage.PixelFormat == PixelFormat.Format1bppIndexed)
                        {
                            tSource = BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution, System.Windows.Media.PixelFormats.BlackWhite, System.Windows.Media.Imaging.BitmapPalettes.BlackAndWhite, rgbValues, bmpData.Stride);
                        }
                        else
                        {
                            tSource = BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution, System.Windows.Media.PixelFormats.Gray8, System.Windows.Media.Imaging.BitmapPalettes.Gray256, rgbValues, bmpData.Stride);
                        }
                        FileStream fs = new FileStream(savePath, FileMode.Create);
                        System.Windows.Media.Imaging.TiffBitmapEncoder tiffEncoder = new System.Windows.Media.Imaging.TiffBitmapEncoder()
                        {
                            Compression = FileFormatForm.GetTIFF_Compression(),
                            Frames = { System.Windows.Media.Imaging.BitmapFrame.Create(tSource) }
                        };

                        tiffEncoder.Save(fs);
                        fs.Close();
                    }//end of else : pixel format is not 24 bpp
                }
                else if (Path.GetExtension(savePath).Equals(".jpg"))
                {
                    oneCodecInfo = GetEncoder(ImageFormat.Jpeg);
                    if (rotateImage.PixelFormat == PixelFormat.Format24bppRgb)
                    {
                        encoder = System.Drawing.Imaging.Encoder.Quality;
                        oneParams = new EncoderParameters(1);
                        EncoderParameter oneParam1 = new EncoderParameter(encoder, FileFormatForm.GetJPEG_Quality());
                        oneParams.Param[0] = oneParam1;
                        rotateImage.Save(savePath, oneCodecInfo, oneParams);
                    }
                    else
                    {
                        bmpData = rotateImage.LockBits(new Rectangle(0, 0, rotateImage.Width, rotateImage.Height), ImageLockMode.ReadWrite, rotateImage.PixelFormat);
                        dataLength = bmpData.Stride * bmpData.Height;
                        rgbValues = new byte[dataLength];

                        System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, rgbValues, 0, dataLength);

                        rotateImage.UnlockBits(bmpData);
                        BitmapSource tSource = null;
                        if (rotateImage.PixelFormat == PixelFormat.Format1bppIndexed)
                        {
                            tSource = BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution, System.Windows.Media.PixelFormats.BlackWhite, System.Windows.Media.Imaging.BitmapPalettes.BlackAndWhite, rgbValues, bmpData.Stride);
                        }
                        else
                        {
                            tSource = BitmapSource.Create(rotateImage.Width, rotateImage.Height, rotateImage.HorizontalResolution, rotateImage.VerticalResolution, System.Windows.Media.PixelFormats.Gray8, System.Windows.Media.Imaging.BitmapPalettes.Gray256, rgbValues, bmpData.Stride);
                        }

                        FileStream fs = new FileStream(savePath, FileMode.Create);
                        System.Windows.Media.Imaging.JpegBitmapEncoder jpgEncoder = new System.Windows.Media.Imaging.JpegBitmapEncoder()
                        {
                            QualityLevel = (int) FileFormatForm.GetJPEG_Quality()==0?1:(int) FileFormatForm.GetJPEG_Quality(),
                            Frames = { System.Windows.Media.Imaging.BitmapFrame.Create(tSource) }
                        };
                        jpgEncoder.Save(fs);
                        fs.Close();
                    }
                }
                else //when .bmp and others
                {
                    // Every extension other than ".tif" and ".jpg" is written as BMP, whatever the
                    // extension says.
                    rotateImage.Save(savePath, ImageFormat.Bmp);
                }

                rotateImage.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// The suffix step always returns to 1. Naming state is re-applied only for SWDUPLEX, and
        /// the blank-page report and reset run in every case.
        /// </summary>
        public void ResetFileNameFormSetting()
        {
            FileNamingForm.SuffixStep = 1;
            if (scanType == SCAN_TYPE.SWDUPLEX)
            {
                FileNamingForm.SetMethodCurrentSuffix((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex, currentSuffix);
                FileNamingForm.ResetABString();
                UpdateFileNamingControls();
            }
            ShowRemoveBlankPageCountsMessage();
        }

        /// <summary>
        /// Step 2 applies only when the file format index is 4 or 6 and the scan mode index is 3.
        /// Every other combination uses step 1.
        /// </summary>
        private void SetFileNamingSuffixStep()
        {
            bool isFileFormatTiffOrPdf = Properties.Settings.Default.MAIN_FileFormatIndex == 4 || Properties.Settings.Default.MAIN_FileFormatIndex == 6;
            bool isScanModeSeparated = Properties.Settings.Default.MAIN_ScanModeIndex == 3;
            if (isFileFormatTiffOrPdf && isScanModeSeparated)
                FileNamingForm.SuffixStep = 2;
            else
                FileNamingForm.SuffixStep = 1;
        }

        /// <summary>
        /// The counter is cleared even when nothing was shown, so each count is reported at most
        /// once.
        /// </summary>
        private void ShowRemoveBlankPageCountsMessage()
        {
            if (iBlankPageCounts > 0)
                MessageBox.Show(MDLocalize.GetString("Msg_BlankPageCompleted") + Environment.NewLine + Environment.NewLine + MDLocalize.GetString("Msg_BlankPageCount") + iBlankPageCounts.ToString(), MDUtilities.twainAPName, MessageBoxButtons.OK);
            iBlankPageCounts = 0;
        }

        /// <summary>
        /// Space and Return both start a scan with null sender and args, so scanButton_ButtonClick
        /// must not depend on them.
        /// </summary>
        private void mainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Log.Write("mainForm_KeyDown : e.KeyCode == Keys.Escape");
                isEscapePress = true;
                // Escape only raises a flag for the scan loop to read; suppressing the key stops
                // it from reaching other controls.
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Space)
            {
                scanButton_ButtonClick(null, null);
            }
            else if (e.KeyCode == Keys.Return)
            {
                scanButton_ButtonClick(null, null);
            }
        }

        #region Cloud Function...
        private void cloudButton_Click(object sender, EventArgs e)
        {
            DialogResult resudlt = CloudForm.ShowDialog(this);

            if (resudlt == DialogResult.OK)
            {
                //Copy select pdf file to cloud service folder
                ArrayList cloudItemsArray = new ArrayList();
                // Checked items are collected on the UI thread before the worker starts, so later
                // check changes do not affect this copy.
                for (int i = 0; i < this.jThumbnailView.Items.Count; i++)
                {
                    var item = jThumbnailView.Items[i];
                    if (item.Checked==true)
                    {
                        cloudItemsArray.Add(item);
                    }
                }

                Thread thread = new Thread(() => cloudTask(cloudItemsArray));
                thread.Start();

            }
        }
                    
        /// <summary>
        /// Each item is handled on its own. A failure shows a message and the loop moves on to the
        /// next file.
        /// </summary>
        private void cloudTask(ArrayList cloudItemsArray)
        {
            foreach (ListViewItem item in cloudItemsArray)
            {
                var filePath = item.Tag.ToString();
                string saveFilePath = Path.Combine(CloudForm.SaveLocationPath, Path.GetFileName(filePath));
                try
                {
                    // Overwrite is off, so a file with the same name already in the cloud folder
                    // throws and that item is skipped.
                    File.Copy(filePath, saveFilePath, false);

                    var cloudImageMap = Properties.Resources.Cloud;

                    //Display Cloud Icon on the top left
                    Image largeImage = jThumbnailView.LargeImageList.Images[item.Index + 1];
                    Graphics g1 = Graphics.FromImage(largeImage);
                    g1.DrawImage(cloudImageMap, 1, 1, 22, 22);
                    jThumbnailView.LargeImageList.Images[item.Index + 1] = largeImage;

                    Image smallImage = jThumbnailView.SmallImageList.Images[item.Index + 1];
                    Graphics g2 = Graphics.FromImage(smallImage);
                    g2.DrawImage(cloudImageMap, 1, 1, 16, 16);
                    jThumbnailView.SmallImageList.Images[item.Index + 1] = smallImage;

                    jThumbnailView.Refresh();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, MDUtilities.twainAPName);
                }
            }
        }
        #endregion

        #region TTS
        private void TTSButton_Click(object sender, EventArgs e)
        {
            DialogResult result = TTSForm.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                string filePath = string.Empty;
                // The loop scans from the end, so the last checked item wins. If nothing is
                // checked the path stays empty, File.Exists returns false, and the not-found
                // message shows an empty name.
                for (int i = this.jThumbnailView.Items.Count - 1; i >= 0; i--)
                {
                    var item = jThumbnailView.Items[i];
                    if(item.Checked == true)
                    {
                        filePath = item.Tag.ToString();
                        break;
                    }
                }

                if (!File.Exists(filePath))
                {
                    MessageBox.Show(null, string.Format(MDLocalize.GetString("Msg_FileNotFound"), filePath), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    ttsTask(filePath);
            }
        }

        /// <summary>
        /// Runs OCR on one image to a UTF-16 text file in the image's folder, opens the speech UI
        /// on that text, then deletes the text file.
        /// </summary>
        private void ttsTask(string filePath)
        {
            ProgressBarForm prgBar = new ProgressBarForm(this);

            prgBar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Initializing"));

            OCRProcessor _ocrProcessor = new OCRProcessor(OCR_PROFILE_TYPE.DOCUMENT);
            prgBar.ShowProgress(10);
            _ocrProcessor.StepChangedEvent += new OCRProcessor.StepChangedEventHandler(prgBar.ShowMessage);

            prgBar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Preparing"));

            ProcessingSettings odOCRSettings = new ProcessingSettings();
            odOCRSettings.FileFormat = FREngine.FileExportFormatEnum.FEF_TextUnicodeDefaults;
            FREngine.TextExportParams textExportParams = _ocrProcessor.engineLoader.Engine.CreateTextExportParams();
            textExportParams.EncodingType = FREngine.TextEncodingTypeEnum.TET_UTF16;
            odOCRSettings.ExportParams = textExportParams;

            FREngine.LanguageDatabase langDatabase = _ocrProcessor.engineLoader.Engine.CreateLanguageDatabase();
            string lang = null;
            OCR_LANGUAGES _language = TTSForm.GetLanguage();
            // CJK languages are paired with English for mixed text. C++ needs an explicit name
            // because the enum name is not a valid engine name. Every other enum name is passed to
            // the engine unchanged.
            switch (_language)
            {
                case OCR_LANGUAGES.ChinesePRC:
                    lang = "ChinesePRC,English";
                    break;
                case OCR_LANGUAGES.ChineseTaiwan:
                    lang = "ChineseTaiwan,English";
                    break;
                case OCR_LANGUAGES.Cplusplus:
                    lang = "C++";
                    break;
                case OCR_LANGUAGES.Japanese:
                    lang = "Japanese,English";
                    break;
                case OCR_LANGUAGES.Korean:
                    lang = "Korean,English";
                    break;
                default:
                    lang = _language.ToString();
                    break;
            }

            odOCRSettings.textLanguage = langDatabase.CreateCompoundTextLanguage(lang);
            odOCRSettings.ExportDirectory = Path.GetDirectoryName(filePath);

            List<string> ocrimagelists = new List<string>();
            ocrimagelists.Add(filePath);

            if (ocrimagelists.Count > 0)
            {
                odOCRSettings.OCRImagePathList = ocrimagelists;

                prgBar.ShowProgress(15);
                _ocrProcessor.batchProcessing(odOCRSettings, prgBar);
                prgBar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Complete"));
            }
            else
            {
                using (new CenterDialog(this))
                {
                    MessageBox.Show(this, MDLocalize.GetString("Msg_AtLeastSelectOneOCR"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // The engine is unloaded before the speech UI opens, so OCR resources are not held
            // while speaking.
            _ocrProcessor.unloadEngine();
            _ocrProcessor = null;

            prgBar.EndProgress();



            UInt32 key = GetTickCount();
            // The text file is expected beside the image with the same base name and a ".txt"
            // extension.
            string txtPath = Path.ChangeExtension(filePath, "txt");

            try
            {
                IntPtr intPtr = OpenTTSUI(key, Properties.Settings.Default.TTS_IsAutoSpeech, txtPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // This runs whether or not OpenTTSUI threw, so the text file is always removed
            // afterwards.
            File.Delete(txtPath);
        }
        #endregion

        #region MII 

        /// <summary>
        /// The three capability readers differ only in the query used (MiiGet, GetCurrent,
        /// MiiGetCurrent). Each returns 0 when the call fails or the container is not OneValue, so
        /// 0 cannot be told apart from a real zero. Only the whole part of the Fix32 is kept, so
        /// 2.5 reads as 2.
        /// </summary>
        short MiiGetCapabilityOneValue(CapabilityId capID)
        {
            short value = 0;
            using (var cap = new TWCapability(capID))
            {
                ReturnCode rc = ntwain.CurrentSource.DGControl.Capability.MiiGet(cap);
                if (rc == ReturnCode.Success)
                {
                    var onevalue = CapabilityReader.ReadValue(cap);
                    if (onevalue.ContainerType == ContainerType.OneValue)
                    {
                        value = onevalue.OneValue.ConvertToFix32().Whole;
                    }
                }
            }
            return value;
        }

        short GetCapabilityOneValue(CapabilityId capID)
        {
            short value = 0;
            using (var cap = new TWCapability(capID))
            {
                ReturnCode rc = ntwain.CurrentSource.DGControl.Capability.GetCurrent(cap);
                if (rc == ReturnCode.Success)
                {
                    var onevalue = CapabilityReader.ReadValue(cap);
                    if (onevalue.ContainerType == ContainerType.OneValue)
                    {
                        value = onevalue.OneValue.ConvertToFix32().Whole;
                    }
                }
            }
            return value;
        }

        short MiiGetCurrentCapabilityOneValue(CapabilityId capID)
        {
            short value = 0;
            using (var cap = new TWCapability(capID))
            {
                ReturnCode rc = ntwain.CurrentSource.DGControl.Capability.MiiGetCurrent(cap);
                if (rc == ReturnCode.Success)
                {
                    var onevalue = CapabilityReader.ReadValue(cap);
                    if (onevalue.ContainerType == ContainerType.OneValue)
                    {
                        value = onevalue.OneValue.ConvertToFix32().Whole;
                    }
                }
            }
            return value;
        }

        private void displayModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check state is the single source for the real-time display setting.
            displayModeToolStripMenuItem.Checked = !displayModeToolStripMenuItem.Checked;
            Properties.Settings.Default.MAIN_ScanRealTimeDisplay = displayModeToolStripMenuItem.Checked;
        }

        #region Hall Sensor Scan Scheme...

        /// <summary>
        /// Checking this selects advanced scan scheme 3 and turns off repeat scan. Unchecking
        /// resets the scheme to 0.
        /// </summary>
        private void HallSensorMenuItem_Click(object sender, EventArgs e)
        {
            HallSensorMenuItem.Checked = !HallSensorMenuItem.Checked;

            if (HallSensorMenuItem.Checked)
            {
                Properties.Settings.Default.MAIN_ScanAdvanced = 3;
                repeatScanMenuItem.Checked = false;
            }
            else
            {
                Properties.Settings.Default.MAIN_ScanAdvanced = 0;
            }
            // The status bar is refreshed so the shown scan mode matches the new scheme.
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }

        /// <summary>
        /// Checking this selects advanced scan scheme 4 and turns off repeat scan. Unchecking
        /// resets the scheme to 0 even if another scheme was set since.
        /// </summary>
        private void AutoCoverSensorMenuItem_Click(object sender, EventArgs e)
        {
            AutoCoverSensorMenuItem.Checked = !AutoCoverSensorMenuItem.Checked;

            if (AutoCoverSensorMenuItem.Checked)
            {
                Properties.Settings.Default.MAIN_ScanAdvanced = 4;
                repeatScanMenuItem.Checked = false;
            }
            else
            {
                Properties.Settings.Default.MAIN_ScanAdvanced = 0;
            }
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }
        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
