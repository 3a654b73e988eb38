/*
 * Wraps an ABBYY FineReader Engine instance to recognize scanned images and write them out as
 * searchable PDFs, office documents or JPEG 2000 files, and to read barcodes that decide an output
 * path. The constructor creates the engine loader and loads a predefined profile. Every processing
 * method then takes its documents, images and parameter objects from that same engine, so
 * unloadEngine has to be the last call on an instance. The PDF paths add images to an FRDocument,
 * optionally run recognition, and export with settings built from the public JpegQuality, bitDepth
 * and compression fields and the encryption properties. Progress goes to a ProgressBarForm in
 * steps from 15 up to 100, and barcode results are shared with later calls through static fields
 * on MDUtilities.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;
using FREngine;

namespace GartaVan
{
    internal class OCRProcessor
    {
        public delegate void StepChangedEventHandler(string description);

        public event OCRProcessor.StepChangedEventHandler StepChangedEvent;

        /// <summary>
        /// Holds the engine that every method takes its document, image and parameter objects from;
        /// the constructor sets it and unloadEngine clears it.
        /// </summary>
        public ABBYY.EngineLoader engineLoader = null;

        public bool isBusy = false;

        /// <summary>
        /// JPEG quality for PDF picture compression. It is clamped to 1..100 when applied, and it
        /// is applied only when the compression and bitDepth pair calls for it.
        /// </summary>
        public int JpegQuality = 80;

        /// <summary>
        /// Chooses which picture slot receives compression in PDF export: 1 picks black-and-white,
        /// 8 picks gray, and any other value picks colour.
        /// </summary>
        public int bitDepth = 24;

        /// <summary>
        /// Value written into the picture format slot chosen by bitDepth; it also decides whether
        /// JpegQuality is applied.
        /// </summary>
        public int compression = 32;

        /// <summary>
        /// When true, the PDF exports in the imageProcessing overloads request encryption, with
        /// pdfEncryptionPassword as the user password.
        /// </summary>
        private bool pdfEncryptionState;

        private string pdfEncryptionPassword;

        /// <summary>
        /// Engine initialization.
        /// Through the initialization define is need to recognition documents
        /// for doing ABBYY®FineReader Engine workable and setting up OCR engine.
        /// </summary>
        /// <param name="ocrProfileType"></param>
        public OCRProcessor(OCR_PROFILE_TYPE ocrProfileType)
        {
            // A failure while creating the loader or loading the profile is shown in a message box
            // and not rethrown, so the caller still gets an instance; engineLoader may then be
            // null or have no profile loaded.
            try
            {
                // loadEngine must run before setupFREngine because the profile is loaded through
                // engineLoader.Engine.
                loadEngine();
                setupFREngine(ocrProfileType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(null, ex.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Check OCRProcessor busy flag.
        /// </summary>
        public bool IsBusy { get { return isBusy; } set { isBusy = value; } }

        public bool PDF_EncryptionState { get { return pdfEncryptionState; } set { pdfEncryptionState = value; } }

        public string PDF_EncryptionPassword { get { return pdfEncryptionPassword; } set { pdfEncryptionPassword = value; } }

        /// <summary>
        /// Create EngineLoader instance.
        /// </summary>
        private void loadEngine()
        {
            // Creates the loader at most once per instance. loadEngine is called only from the
            // constructor, so after unloadEngine clears the field nothing here recreates it.
            if (engineLoader == null)
            {
                engineLoader = new ABBYY.EngineLoader();
            }
        }
        /// <summary>
        /// Setup OCR engine recognition profile. 
        /// </summary>
        /// <param name="ocrProfileType"></param>
        private void setupFREngine(OCR_PROFILE_TYPE ocrProfileType)
        {
            loadProfile(ocrProfileType);
        }

        private void loadProfile(OCR_PROFILE_TYPE ocrProfileType)
        {
            // Only DOCUMENT and BARCODE load a profile; any other OCR_PROFILE_TYPE value loads
            // none.
            if (ocrProfileType == OCR_PROFILE_TYPE.DOCUMENT) engineLoader.Engine.LoadPredefinedProfile("DocumentConversion_Accuracy"); // Document recognition profile
            if (ocrProfileType == OCR_PROFILE_TYPE.BARCODE) engineLoader.Engine.LoadPredefinedProfile("BarcodeRecognition"); // Barcode recognition profile
        }

        /// <summary>
        /// MPTO file recognition.
        /// </summary>
        /// <param name="processingSettings">include: import and export setting's.</param>
        /// <param name="progress">ProgressBar control form</param>
        public void MPTOprocessing(ProcessingSettings processingSettings, ProgressBarForm progress)
        {
            // The same processing parameters, with the recognition language from the settings, are
            // reused for every page added below.
            DocumentProcessingParams processingParams = engineLoader.Engine.CreateDocumentProcessingParams();
            PageProcessingParams pageParams = processingParams.PageProcessingParams;
            pageParams.RecognizerParams.TextLanguage = processingSettings.textLanguage;
            // One FRDocument collects every input file, so all pages end up in the single file
            // exported after the loop; the finally block closes it even when a step throws.
            FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
            int sumCountTemp = processingSettings.OCRImagePathList.Count;
            // Each page advances the bar by 85/n on top of a base of 15. With 4 files addPercent
            // starts at 21.25, so the bar reads 36, 57, 78 and then 100; the int cast truncates
            // 36.25 to 36.
            float addPercent = 85.0F / (float)sumCountTemp;
            int i = 1;

            try
            {
                PDFExportParams pdfExportParams;
                PrepareImageMode imageMode;
                ImageDocument imageDoc;
                //get single all page in batch file. 
                foreach (string file in processingSettings.OCRImagePathList)
                {
                    // The per-image colour check runs only for PDF export; other formats go
                    // straight to recognition.
                    if (processingSettings.FileFormat == FileExportFormatEnum.FEF_PDF)
                    {
                        // ExportParams is cast and changed in place. A picture format set for one
                        // file therefore stays on the shared object for every later file and for
                        // the final export.
                        pdfExportParams = (PDFExportParams)processingSettings.ExportParams;
                        //set color format encoding, because the pdf library can't load color format JPEG. So use auto detection to set the mapping color format.
                        if (file.Contains(MDUtilities.colorTypePattern))
                        {
                            // The extension test is case-sensitive, so a '.PDF' or '.JP2' path
                            // takes the Bitmap branch. PDF and JPEG 2000 inputs are opened through
                            // the engine, with skew correction off, only to read their colour
                            // type.
                            if (Path.GetExtension(file).Equals(".pdf") || Path.GetExtension(file).Equals(".jp2"))
                            {
                                imageMode = engineLoader.Engine.CreatePrepareImageMode();
                                imageMode.CorrectSkew = false;
                                imageDoc = engineLoader.Engine.OpenImageFile(file, imageMode);
                                // Only the picture format slot that matches the detected colour
                                // type is set; the other two keep what they already hold.
                                switch (imageDoc.ImageColorType)
                                {
                                    case ImageColorTypeEnum.ICT_Color:
                                        pdfExportParams.PictureCompressionParams.ColorPictureFormats
                                        = Properties.Settings.Default.OCR_PDF_RGBEncodingValue;
                                        break;
                                    case ImageColorTypeEnum.ICT_Gray:
                                        pdfExportParams.PictureCompressionParams.GrayPictureFormats
                                        = Properties.Settings.Default.OCR_PDF_GrayEncodingValue;
                                        break;
                                    case ImageColorTypeEnum.ICT_BlackWhite:
                                        pdfExportParams.PictureCompressionParams.BwPictureFormats
                                        = Properties.Settings.Default.OCR_PDF_BWEncodingValue;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // Other files are loaded with System.Drawing only to read the
                                // pixel format. 24-bit RGB maps to the colour setting, 8-bit
                                // indexed to gray and 1-bit indexed to black-and-white; any other
                                // format, such as 32-bit ARGB, changes nothing.
                                Bitmap imageBitmap = new Bitmap(file, true);
                                if (imageBitmap.PixelFormat == PixelFormat.Format24bppRgb)
                                    pdfExportParams.PictureCompressionParams.ColorPictureFormats
                           = Properties.Settings.Default.OCR_PDF_RGBEncodingValue;
                                else if (imageBitmap.PixelFormat == PixelFormat.Format8bppIndexed)
                                    pdfExportParams.PictureCompressionParams.GrayPictureFormats
                           = Properties.Settings.Default.OCR_PDF_GrayEncodingValue;
                                else if (imageBitmap.PixelFormat == PixelFormat.Format1bppIndexed)
                                    pdfExportParams.PictureCompressionParams.BwPictureFormats
                                = Properties.Settings.Default.OCR_PDF_BWEncodingValue;
                                // Disposing releases the file handle that the Bitmap constructor
                                // holds, before the engine adds the same file below.
                                imageBitmap.Dispose();
                            }
                        }
                    }

                    // Page numbers in the message are 1-based: i is the number of pages already
                    // added plus one.
                    progress.ShowMessage(MDLocalize.GetString("Msg_RecognizingPage") + i.ToString() + " / " + sumCountTemp + "...");
                    globalDocument.AddImageFile(file);
                    // Process runs after each AddImageFile call, on a document that holds every
                    // page added so far.
                    globalDocument.Process(processingParams);
                    progress.ShowProgress((int)(15.0F + addPercent));
                    i++;
                    // The cap at 85 stops float rounding from pushing the shown value past 100 on
                    // the last page.
                    addPercent += (85.0F / (float)sumCountTemp);
                    addPercent = (addPercent > 85.0F) ? 85.0F : addPercent;
                }

                progress.ShowMessage(MDLocalize.GetString("Msg_Combine"));
                // The combined output is named after the first input file, with that file's
                // extension replaced by the one for the chosen format, inside ExportDirectory. For
                // example, a first input p01.tif with FEF_PDF gives ExportDirectory\p01.pdf.
                string filePathTemp = processingSettings.OCRImagePathList[0];
                string toPath1 = Path.Combine(processingSettings.ExportDirectory, combineSaveFilenameAndFileExtension(Path.GetFileNameWithoutExtension(filePathTemp), processingSettings.FileFormat));
                // The candidate path is passed through MDUtilities.AutoAddIndexToFileName, and its
                // result is the final target.
                toPath1 = MDUtilities.AutoAddIndexToFileName(toPath1);
                StringsCollection stringsCollection = engineLoader.Engine.CreateStringsCollection();
                globalDocument.ExportPages(toPath1, processingSettings.FileFormat, processingSettings.ExportParams, null, out stringsCollection, out stringsCollection);
            }
            catch (Exception ex)
            {
                // An exception from any page or from the export stops the rest of the run. The
                // error is shown rather than rethrown, so the caller cannot tell that the run
                // failed.
                MessageBox.Show(null, ex.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                globalDocument.Close();
            }
        }

        /// <summary>
        /// OCR Batch processing, fragment different files to export.
        /// </summary>
        /// <param name="processingSettings">import and export setting's.</param>
        /// <param name="progress">ProgressBar control form</param>
        public void batchProcessing(ProcessingSettings processingSettings, ProgressBarForm progress)
        {
            // The whole loop sits in one try, so the first failing file ends the batch. Files
            // already exported stay, later ones are skipped, and the error is only shown in a
            // message box.
            try
            {
                // 設定參數
                DocumentProcessingParams processingParams = engineLoader.Engine.CreateDocumentProcessingParams();
                PageProcessingParams pageParams = processingParams.PageProcessingParams;
                pageParams.RecognizerParams.TextLanguage = processingSettings.textLanguage;

                // Progress uses the same 15 + 85/n scheme as MPTOprocessing, capped so that the
                // last file shows 100.
                int sumCountTemp = processingSettings.OCRImagePathList.Count;
                float addPercent = 85.0F / (float)sumCountTemp;
                int i = 1;

                PDFExportParams pdfExportParams;
                PrepareImageMode imageMode;
                ImageDocument imageDoc;
                foreach (String file in processingSettings.OCRImagePathList)
                {
                    if (processingSettings.FileFormat == FileExportFormatEnum.FEF_PDF)
                    {
                        // As in MPTOprocessing, the shared PDF export parameters are changed in
                        // place for each file, and the colour format detected for one file carries
                        // into later exports.
                        pdfExportParams = (PDFExportParams)processingSettings.ExportParams;
                        //set color format encoding, because the pdf library can't load color format JPEG. So use auto detection to set the mapping color format.
                        if (file.Contains(MDUtilities.colorTypePattern))
                        {
                            if (Path.GetExtension(file).Equals(".pdf") || Path.GetExtension(file).Equals(".jp2"))
                            {
                                imageMode = engineLoader.Engine.CreatePrepareImageMode();
                                imageMode.CorrectSkew = false;
                                imageDoc = engineLoader.Engine.OpenImageFile(file, imageMode);
                                switch (imageDoc.ImageColorType)
                                {
                                    case ImageColorTypeEnum.ICT_Color:
                                        pdfExportParams.PictureCompressionParams.ColorPictureFormats
                                        = Properties.Settings.Default.OCR_PDF_RGBEncodingValue;
                                        break;
                                    case ImageColorTypeEnum.ICT_Gray:
                                        pdfExportParams.PictureCompressionParams.GrayPictureFormats
                                        = Properties.Settings.Default.OCR_PDF_GrayEncodingValue;
                                        break;
                                    case ImageColorTypeEnum.ICT_BlackWhite:
                                        pdfExportParams.PictureCompressionParams.BwPictureFormats
                                        = Properties.Settings.Default.OCR_PDF_BWEncodingValue;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                Bitmap imageBitmap = new Bitmap(file, true);
                                if (imageBitmap.PixelFormat == PixelFormat.Format24bppRgb)
                                    pdfExportParams.PictureCompressionParams.ColorPictureFormats
                           = Properties.Settings.Default.OCR_PDF_RGBEncodingValue;
                                else if (imageBitmap.PixelFormat == PixelFormat.Format8bppIndexed)
                                    pdfExportParams.PictureCompressionParams.GrayPictureFormats
                           = Properties.Settings.Default.OCR_PDF_GrayEncodingValue;
                                else if (imageBitmap.PixelFormat == PixelFormat.Format1bppIndexed)
                                    pdfExportParams.PictureCompressionParams.BwPictureFormats
                                = Properties.Settings.Default.OCR_PDF_BWEncodingValue;
                                imageBitmap.Dispose();
                            }
                        }
                    }

                    // A new FRDocument for each input gives one output file per image, where
                    // MPTOprocessing merges them. Each one is closed after its export.
                    FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
                    progress.ShowMessage(MDLocalize.GetString("Msg_RecognizingPage") + i.ToString() + " / " + sumCountTemp + "...");
                    globalDocument.AddImageFile(file);
                    globalDocument.Process(processingParams);

                    //compiler file full path
                    string filePathTemp = processingSettings.OCRImagePathList[i - 1];
                    // OCRImagePathList[i - 1] is the same path as file, because i starts at 1 and
                    // rises once per iteration. The output name is that file's base name plus the
                    // format's extension, inside ExportDirectory.
                    string toPath1 = Path.Combine(processingSettings.ExportDirectory, combineSaveFilenameAndFileExtension(Path.GetFileNameWithoutExtension(filePathTemp), processingSettings.FileFormat));
                    toPath1 = MDUtilities.AutoAddIndexToFileName(toPath1);
                    //export file
                    globalDocument.Export(toPath1, processingSettings.FileFormat, processingSettings.ExportParams);
                    globalDocument.Close();

                    progress.ShowProgress((int)(15.0F + addPercent));
                    i++;
                    addPercent += (85.0F / (float)sumCountTemp);
                    addPercent = (addPercent > 85.0F) ? 85.0F : addPercent;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(null, ex.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Process save as single file.
        /// </summary>
        /// <param name="saveImageFilePath"></param>
        public void imageProcessing(string saveImageFilePath)
        {
            // Skew correction is turned off so the engine opens the page as it is.
            PrepareImageMode prepareImageMode = engineLoader.Engine.CreatePrepareImageMode();
            prepareImageMode.CorrectSkew = false;
            // Path.GetExtension keeps the dot and the test is case-sensitive, so only a lowercase
            // '.jp2' path is rewritten as JPEG 2000; every other path is exported as a PDF over
            // the same file.
            if (Path.GetExtension(saveImageFilePath).Equals(".jp2")) //JP2, when do rotate.
            {
                ImageDocument imageDoc = engineLoader.Engine.OpenImageFile(saveImageFilePath, prepareImageMode);
                ImageColorTypeEnum colorType = imageDoc.ImageColorType;
                FREngine.Image image = null;
                ImageFileFormatEnum imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kColor;
                // The colour type chooses both the image plane and the output format.
                // Black-and-white pages are written as JPEG 2000 gray, because only the colour and
                // gray formats are used here.
                switch (colorType)
                {
                    case ImageColorTypeEnum.ICT_Color:
                        image = imageDoc.ColorImage;
                        imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kColor;
                        break;
                    case ImageColorTypeEnum.ICT_Gray:
                        image = imageDoc.GrayImage;
                        imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kGray;
                        break;
                    case ImageColorTypeEnum.ICT_BlackWhite:
                        image = imageDoc.BlackWhiteImage;
                        imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kGray;
                        break;
                    default:
                        break;
                }
                // The result overwrites the input path.
                image.WriteToFile(saveImageFilePath, imageFileFormat);
            }
            else //OCR processing, when do rotate. then export searchable PDF file.
            {
                // The page is only added, not run through Process, before the export.
                FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
                globalDocument.AddImageFile(saveImageFilePath, prepareImageMode);

                PDFExportParams exportParams = engineLoader.Engine.CreatePDFExportParams();
                exportParams.ResolutionType = PDFResolutionTypeEnum.PRT_Source; //save with same resoluton as source image has
                exportParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnly; //save result as "image with text under" cause text from byte images is observed much better
                exportParams.PDFAComplianceMode = PDFAComplianceModeEnum.PCM_None; // use simple compliance with Adobe PDF Reference ver 1.3
                // When PDF_EncryptionState is set, encryption is requested and the stored password
                // becomes the PDF user password.
                if (PDF_EncryptionState)
                {
                    string pdfEncryptionPassword = this.pdfEncryptionPassword;
                    if (pdfEncryptionPassword.Length < 16)
                        exportParams.PDFFeatures.EncryptionInfo.KeyLength = (PDFKeyLengthEnum)pdfEncryptionPassword.Length;
                    else
                        exportParams.PDFFeatures.EncryptionInfo.KeyLength = PDFKeyLengthEnum.PDFKL_128Bit;
                    exportParams.PDFFeatures.EncryptionInfo.IsEncryptionRequested = true;
                    exportParams.PDFFeatures.EncryptionInfo.UserPassword = pdfEncryptionPassword;
                }
                // bitDepth chooses which picture slot receives compression: 1 sets the
                // black-and-white formats, 8 the gray formats, and 24 or any other value the
                // colour formats.
                switch (bitDepth)
                {
                    case 1:
                        exportParams.PictureCompressionParams.BwPictureFormats = compression;//save in 1-bit format
                        break;
                    case 8:
                        exportParams.PictureCompressionParams.GrayPictureFormats = compression;//save in 8-bit format
                        break;
                    case 24:
                    default:
                        exportParams.PictureCompressionParams.ColorPictureFormats = compression;//save in 24-bit format
                        break;
                }
                // JPEG quality is applied only when compression differs from the listed value for
                // the depth: 32 for 24-bit and 8-bit, 8 for 1-bit. A bitDepth other than 1, 8 or
                // 24 never sets it. JpegQuality is clamped to 1..100, so 0 becomes 1, 150 becomes
                // 100 and 80 stays 80.
                if ((compression != 32 && bitDepth == 24) || (compression != 32 && bitDepth == 8) || (compression != 8 && bitDepth == 1))
                {
                    if (JpegQuality <= 0)
                        exportParams.PictureCompressionParams.JpegQuality = 1;
                    else if (JpegQuality > 100)
                        exportParams.PictureCompressionParams.JpegQuality = 100;
                    else
                        exportParams.PictureCompressionParams.JpegQuality = JpegQuality;
                }

                // The PDF is written to saveImageFilePath, replacing the image that was loaded
                // from it.
                globalDocument.Export(saveImageFilePath, FileExportFormatEnum.FEF_PDF, exportParams);

                globalDocument.Close();
            }
        }
        /// <summary>
        /// Process save as single file with OCR processor.
        /// </summary>
        /// <param name="imagesQueue"></param>
        /// <param name="progress"></param>
        public void imageProcessing(Queue imagesQueue, ProgressBarForm progress)
        {
            // Skew correction is off so pages are combined as scanned.
            PrepareImageMode prepareImageMode = engineLoader.Engine.CreatePrepareImageMode();
            prepareImageMode.CorrectSkew = false;

            FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
            // Peek reads the first path without removing it, and an empty queue throws here before
            // any page is added. The combined PDF is later written to this path.
            string firstPagePath = imagesQueue.Peek().ToString();

            int sumCountTemp = imagesQueue.Count;
            float addPercent = 85.0F / (float)sumCountTemp;
            int i = 1;
            // Pages are taken in queue order, so page order in the PDF follows the order in which
            // they were enqueued.
            while (imagesQueue.Count > 0)
            {
                progress.ShowMessage(MDLocalize.GetString("Msg_RecognizingPage") + i.ToString() + " / " + sumCountTemp + "...");
                string file = imagesQueue.Dequeue().ToString();
                globalDocument.AddImageFile(file, prepareImageMode);
                progress.ShowProgress((int)(15.0F + addPercent));

                // Each page file except the first is deleted right after it is added; the first is
                // kept because the export reuses its path. A later entry equal to the first path
                // is not deleted either.
                if (!file.Equals(firstPagePath))
                    File.Delete(file);

                // The counters advance only while pages remain, so with n pages the bar ends at
                // exactly 15 + 85 = 100 without a cap. With 2 pages, for example, it shows 57 and
                // then 100.
                if (imagesQueue.Count > 0)
                {
                    i++;
                    addPercent += (85.0F / (float)sumCountTemp);
                }
            }

            // The export settings match the single-file overload: source resolution, image-only
            // text mode, no PDF/A, optional encryption, then the bitDepth and compression rules.
            PDFExportParams exportParams = engineLoader.Engine.CreatePDFExportParams();
            exportParams.ResolutionType = PDFResolutionTypeEnum.PRT_Source; //save with same resoluton as source image has
            exportParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnly; //save result as "image with text under" cause text from byte images is observed much better
            exportParams.PDFAComplianceMode = PDFAComplianceModeEnum.PCM_None; // use simple compliance with Adobe PDF Reference ver 1.3
            if (PDF_EncryptionState)
            {
                string pdfEncryptionPassword = this.pdfEncryptionPassword;
                if (pdfEncryptionPassword.Length < 16)
                    exportParams.PDFFeatures.EncryptionInfo.KeyLength = (PDFKeyLengthEnum)pdfEncryptionPassword.Length;
                else
                    exportParams.PDFFeatures.EncryptionInfo.KeyLength = PDFKeyLengthEnum.PDFKL_128Bit;
                exportParams.PDFFeatures.EncryptionInfo.IsEncryptionRequested = true;
                exportParams.PDFFeatures.EncryptionInfo.UserPassword = pdfEncryptionPassword;
            }
            switch (bitDepth)
            {
                case 1:
                    exportParams.PictureCompressionParams.BwPictureFormats = compression;//save in 1-bit format
                    break;
                case 8:
                    exportParams.PictureCompressionParams.GrayPictureFormats = compression;//save in 8-bit format
                    break;
                case 24:
                default:
                    exportParams.PictureCompressionParams.ColorPictureFormats = compression;//save in 24-bit format
                    break;
            }
            if ((compression != 32 && bitDepth == 24) || (compression != 32 && bitDepth == 8) || (compression != 8 && bitDepth == 1))
            {
                if (JpegQuality <= 0)
                    exportParams.PictureCompressionParams.JpegQuality = 1;
                else if (JpegQuality > 100)
                    exportParams.PictureCompressionParams.JpegQuality = 100;
                else
                    exportParams.PictureCompressionParams.JpegQuality = JpegQuality;
            }

            StringsCollection stringsCollection = engineLoader.Engine.CreateStringsCollection();
            // All pages go into one PDF at the first page's path, replacing that image file.
            globalDocument.ExportPages(firstPagePath, FileExportFormatEnum.FEF_PDF, exportParams, null, out stringsCollection, out stringsCollection);

            globalDocument.Close();
        }
        /// <summary>
        /// Process save as single file with OCR processor.
        /// </summary>
        /// <param name="sortList"></param>
        /// <param name="progress"></param>
        public void imageProcessing(SortedList<string, long> sortList, ProgressBarForm progress)
        {
            // Same flow as the Queue overload, except that pages come from a SortedList and are
            // added in key order rather than insertion order; the long values are never read.
            PrepareImageMode prepareImageMode = engineLoader.Engine.CreatePrepareImageMode();
            prepareImageMode.CorrectSkew = false;

            FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
            // First() on an empty list throws. firstPagePath is the smallest key, and that file
            // receives the combined PDF.
            string firstPagePath = sortList.First().Key;

            int sumCountTemp = sortList.Count;
            float addPercent = 85.0F / (float)sumCountTemp;
            int i = 1;
            while (sortList.Count > 0)
            {
                progress.ShowMessage(MDLocalize.GetString("Msg_RecognizingPage") + i.ToString() + " / " + sumCountTemp + "...");
                string file = sortList.First().Key;
                globalDocument.AddImageFile(file, prepareImageMode);
                progress.ShowProgress((int)(15.0F + addPercent));

                if (!file.Equals(firstPagePath))
                    File.Delete(file);
                // RemoveAt(0) drops the entry just added, so the next First() returns the
                // following key. The loop ends only when the list is empty, which leaves the
                // caller's list cleared.
                sortList.RemoveAt(0);

                // As in the Queue overload, the counters stop advancing on the last page, so the
                // bar ends at 100.
                if (sortList.Count > 0)
                {
                    i++;
                    addPercent += (85.0F / (float)sumCountTemp);
                }
            }

            PDFExportParams exportParams = engineLoader.Engine.CreatePDFExportParams();
            exportParams.ResolutionType = PDFResolutionTypeEnum.PRT_Source; //save with same resoluton as source image has
            exportParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnly; //save result as "image with text under" cause text from byte images is observed much better
            exportParams.PDFAComplianceMode = PDFAComplianceModeEnum.PCM_None; // use simple compliance with Adobe PDF Reference ver 1.3
            if (PDF_EncryptionState)
            {
                string pdfEncryptionPassword = this.pdfEncryptionPassword;
                if (pdfEncryptionPassword.Length < 16)
                    exportParams.PDFFeatures.EncryptionInfo.KeyLength = (PDFKeyLengthEnum)pdfEncryptionPassword.Length;
                else
                    exportParams.PDFFeatures.EncryptionInfo.KeyLength = PDFKeyLengthEnum.PDFKL_128Bit;
                exportParams.PDFFeatures.EncryptionInfo.IsEncryptionRequested = true;
                exportParams.PDFFeatures.EncryptionInfo.UserPassword = pdfEncryptionPassword;
            }
            switch (bitDepth)
            {
                case 1:
                    exportParams.PictureCompressionParams.BwPictureFormats = compression;//save in 1-bit format
                    break;
                case 8:
                    exportParams.PictureCompressionParams.GrayPictureFormats = compression;//save in 8-bit format
                    break;
                case 24:
                default:
                    exportParams.PictureCompressionParams.ColorPictureFormats = compression;//save in 24-bit format
                    break;
            }
            if ((compression != 32 && bitDepth == 24) || (compression != 32 && bitDepth == 8) || (compression != 8 && bitDepth == 1))
            {
                if (JpegQuality <= 0)
                    exportParams.PictureCompressionParams.JpegQuality = 1;
                else if (JpegQuality > 100)
                    exportParams.PictureCompressionParams.JpegQuality = 100;
                else
                    exportParams.PictureCompressionParams.JpegQuality = JpegQuality;
            }

            StringsCollection stringsCollection = engineLoader.Engine.CreateStringsCollection();
            // Every page is written into a single PDF over the first, lowest-keyed file.
            globalDocument.ExportPages(firstPagePath, FileExportFormatEnum.FEF_PDF, exportParams, null, out stringsCollection, out stringsCollection);

            globalDocument.Close();
        }

        /// <summary>
        /// Process barcode file.
        /// </summary>
        /// <param name="exportFilePath"></param>
        /// <param name="importFilePath"></param>
        /// <returns></returns>
        public string barcodeProcessing(string exportFilePath, string importFilePath)
        {
            // build image doc
            FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
            // The input is opened with default preparation and recognized with whatever profile
            // the constructor loaded. The barcode found then replaces a placeholder in
            // exportFilePath.
            ImageDocument imageDoc = engineLoader.Engine.OpenImageFile(importFilePath);
            globalDocument.AddImageDocument(imageDoc);
            globalDocument.Process();

            // barcode holds the text with unwanted characters replaced; barcodeOriginal keeps the
            // raw text so a warning can be shown when the two differ.
            string barcode = null;
            string barcodeOriginal = null;

            // With SCANNER_bCombineImage set, barcodes from all pages are collected for the user
            // to choose from; otherwise only the first barcode found is used.
            if (Properties.Settings.Default.SCANNER_bCombineImage) // if needs for combine multiple pages, use window from to check code.
            {
                CombineImageForm form = new CombineImageForm();
                //use the comboBox to select barcode string.
                
                foreach (FRPage page in globalDocument.Pages)
                {
                    foreach (IBlock block in page.Layout.Blocks)
                    {
                        BarcodeBlock barcodeBlock = block.GetAsBarcodeBlock();
                        if (barcodeBlock != null)
                        {
                            barcodeOriginal = barcodeBlock.Text;
                            // The pattern replaces newline, backspace, carriage return, NUL and
                            // the characters < > / : * ? | with a space, so 'AB/12:3' becomes 'AB
                            // 12 3'. Unless a dialog choice replaces it, the last barcode read
                            // stays in barcode.
                            barcode = Regex.Replace(barcodeBlock.Text, @"[\n\b\r\0<>\/:*?|]", " ");
                            // Duplicates are dropped by raw text, so a code that appears on
                            // several pages is listed once.
                            if (!form.barcodeComboBox.Items.Contains(barcodeBlock.Text)) //去除重複item
                                form.barcodeComboBox.Items.Add(barcodeBlock.Text);
                        }
                    }
                }

                //use the spinner show combine display.
                if (form.barcodeComboBox.Items.Count > 1)
                {
                    //set combobox number of all item, and then set automatically width.
                    form.barcodeComboBox.SelectedIndex = 0;
                    // With two or more distinct codes the user picks one, with the first item
                    // preselected; a single code is used directly without showing the form.
                    int i = 0;
                    int tmpLength = 0;
                    ComboBox.ObjectCollection objList = form.barcodeComboBox.Items;
                    tmpLength = objList[i].ToString().Length;
                    for (i = 1; i < form.barcodeComboBox.Items.Count; i++)
                    {
                        tmpLength = Math.Max(tmpLength, objList[i].ToString().Length);
                    }
                    // The drop-down is sized at 6 pixels per character of the longest item, so a
                    // 20-character code gives 120.
                    form.barcodeComboBox.DropDownWidth = tmpLength * 6;
                    // Only OK replaces the choice; cancelling keeps the last barcode read in the
                    // loop above.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        barcodeOriginal = form.barcodeComboBox.SelectedItem.ToString();
                        barcode = Regex.Replace(barcodeOriginal, @"[\n\b\r\0<>\/:*?|]", " ");
                        form.Close();
                    }
                }
                // The form is disposed whether or not the dialog was shown.
                form.Dispose();
            }
            else //just need to check first page barcode value, it can judgment of return rule.
            {
                foreach (FRPage page in globalDocument.Pages)
                {
                    // Once a barcode has been found on an earlier page, the outer loop stops here;
                    // the inner break below only leaves the current page.
                    if (barcode != null)
                        break;

                    foreach (IBlock block in page.Layout.Blocks)
                    {
                        BarcodeBlock barcodeBlock = block.GetAsBarcodeBlock();
                        if (barcodeBlock != null)
                        {
                            barcodeOriginal = barcodeBlock.Text;
                            barcode = Regex.Replace(barcodeBlock.Text, @"[\n\b\r\0<>\/:*?|]", " ");                           
                            break;
                        }
                    }
                }
            }

            // The warning shows the replaced text when characters were changed, so the user sees
            // the name actually used.
            if (barcodeOriginal != null && barcode != null)
            {
                if (!barcodeOriginal.Equals(barcode))
                    MessageBox.Show(MDLocalize.GetString("Msg_BarcodeIllegalChars") + barcode, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // A found barcode replaces every occurrence of the MDUtilities.barcodeFileName
            // placeholder in the path. It is also stored in the static MDUtilities.barcodeString,
            // which later calls read when their page has no barcode.
            if (barcode != null)
            {
                exportFilePath = exportFilePath.Replace(MDUtilities.barcodeFileName, barcode);
                MDUtilities.barcodeString = barcode;
            }
            else //can't read barcode, need give a default "error folder" string.
            {
                // SaveAsDirectory falls back to the barcode stored by an earlier call, or to the
                // error folder name when none is stored.
                if (MDUtilities.barcodeFuncType == BARCODE_FUNCTION_TYPE.SaveAsDirectory)
                {
                    if (MDUtilities.barcodeString != string.Empty)
                        exportFilePath = exportFilePath.Replace(MDUtilities.barcodeFileName, MDUtilities.barcodeString);
                    else
                        exportFilePath = exportFilePath.Replace(MDUtilities.barcodeFileName, MDUtilities.barcodeErrorFolderName);
                }
                else if (MDUtilities.barcodeFuncType == BARCODE_FUNCTION_TYPE.SaveAsFileNameAndMulitipages)
                {
                    // SaveAsFileNameAndMulitipages fills an empty shared barcode with the error
                    // folder name, then sends this file into the error folder.
                    if (MDUtilities.barcodeString == string.Empty)
                        MDUtilities.barcodeString = MDUtilities.barcodeErrorFolderName;

                    // If the directory part has no placeholder, the error folder is inserted
                    // before the file name, and the Replace below handles a placeholder in the
                    // file name. For example, D\<placeholder>.pdf becomes
                    // D\<error>\<placeholder>.pdf and then D\<error>\<error>.pdf.
                    if (!Path.GetDirectoryName(exportFilePath).Contains(MDUtilities.barcodeFileName))
                        exportFilePath = Path.Combine(Path.GetDirectoryName(exportFilePath), MDUtilities.barcodeErrorFolderName, Path.GetFileName(exportFilePath));
                    exportFilePath = exportFilePath.Replace(MDUtilities.barcodeFileName, MDUtilities.barcodeErrorFolderName);
                }
                else //BARCODE_FUNCTION_TYPE.SaveOnlyErrorToFolder
                {
                    // SaveOnlyErrorToFolder, and any other function type, places the file the same
                    // way but leaves MDUtilities.barcodeString unchanged.
                    if (!Path.GetDirectoryName(exportFilePath).Contains(MDUtilities.barcodeFileName))
                        exportFilePath = Path.Combine(Path.GetDirectoryName(exportFilePath), MDUtilities.barcodeErrorFolderName, Path.GetFileName(exportFilePath));
                    exportFilePath = exportFilePath.Replace(MDUtilities.barcodeFileName, MDUtilities.barcodeErrorFolderName);
                }
            }

            // check the file name same
            exportFilePath = MDUtilities.AutoAddIndexToFileName(exportFilePath);
            globalDocument.Close();

            return exportFilePath;
        }

        /// <summary>
        /// Process the file rotate in JP2 or PDF process.
        /// </summary>
        /// <param name="saveImageFilePath"></param>
        /// <returns>return true/false that is over on 1 pages or not.</returns>
        public bool jp2AndPDFRotateProcessing(string saveImageFilePath)
        {
            // Rotation is requested through the preparation mode, so the page is turned clockwise
            // as it is opened; skew correction stays off.
            PrepareImageMode prepareImageMode = engineLoader.Engine.CreatePrepareImageMode();
            prepareImageMode.CorrectSkew = false;
            prepareImageMode.Rotation = RotationTypeEnum.RT_Clockwise;

            // Lowercase '.jp2' files are rotated and written back as JPEG 2000; every other path
            // is treated as a PDF.
            if (Path.GetExtension(saveImageFilePath).Equals(".jp2")) //JP2, when do rotate.
            {
                ImageDocument imageDoc = engineLoader.Engine.OpenImageFile(saveImageFilePath, prepareImageMode);
                ImageColorTypeEnum colorType = imageDoc.ImageColorType;

                FREngine.Image image = null;
                ImageFileFormatEnum imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kColor;
                switch (colorType)
                {
                    case ImageColorTypeEnum.ICT_Color:
                        image = imageDoc.ColorImage;
                        imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kColor;
                        break;
                    case ImageColorTypeEnum.ICT_Gray:
                        image = imageDoc.GrayImage;
                        imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kGray;
                        break;
                    case ImageColorTypeEnum.ICT_BlackWhite:
                        image = imageDoc.BlackWhiteImage;
                        imageFileFormat = ImageFileFormatEnum.IFF_Jpeg2kGray;
                        break;
                    default:
                        break;
                }

                // The rotated image overwrites the source file.
                image.WriteToFile(saveImageFilePath, imageFileFormat);
            }
            else //PDF, when do rotate.
            {
                FRDocument globalDocument = engineLoader.Engine.CreateFRDocument();
                // The source is first copied to the path that MDUtilities.AutoAddIndexToFileName
                // returns, and the engine reads that copy, so the original can be deleted and
                // rewritten below.
                string renameTempPath = MDUtilities.AutoAddIndexToFileName(saveImageFilePath);
                File.Copy(saveImageFilePath, renameTempPath);

                globalDocument.AddImageFile(renameTempPath, prepareImageMode);

                // Multi-page files are left unchanged: the copy is removed, and false tells the
                // caller that no rotation happened.
                if (globalDocument.Pages.Count > 1) //File over one page, it can't do any action.
                {
                    globalDocument.Close();
                    File.Delete(renameTempPath);
                    return false;
                }
                // The original is deleted only after the single-page check passes, which frees its
                // path for the rotated export.
                File.Delete(saveImageFilePath);
                PDFExportParams exportParams = engineLoader.Engine.CreatePDFExportParams();
                exportParams.ResolutionType = PDFResolutionTypeEnum.PRT_Source; //save with same resoluton as source image has
                exportParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnly; //save result as "image with text under" cause text from byte images is observed much better
                exportParams.PDFAComplianceMode = PDFAComplianceModeEnum.PCM_None; // use simple compliance with Adobe PDF Reference ver 1.3
                // Picture format and JPEG quality follow the same bitDepth and compression rules
                // as imageProcessing; no encryption settings are applied here.
                switch (bitDepth)
                {
                    case 1:
                        exportParams.PictureCompressionParams.BwPictureFormats = compression;//save in 1-bit format
                        break;
                    case 8:
                        exportParams.PictureCompressionParams.GrayPictureFormats = compression; //save in 8-bit format
                        break;
                    case 24:
                    default:
                        exportParams.PictureCompressionParams.ColorPictureFormats = compression;//save in 24-bit format
                        break;
                }
                if ((compression != 32 && bitDepth == 24) || (compression != 32 && bitDepth == 8) || (compression != 8 && bitDepth == 1))
                {
                    if (JpegQuality <= 0)
                        exportParams.PictureCompressionParams.JpegQuality = 1;
                    else if (JpegQuality > 100)
                        exportParams.PictureCompressionParams.JpegQuality = 100;
                    else
                        exportParams.PictureCompressionParams.JpegQuality = JpegQuality;
                }

                globalDocument.Export(saveImageFilePath, FileExportFormatEnum.FEF_PDF, exportParams);

                globalDocument.Close();
                // The temporary copy is removed once the rotated PDF is written.
                File.Delete(renameTempPath);
            }

            // true is returned for every JP2 file and for single-page PDFs.
            return true;
        }

        /// <summary>
        /// Combine save filename and file extension.
        /// </summary>
        /// <param name="sourceImagePath"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        private string combineSaveFilenameAndFileExtension(string sourceImagePath, FileExportFormatEnum extension)
        {
            // Maps the export format to an extension, and any format not listed gets '.pptx'. For
            // example, 'scan01' with FEF_DOCX gives 'scan01.docx'. Callers pass a base file name
            // without an extension.
            switch (extension)
            {
                case FileExportFormatEnum.FEF_RTF:
                    return sourceImagePath + ".rtf";
                case FileExportFormatEnum.FEF_HTMLUnicodeDefaults:
                    return sourceImagePath + ".html";
                case FileExportFormatEnum.FEF_XLS:
                    return sourceImagePath + ".xls";
                case FileExportFormatEnum.FEF_PDF:
                    return sourceImagePath + ".pdf";
                case FileExportFormatEnum.FEF_TextUnicodeDefaults:
                    return sourceImagePath + ".txt";
                case FileExportFormatEnum.FEF_XML:
                    return sourceImagePath + ".xml";
                case FileExportFormatEnum.FEF_DOCX:
                    return sourceImagePath + ".docx";
                case FileExportFormatEnum.FEF_XLSX:
                    return sourceImagePath + ".xlsx";
                default:
                    return sourceImagePath + ".pptx";
            }
        }

        /// <summary>
        /// Destruct OCR EngineLoader.
        /// </summary>
        public void unloadEngine()
        {
            // Dispose releases the engine, and clearing the field makes a repeated call do
            // nothing. Afterwards every processing method would meet a null engineLoader, so this
            // must be the last call on the instance.
            if (engineLoader != null)
            {
                engineLoader.Dispose();
                engineLoader = null;
            }
        }
    }
}
