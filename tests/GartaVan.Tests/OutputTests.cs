/*
 * Drives the main window's five output actions on one drawn page. ScannedPage draws text onto a
 * JPEG in a fresh folder and makes it the only entry in the window's file, preview and thumbnail
 * lists, with its thumbnail checked. Most tests then invoke a private handler by reflection,
 * answer the dialog it opens with Answer or ClickInDialog, and wait for the resulting text, PDF,
 * WAV, mail or copied file before checking its contents. OcrForm presets the OCR dialog's folder
 * and format, and RunTool shells out to the PDF tools. Several tests put back shared window state,
 * settings or environment variables when they finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GartaVan.Properties;
using Xunit;

namespace GartaVan.Tests
{
    /// <summary>The five buttons that send the checked pages out: OCR, read aloud, print, e-mail, cloud.</summary>
    public class OutputTests
    {
        /// <summary>
        /// Every test's folder sits under this temp path, and ScannedPage recreates its own
        /// subfolder, so a rerun starts empty.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Output");

        /// <summary>A fresh folder under Dir and, in the thumbnail view as a scan leaves it, one checked page with text.</summary>
        static string ScannedPage(string name)
        {
            string folder = Path.Combine(Dir, name);
            // The recursive delete clears outputs from an earlier run, such as page.txt or a
            // Dropbox copy, which would otherwise satisfy the File.Exists waits at once.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            string page = Path.Combine(folder, "page.jpg");
            using (var bmp = new Bitmap(1240, 800))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 48))
            {
                g.Clear(Color.White);
                g.DrawString("Quarterly garden report", font, Brushes.Black, 60, 300);
                // The 300 dpi density is set after drawing and before saving, so the JPEG carries
                // it.
                bmp.SetResolution(300, 300);
                bmp.Save(page, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            App.Ui(w =>
            {
                // All three lists are cleared before the page is added, so the window holds
                // exactly this one page at index 0, whatever earlier tests left.
                App.Field<List<string>>("fileList").Clear();
                App.Field<List<Bitmap>>("thumbnailList").Clear();
                App.Field<List<string>>("previewFileList").Clear();
                App.Field<List<string>>("fileList").Add(page);
                App.Field<List<string>>("previewFileList").Add(page);
                App.Field<List<Bitmap>>("thumbnailList").Add(new Bitmap(page).GetThumbnailImage(120, 80, null, IntPtr.Zero) as Bitmap);
                // ReLoadItems rebuilds the view from the file array and the thumbnails, so the
                // check has to come after it; item 0 matches fileList[0].
                w.jThumbnailView.ReLoadItems(App.Field<List<string>>("fileList").ToArray(), App.Field<List<Bitmap>>("thumbnailList"));
                w.jThumbnailView.Items[0].Checked = true;
            });
            return page;
        }

        /// <summary>
        /// Names ending in _Click get a (null, EventArgs.Empty) pair; any other name, such as
        /// ocrProcessing, is invoked with no arguments. The call is posted, and the tests that use
        /// it then wait for the dialog it opens.
        /// </summary>
        static void Call(string handler)
        {
            App.Post(w => typeof(mainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(w, handler.EndsWith("_Click") ? new object[] { null, EventArgs.Empty } : null));
        }

        /// <summary>Waits for the program's dialog T and clicks its button (a designer field).</summary>
        static void Answer<T>(string button) where T : Form
        {
            // Both existence and visibility are awaited, because the window keeps settings forms
            // such as OCRSettingsForm as fields before they are shown.
            App.WaitFor(w => App.OpenForm<T>() != null && App.OpenForm<T>().Visible);
            // The lookup covers public and non-public fields, so a designer field of either access
            // is found; PerformClick raises the button's Click as a user click would.
            App.Ui(w => ((Button)typeof(T).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .GetValue(App.OpenForm<T>())).PerformClick());
        }

        /// <summary>Clicks the button with this text in the dialog over the main window (a message box or print dialog).</summary>
        static void ClickInDialog(string text)
        {
            // all is declared null first so the lambda can call itself; it yields a control and
            // then each of its descendants, depth first.
            Func<Control, IEnumerable<Control>> all = null;
            all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
            // Only forms other than the main window are searched; First throws if no button has
            // exactly this text, which fails the test.
            App.Ui(w => Application.OpenForms.Cast<Form>().Where(f => f != w).SelectMany(all).OfType<Button>().First(b => b.Text == text).PerformClick());
            // Waits until only the main window is left, so the dialog is gone before the next
            // step.
            App.WaitFor(w => Application.OpenForms.Count == 1);
        }

        static MDOCRSettingForm OcrForm(string folder, OCR_FILEFORMAT format, bool multiPage)
        {
            return App.Ui(w =>
            {
                var form = App.Field<MDOCRSettingForm>("OCRSettingsForm");
                // The folder goes in before the last two entries. With n items after the insert it
                // sits at n - 3; for example, 4 items before give 5 after and index 2.
                form.locationComboBox.Items.Insert(form.locationComboBox.Items.Count - 2, folder);
                Settings.Default.OCR_LocationIndex = form.locationComboBox.Items.Count - 3;
                Settings.Default.OCR_FileFormatIndex = (int)format;
                Settings.Default.OCR_PDF_bMultiplePages = multiPage;
                // The window's own dialog instance is returned, so a caller can wait for it to
                // show and change it further.
                return form;
            });
        }

        static string RunTool(string program, string arguments)
        {
            // Only standard output is redirected, so a tool that writes only to standard error
            // returns an empty string.
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read to the end before WaitForExit, because waiting first can stall once a
            // tool fills the pipe.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        [Fact]
        public void OcrButtonRecognizeWritesTheCheckedPageAsTextInTheChosenFolder()
        {
            string page = ScannedPage("ocr");
            OcrForm(Path.GetDirectoryName(page), OCR_FILEFORMAT.TXT, false);
            Call("ocrButton_Click");
            Answer<MDOCRSettingForm>("recognizeButton");
            // TXT output is expected beside the page under the same base name: page.jpg gives
            // page.txt.
            string txt = Path.ChangeExtension(page, ".txt");
            // The wait also requires the progress form to have closed, so the text is read only
            // after recognition has finished.
            App.WaitFor(w => File.Exists(txt) && App.OpenForm<ProgressBarForm>() == null);
            Assert.Contains("garden report", File.ReadAllText(txt));
        }

        [Fact]
        public void OcrOfTwoPagesAsOneProtectedPdfWritesOneDocumentNamedAfterTheFirst()
        {
            string page = ScannedPage("ocrpdf");
            string second = Path.Combine(Path.GetDirectoryName(page), "second.jpg");
            File.Copy(page, second);
            App.Ui(w =>
            {
                App.Field<List<string>>("fileList").Add(second);
                // The second page reuses the first page's thumbnail bitmap; only the file behind
                // it differs.
                App.Field<List<Bitmap>>("thumbnailList").Add(App.Field<List<Bitmap>>("thumbnailList")[0]);
                w.jThumbnailView.ReLoadItems(App.Field<List<string>>("fileList").ToArray(), App.Field<List<Bitmap>>("thumbnailList"));
                // Both items are checked, so both pages go into the same recognition run.
                w.jThumbnailView.Items[0].Checked = w.jThumbnailView.Items[1].Checked = true;
            });
            var form = OcrForm(Path.GetDirectoryName(page), OCR_FILEFORMAT.PDF, true);
            Call("ocrButton_Click");
            App.WaitFor(w => form.Visible);
            // Encryption is set on the dialog only once it is visible, and before Recognize is
            // pressed.
            App.Ui(w =>
            {
                form.PDF_EncryptionState = true;
                form.PDF_EncryptionPassword = form.PDF_VerifyPassword = "secret1";
            });
            Answer<MDOCRSettingForm>("recognizeButton");
            string pdf = Path.ChangeExtension(page, ".pdf");
            App.WaitFor(w => File.Exists(pdf) && App.OpenForm<ProgressBarForm>() == null);
            // A multipage PDF is named after the first checked page only, so no second.pdf may
            // appear.
            Assert.False(File.Exists(Path.ChangeExtension(second, ".pdf")));
            // Without the user password pdfinfo writes nothing to standard output. With -upw it
            // has to report both pages.
            Assert.Equal("", RunTool("pdfinfo", "\"" + pdf + "\""));
            Assert.Matches(@"Pages:\s+2", RunTool("pdfinfo", "-upw secret1 \"" + pdf + "\""));
            Assert.Contains("garden report", RunTool("pdftotext", "-upw secret1 \"" + pdf + "\" -"));
            // The window's OCR form is shared with later tests, so its encryption is switched back
            // off.
            App.Ui(w => form.PDF_EncryptionState = false);
        }

        [Fact]
        public void OcrWithNothingCheckedAsksForAPage()
        {
            ScannedPage("none");
            // The only page is unchecked, so ocrProcessing runs with nothing checked.
            App.Ui(w => w.jThumbnailView.Items[0].Checked = false);
            Call("ocrProcessing");
            // Any second open form counts as the prompt, and no progress form may have started.
            App.WaitFor(w => Application.OpenForms.Count > 1);
            Assert.Null(App.OpenForm<ProgressBarForm>());
            ClickInDialog("OK");
        }

        [Fact]
        public void OcrSettingsShowTheStoredCompressionAndClearForgetsTheSavedFolders()
        {
            string folder = Path.GetDirectoryName(ScannedPage("ocrsettings"));
            MDOCRSettingForm form = App.Ui(w =>
            {
                // The engine's colour LZW (4); Auto (0x20) is the default.
                Settings.Default.OCR_PDF_RGBEncodingValue = 4;
                Settings.Default.OCR_Locations = new System.Collections.Specialized.StringCollection { folder };
                // Index 1 with one stored folder is expected to show that folder as the box's
                // text.
                Settings.Default.OCR_LocationIndex = 1;
                // A new RGB form replaces the window's field, so it is built from the settings
                // just written and shows the colour compression.
                var fresh = new MDOCRSettingForm { pixelType = NTwain.Data.PixelType.RGB };
                typeof(mainForm).GetField("OCRSettingsForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(w, fresh);
                return fresh;
            });
            Call("ocrButton_Click");
            App.WaitFor(w => form.Visible);
            App.Ui(w =>
            {
                var compression = (ComboBox)typeof(MDOCRSettingForm).GetField("pdfCompressionComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(4, Convert.ToInt32(compression.SelectedValue));
                Assert.Equal(folder, form.locationComboBox.Text);
                // Choosing the last entry clears the stored folders: afterwards the box has three
                // entries and OCR_Locations is empty.
                form.locationComboBox.SelectedIndex = form.locationComboBox.Items.Count - 1;
                Assert.Equal(3, form.locationComboBox.Items.Count);
                Assert.Empty(Settings.Default.OCR_Locations);
                Settings.Default.OCR_PDF_RGBEncodingValue = 0x20;
            });
            // Cancel closes the dialog without starting recognition.
            Answer<MDOCRSettingForm>("cancelButton");
        }

        [Fact]
        public void ReadAloudSpeaksTheCheckedPagesText()
        {
            string page = ScannedPage("tts");
            string wav = Path.Combine(Path.GetDirectoryName(page), "speech.wav");
            // The test expects the spoken output in the file this variable names. The variable is
            // cleared once the file appears.
            Environment.SetEnvironmentVariable("GARTAVAN_TTS_WAV", wav);
            Call("TTSButton_Click");
            Answer<MDTTSForm>("OKButton");
            // The wait also requires that no page.txt exists beside the page once the WAV is
            // written.
            App.WaitFor(w => File.Exists(wav) && !File.Exists(Path.ChangeExtension(page, ".txt")));
            Environment.SetEnvironmentVariable("GARTAVAN_TTS_WAV", null);
            // A few words of speech are more than a second of 22 kHz 16-bit audio.
            Assert.True(new FileInfo(wav).Length > 44100);
        }

        [Fact]
        public void PrintingTheCheckedPagesPrintsEachAsItsOwnJob()
        {
            // Mono prints, even to a preview, only when a printer is installed (.ci/run sets up a CUPS PDF queue).
            Assert.NotEqual(0, PrinterSettings.InstalledPrinters.Count);
            string page = ScannedPage("print");
            var printed = new List<string>();
            App.Ui(w =>
            {
                var helper = App.Field<PrintHelper>("printHelper");
                // The real controller is kept so it can be put back after both prints. Meanwhile a
                // PreviewPrintController renders pages in memory.
                var controller = helper.printer.PrintController;
                // Each PrintPage records helper.ImageFile, so printed lists the file behind every
                // page printed.
                PrintPageEventHandler record = (s, e) => printed.Add(helper.ImageFile);
                helper.printer.PrintController = new PreviewPrintController();
                helper.printer.PrintPage += record;
                // GetCheckedFiles and printFiles are called directly, so the print dialog is
                // skipped.
                var files = typeof(mainForm).GetMethod("GetCheckedFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w, null);
                typeof(mainForm).GetMethod("printFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w, new[] { files });
                helper.printer.PrintPage -= record;

                // The button launch's Copy prints in portrait on a printer that defaults to landscape,
                // and a PDF, whatever the case of its extension, is sent as a blank page.
                string pdf = Path.ChangeExtension(page, ".PDF");
                // Only a PDF header is written, which is enough for the file to count as a PDF
                // here.
                File.WriteAllText(pdf, "%PDF-1.4\n");
                var landscape = new List<bool>();
                PrintPageEventHandler orientation = (s, e) => landscape.Add(e.PageSettings.Landscape);
                helper.printer.PrintPage += orientation;
                // The printer's default is landscape while the helper asks for portrait, and the
                // one recorded page has to report portrait.
                helper.printer.DefaultPageSettings.Landscape = true;
                helper.ImageFile = pdf;
                helper.Landscape = false;
                helper.printing();
                helper.printer.PrintPage -= orientation;
                helper.printer.PrintController = controller;
                Assert.Equal(new[] { false }, landscape);
            });
            // Exactly one page event, for the one checked file.
            Assert.Equal(new[] { page }, printed);
        }

        [Fact]
        public void EmailHandsTheCheckedPagesToTheMailClientAsAttachments()
        {
            string page = ScannedPage("mail");
            string mailDir = Path.Combine(Path.GetDirectoryName(page), "mail");
            // The handler is expected to leave exactly one .eml file in the folder this variable
            // names.
            Environment.SetEnvironmentVariable("GARTAVAN_MAIL_DIR", mailDir);
            // The handler runs synchronously through App.Ui, so the .eml can be read as soon as it
            // returns.
            App.Ui(w => typeof(mainForm).GetMethod("emailButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w, new object[] { null, null }));
            string eml = File.ReadAllText(Directory.GetFiles(mailDir, "*.eml").Single());
            Assert.Contains("Subject: Emailing: page.jpg", eml);
            Assert.Contains("filename=\"page.jpg\"", eml);
            string base64 = Convert.ToBase64String(File.ReadAllBytes(page));
            // MIME base64 body lines are 76 characters long, so the first 76 characters of the
            // encoded page appear unbroken in the message.
            Assert.Contains(base64.Substring(0, 76), eml);
        }

        [Fact]
        public void CloudCopiesTheCheckedPagesIntoTheDropboxFolderFoundFromHostDb()
        {
            string page = ScannedPage("cloud");
            string config = Path.Combine(Path.GetDirectoryName(page), "config");
            string dropbox = Path.Combine(Path.GetDirectoryName(page), "Dropbox");
            Directory.CreateDirectory(Path.Combine(config, "Dropbox"));
            Directory.CreateDirectory(dropbox);
            // host.db gets two lines: "0", then the Dropbox folder path encoded as UTF-8 base64,
            // which the program has to read back to find the folder.
            File.WriteAllLines(Path.Combine(config, "Dropbox", "host.db"), new[] { "0", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(dropbox)) });
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // XDG_CONFIG_HOME points the lookup at this config folder; the old value is put back
            // in finally.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // The upload's worker thread must leave the thumbnail view to the UI thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // A new MDCloudForm replaces the window's field, so nothing from an earlier use of
                // the dialog carries over.
                App.Ui(w => typeof(mainForm).GetField("CloudForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(w, new MDCloudForm()));
                Call("cloudButton_Click");
                Answer<MDCloudForm>("OKButton");
                App.WaitFor(w => File.Exists(Path.Combine(dropbox, "page.jpg")));
                // The cloud mark is drawn over the thumbnail's top left corner, and no error is shown.
                App.WaitFor(w => ((Bitmap)w.jThumbnailView.LargeImageList.Images[1]).GetPixel(5, 5).ToArgb() != Color.White.ToArgb());
                // The pause gives a late error box time to open before the forms are counted.
                System.Threading.Thread.Sleep(500);
                Assert.Equal(1, App.Ui(w => Application.OpenForms.Count));
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            }
            // The copy must be byte-for-byte the same as the page.
            Assert.Equal(File.ReadAllBytes(page), File.ReadAllBytes(Path.Combine(dropbox, "page.jpg")));
        }
    }
}
