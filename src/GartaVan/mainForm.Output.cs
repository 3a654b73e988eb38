/*
 * Sends the files of the checked thumbnails to three outputs: OCR through the recognition engine,
 * printing, and a new mail message through Simple MAPI. Each handler starts from GetCheckedFiles.
 * OCR takes the format, PDF options, language, folder and multi-page choice from OCRSettingsForm,
 * builds ProcessingSettings and hands them to OCRProcessor. Printing goes file by file to
 * printHelper or the shell's print verb. Mail copies one MapiFileDesc per file into an unmanaged
 * block, calls MAPISendMail, then frees the block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FREngine;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region Simple MAPI
        /// <summary>
        /// A class marshalled by value in P/Invoke is passed as a pointer, which is what
        /// MAPISendMail takes for its message. The fields must keep this order and these types to
        /// match the native layout, and strings left null go across as null pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int ulReserved;
            public string lpszSubject;
            public string lpszNoteText;
            public string lpszMessageType;
            public string lpszDateReceived;
            public string lpszConversationID;
            public int flFlags;
            /// <summary>
            /// Left as IntPtr.Zero, so the message has no originator.
            /// </summary>
            public IntPtr lpOriginator;
            /// <summary>
            /// No recipients are filled in (count 0, pointer zero), so the user addresses the
            /// message in the client's dialog.
            /// </summary>
            public int nRecipCount;
            public IntPtr lpRecips;
            /// <summary>
            /// The count and start of the contiguous MapiFileDesc array that emailButton_Click
            /// builds.
            /// </summary>
            public int nFileCount;
            public IntPtr lpFiles;
        }

        /// <summary>
        /// One attachment. emailButton_Click lays these out back to back in unmanaged memory, each
        /// Marshal.SizeOf(MapiFileDesc) bytes apart.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int ulReserved;
            public int flFlags;
            /// <summary>
            /// In Simple MAPI, -1 means the attachment is not placed inside the note text.
            /// </summary>
            public int nPosition;
            /// <summary>
            /// The full path that the mail client reads the file from.
            /// </summary>
            public string lpszPathName;
            /// <summary>
            /// The name shown for the attachment; emailButton_Click uses the path's file name.
            /// </summary>
            public string lpszFileName;
            public IntPtr lpFileType;
        }

        /// <summary>
        /// The flags let the client show a logon dialog if one is needed and show the compose
        /// dialog. MAPISendMail returns MAPI_USER_ABORT when the user cancels, and
        /// emailButton_Click does not report that as an error.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_USER_ABORT = 1;

        [DllImport("mapi32", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);
        #endregion

        /// <summary>
        /// The files of the checked thumbnails, in list order.
        /// </summary>
        private List<string> GetCheckedFiles()
        {
            List<string> files = new List<string>();
            foreach (ListViewItem item in jThumbnailView.Items)
            {
                // Each item's Tag holds the file path of its page.
                if (item.Checked)
                    files.Add(item.Tag.ToString());
            }
            return files;
        }

        private void ocrButton_Click(object sender, EventArgs e)
        {
            // Recognize closes the dialog with Yes; OK only stores the settings.
            if (OCRSettingsForm.ShowDialog(this) == DialogResult.Yes)
                ocrProcessing();
        }

        /// <summary>
        /// OCRs the checked pages into the OCR form's folder, format and language: one document
        /// per page, or one document of all pages for a multi-page PDF. Runs on the UI thread, so
        /// the button launch finds the documents when this returns.
        /// </summary>
        private void ocrProcessing()
        {
            Log.Write("ocrProcessing Start");
            List<string> files = GetCheckedFiles();
            // With nothing checked, the warning is shown before any engine is created.
            if (files.Count == 0)
            {
                using (new CenterDialog(this))
                    MessageBox.Show(this, MDLocalize.GetString("Msg_AtLeastSelectOneOCR"),
                        MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Log.Write("ocrProcessing End");
                return;
            }

            // The bar reaches 10 once the engine is loaded and 15 before the pages run; the
            // processor's steps move it from there.
            ProgressBarForm progressbar = new ProgressBarForm(this);
            progressbar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Initializing"));
            OCRProcessor myOCR = new OCRProcessor(OCR_PROFILE_TYPE.DOCUMENT);
            progressbar.ShowProgress(10);
            // Step messages from the processor are shown in the same progress window.
            myOCR.StepChangedEvent += new OCRProcessor.StepChangedEventHandler(progressbar.ShowMessage);

            progressbar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Preparing"));
            Engine engine = myOCR.engineLoader.Engine;
            ProcessingSettings pSettings = new ProcessingSettings();
            pSettings.FileFormat = GetOCRExportFormat(OCRSettingsForm.GetFileFormat());
            if (pSettings.FileFormat == FileExportFormatEnum.FEF_PDF)
                pSettings.ExportParams = CreateOCRPDFExportParams(engine);
            // The language string is built by GetOCRLanguageName, so Japanese becomes the compound
            // "Japanese,English".
            pSettings.textLanguage = engine.CreateLanguageDatabase().CreateCompoundTextLanguage(GetOCRLanguageName(OCRSettingsForm.GetLanguage()));
            pSettings.ExportDirectory = OCRSettingsForm.GetLocation();
            pSettings.OCRImagePathList = files;
            // A checked multi-page option only counts for PDF; with any other format the pages are
            // still written one document each.
            pSettings.bMultiplePages = pSettings.FileFormat == FileExportFormatEnum.FEF_PDF && OCRSettingsForm.isPDFMultiplePages();

            progressbar.ShowProgress(15);
            if (pSettings.bMultiplePages)
                myOCR.MPTOprocessing(pSettings, progressbar);
            else
                myOCR.batchProcessing(pSettings, progressbar);
            progressbar.ShowMessage(MDLocalize.GetString("Msg_OCRProgress_Complete"));

            // The engine is released before the progress window closes.
            myOCR.unloadEngine();
            progressbar.EndProgress();
            Log.Write("ocrProcessing End");
        }

        /// <summary>
        /// The engine's export format for the OCR form's format. TXT is Unicode text: the
        /// processor names only FEF_TextUnicodeDefaults ".txt".
        /// </summary>
        private static FileExportFormatEnum GetOCRExportFormat(OCR_FILEFORMAT format)
        {
            // Any value not listed below maps to FEF_PPTX.
            switch (format)
            {
                case OCR_FILEFORMAT.DOCX: return FileExportFormatEnum.FEF_DOCX;
                case OCR_FILEFORMAT.PDF: return FileExportFormatEnum.FEF_PDF;
                case OCR_FILEFORMAT.RTF: return FileExportFormatEnum.FEF_RTF;
                case OCR_FILEFORMAT.TXT: return FileExportFormatEnum.FEF_TextUnicodeDefaults;
                case OCR_FILEFORMAT.XLS: return FileExportFormatEnum.FEF_XLS;
                case OCR_FILEFORMAT.XLSX: return FileExportFormatEnum.FEF_XLSX;
                case OCR_FILEFORMAT.XML: return FileExportFormatEnum.FEF_XML;
                default: return FileExportFormatEnum.FEF_PPTX;
            }
        }

        /// <summary>
        /// The engine's language names for OCR and read aloud: East Asian languages with English
        /// for mixed text.
        /// </summary>
        private static string GetOCRLanguageName(OCR_LANGUAGES lang)
        {
            switch (lang)
            {
                case OCR_LANGUAGES.ChinesePRC:
                case OCR_LANGUAGES.ChineseTaiwan:
                case OCR_LANGUAGES.Japanese:
                case OCR_LANGUAGES.Korean:
                    // The enum name is the engine's language name. For example, Korean gives
                    // "Korean,English".
                    return lang + ",English";
                case OCR_LANGUAGES.Cplusplus:
                    // An enum name cannot contain "+", so the C++ entry is spelled out here.
                    return "C++";
                default:
                    return lang.ToString();
            }
        }

        /// <summary>
        /// The OCR form's PDF options: text mode, PDF/A mode, picture compression of the scanned
        /// colour type with its JPEG quality, and the password, whose length picks the key length
        /// as in OCRProcessor.imageProcessing.
        /// </summary>
        private PDFExportParams CreateOCRPDFExportParams(Engine engine)
        {
            PDFExportParams exportParams = engine.CreatePDFExportParams();
            exportParams.TextExportMode = OCRSettingsForm.GetPDF_ExportMode();
            exportParams.PDFAComplianceMode = OCRSettingsForm.GetPDF_ExportFormat();
            // The compression goes only into the picture type that matches the scan's pixel type;
            // the other two keep the engine's defaults.
            if (OCRSettingsForm.pixelType == NTwain.Data.PixelType.BlackWhite)
                exportParams.PictureCompressionParams.BwPictureFormats = OCRSettingsForm.GetPDF_Compression();
            else if (OCRSettingsForm.pixelType == NTwain.Data.PixelType.Gray)
                exportParams.PictureCompressionParams.GrayPictureFormats = OCRSettingsForm.GetPDF_Compression();
            else
                exportParams.PictureCompressionParams.ColorPictureFormats = OCRSettingsForm.GetPDF_Compression();
            // A quality of 0 or below is raised to 1.
            exportParams.PictureCompressionParams.JpegQuality = Math.Max(1, OCRSettingsForm.GetPDF_JPEGQuality());
            if (OCRSettingsForm.PDF_EncryptionState)
            {
                string password = OCRSettingsForm.PDF_EncryptionPassword;
                // A password shorter than 16 characters is cast by its length, so a 5-character
                // password gives the enum value 5 and an empty one gives 0. Sixteen or more
                // characters give PDFKL_128Bit.
                exportParams.PDFFeatures.EncryptionInfo.KeyLength = password.Length < 16 ? (PDFKeyLengthEnum)password.Length : PDFKeyLengthEnum.PDFKL_128Bit;
                exportParams.PDFFeatures.EncryptionInfo.IsEncryptionRequested = true;
                exportParams.PDFFeatures.EncryptionInfo.UserPassword = password;
            }
            return exportParams;
        }

        /// <summary>
        /// Prints the checked pages on the printer chosen in the print dialog.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            Log.Write("printButton_Click Start");
            List<string> files = GetCheckedFiles();
            // The dialog is created on first use and kept, so the printer chosen last time is
            // still selected on the next click.
            if (printDialog == null)
            {
                printDialog = new PrintDialog();
                printDialog.UseEXDialog = true;
            }
            // printHelper.printer is set as the document each time, so the chosen printer settings
            // end up on it.
            printDialog.Document = printHelper.printer;
            // With no checked files the dialog is not shown at all, because of the short-circuit.
            if (files.Count > 0 && printDialog.ShowDialog(this) == DialogResult.OK)
                printFiles(files);
            Log.Write("printButton_Click End");
        }

        /// <summary>
        /// Prints each file as its own job. PrintHelper draws images only; PDF files are handed to
        /// the PDF reader's print verb.
        /// </summary>
        private void printFiles(List<string> files)
        {
            foreach (string file in files)
            {
                try
                {
                    // The extension test ignores case, so ".PDF" counts as PDF. A file with no
                    // extension goes to printHelper.
                    if (!Path.GetExtension(file).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        printHelper.ImageFile = file;
                        printHelper.printing();
                    }
                    else if (MDUtilities.CheckPdfReaderAvailable())
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(file);
                        psi.Verb = "print";
                        System.Diagnostics.Process.Start(psi);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Hands the checked pages to the user's mail client as the attachments of a new message
        /// (Simple MAPI). The client shows the message for the user to address and send.
        /// </summary>
        private void emailButton_Click(object sender, EventArgs e)
        {
            Log.Write("emailButton_Click Start");
            List<string> files = GetCheckedFiles();
            // With nothing checked, no mail call is made.
            if (files.Count == 0)
            {
                Log.Write("emailButton_Click End");
                return;
            }
            // One block holds every descriptor. For example, three files take 3 × size bytes, with
            // file i starting at offset i × size.
            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            IntPtr fileDescs = Marshal.AllocHGlobal(size * files.Count);
            List<string> names = new List<string>();
            for (int i = 0; i < files.Count; i++)
            {
                MapiFileDesc fileDesc = new MapiFileDesc();
                fileDesc.nPosition = -1;
                fileDesc.lpszPathName = files[i];
                fileDesc.lpszFileName = Path.GetFileName(files[i]);
                names.Add(fileDesc.lpszFileName);
                // The memory is fresh, so there is no old content to free (false). StructureToPtr
                // makes native copies of the strings, which DestroyStructure releases below.
                Marshal.StructureToPtr(fileDesc, IntPtr.Add(fileDescs, i * size), false);
            }
            MapiMessage message = new MapiMessage();
            // The localized subject is filled with the attachment names, for example "a.jpg,
            // b.jpg".
            message.lpszSubject = string.Format(MDLocalize.GetString("Msg_EmailSubject"), string.Join(", ", names));
            message.nFileCount = files.Count;
            message.lpFiles = fileDescs;
            int result;
            try
            {
                // A zero session lets MAPI log on by itself, and the form's Handle becomes the
                // parent of the client's windows.
                result = MAPISendMail(IntPtr.Zero, Handle, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            catch (Exception ex)
            {
                Log.Write("emailButton_Click : " + ex.Message);
                result = -1;
            }
            finally
            {
                // The copied strings and then the block are freed whatever the result, and only
                // after the call, because the client reads the paths during it.
                for (int i = 0; i < files.Count; i++)
                    Marshal.DestroyStructure(IntPtr.Add(fileDescs, i * size), typeof(MapiFileDesc));
                Marshal.FreeHGlobal(fileDescs);
            }
            // 0 is success and MAPI_USER_ABORT is a cancel; only other codes are shown to the
            // user.
            if (result != 0 && result != MAPI_USER_ABORT)
                MessageBox.Show(this, string.Format(MDLocalize.GetString("Msg_EmailFailed"), result),
                    MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Log.Write("emailButton_Click End");
        }
    }
}
