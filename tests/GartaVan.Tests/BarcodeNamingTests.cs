/*
 * Checks barcode-based file naming by driving the running program end to end. Each test draws
 * pages carrying Code 128 barcodes with ZXing and loads them into the scanner feeder through
 * App.LoadFeeder. It then clicks the scan button on the UI thread and compares the files written
 * into a new temporary folder. Setup puts the naming settings in place and selects that folder
 * before ScanSetup and the click. Tests that open a dialog call Scan from a second thread, so the
 * test thread can answer the dialog through App.Ui while Scan waits. Static state such as
 * MDUtilities.barcodeFuncType, MDUtilities.barcodeString and Settings.Default is shared between
 * tests, and the tests reset it themselves.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GartaVan.Properties;
using NTwain;
using NTwain.Data;
using Xunit;

namespace GartaVan.Tests
{
    public class BarcodeNamingTests
    {
        // A 200-dpi page with a Code 128 barcode for each text (none for no text), one under the other.
        static Bitmap Page(params string[] texts)
        {
            // The height grows by 250 px per barcode. Page() is a blank 700x300 page, Page("A1")
            // is 700x550, and Page("PV-2", "PV-X") is 700x800; the preview test relies on that
            // difference in height.
            var page = new Bitmap(700, 300 + 250 * texts.Length);
            page.SetResolution(200, 200);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                // Each barcode is 500x120 and is drawn at x 100, y 100 + 250 * i. The second
                // barcode therefore starts at y 350, leaving 130 px of white below the first.
                var writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 500, Height = 120 } };
                for (int i = 0; i < texts.Length; i++)
                    g.DrawImage(writer.Write(texts[i]), 100, 100 + 250 * i);
            }
            return page;
        }

        // Scans the pages as JPEG under the barcode method and function into a fresh folder; returns
        // the folder's files, relative, in name order.
        static string[] Scan(BARCODE_FUNCTION_TYPE function, bool subFolder, bool combine, params Bitmap[] pages)
        {
            string dir = Setup(function, subFolder);
            // The feeder is configured as feeder on, simplex, 24-bit at 200 dpi, and CombineImage
            // follows the combine argument. The pages become the feeder's content in the order
            // given.
            App.LoadFeeder("Feeder=1\nDuplex=0\nBitDepth=24\nDpi=200\nCombineImage=" + (combine ? "1" : "0") + "\n", pages);
            App.ScanSetup();
            // The thumbnail count before the click is the baseline. The wait expects it to grow by
            // one per page, capped at 500, and it also needs the scan button to be enabled again,
            // which marks the end of the pass.
            int before = App.Ui(f => f.jThumbnailView.Items.Count);
            // Post queues the click instead of running it to completion, so the test thread is
            // free to poll with WaitFor while the scan runs.
            App.Post(f => App.Field<ToolStripSplitButton>("scanButton").PerformButtonClick());
            App.WaitFor(f => f.jThumbnailView.Items.Count == Math.Min(before + pages.Length, 500) && App.Field<ToolStripSplitButton>("scanButton").Enabled);
            return Files(dir);
        }

        static string Setup(BARCODE_FUNCTION_TYPE function, bool subFolder)
        {
            // Six hex characters of a new Guid give each scan its own folder, so Files sees only
            // this test's output.
            string dir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Barcode" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(dir);
            App.Ui(f =>
            {
                Settings.Default.MAIN_ScanModeIndex = (int)SCAN_MODE.NORMAL_SCAN;
                Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                MDUtilities.barcodeFuncType = function;
                // Cleared because the last barcode read carries over to later pages without one
                // (see the folder-mode tests). Without this, a previous test's barcode or error
                // name could name this test's first page.
                MDUtilities.barcodeString = string.Empty;
                App.Field<MDFileNamingForm>("FileNamingForm").subFolderCheckBox.Checked = subFolder;
                App.Field<ToolStripMenuItem>("barcodeSuffixMenuItem").PerformClick();
                App.Field<ToolStripMenuItem>("jpegMenuItem").PerformClick();
                var location = App.Field<ToolStripComboBox>("locationComboBox");
                // The new folder is inserted before the last two items, and after the insertion it
                // sits at Count - 3. With 4 items, it goes in at index 2, the count becomes 5, and
                // index 2 is selected.
                location.Items.Insert(location.Items.Count - 2, dir);
                location.SelectedIndex = location.Items.Count - 3;
            });
            return dir;
        }

        static string[] Files(string dir)
        {
            // Paths are made relative by cutting the folder and one separator. Ordinal order puts
            // "A1(1).jpg" before "A1.jpg" because '(' sorts below '.', which the folder-mode
            // expectation relies on.
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(p => p.Substring(dir.Length + 1)).OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }

        static string Sub(params string[] parts)
        {
            // Joining with the platform's separator lets expected sub-folder paths match Files'
            // output on any OS.
            return string.Join(Path.DirectorySeparatorChar.ToString(), parts);
        }

        [Fact]
        public void EachPageIsNamedByItsBarcode()
        {
            Assert.Equal(new[] { "INV-001.jpg", "INV-002.jpg" }, Scan(BARCODE_FUNCTION_TYPE.SaveAsFileName, false, false, Page("INV-001"), Page("INV-002")));
        }

        [Fact]
        public void AHeadingAboveTheBarcodeIsNotReadAsABarcode()
        {
            // Read with "try harder", this heading gave a UPC-E code 15394774, which named the page.
            // The scanner takes a page file without a resolution as 8.5 inches wide: at 1700 px and 200 dpi it is not resized.
            var page = new Bitmap(1700, 1100);
            // 1700 px at 200 dpi is 8.5 inches. The heading is drawn at y 50, and the PureBarcode
            // Code 128 (bars only, no text line) is drawn at y 400 below it.
            page.SetResolution(200, 200);
            using (Graphics g = Graphics.FromImage(page))
            using (var font = new Font("DejaVu Sans", 50, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                g.DrawString("Delivery note", font, Brushes.Black, 150, 50);
                var writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 800, Height = 200, Margin = 10, PureBarcode = true } };
                g.DrawImage(writer.Write("INV-2001"), 150, 400);
            }
            Assert.Equal(new[] { "INV-2001.jpg" }, Scan(BARCODE_FUNCTION_TYPE.SaveAsFileName, false, false, page));
        }

        [Fact]
        public void EachPagesPreviewIsKeptUnderItsOwnName()
        {
            // The thumbnail count before the scan serves as the index where this scan's entries
            // start in previewFileList, through Skip(before).
            int before = App.Ui(f => f.jThumbnailView.Items.Count);
            Scan(BARCODE_FUNCTION_TYPE.SaveAsFileName, false, false, Page("PV-1"), Page("PV-2", "PV-X"));
            string[] previews = App.Ui(f => App.Field<System.Collections.Generic.List<string>>("previewFileList").Skip(before).ToArray());
            // The second page carries two barcodes but is expected under PV-2, the upper one.
            Assert.Equal(new[] { "PV-1.jpg", "PV-2.jpg" }, previews.Select(Path.GetFileName).ToArray());
            // The second page is the taller one.
            using (var first = Image.FromFile(previews[0]))
            using (var second = Image.FromFile(previews[1]))
                Assert.True(first.Height < second.Height);
        }

        [Fact]
        public void FolderModeFilesPagesIntoBarcodeFoldersAndAPageWithoutOneFollowsTheLast()
        {
            // The blank middle page follows A1 into the A1 folder. The "(1)" keeps it from
            // overwriting the first A1.jpg, and B2 then opens a new folder.
            Assert.Equal(new[] { Sub("A1", "A1(1).jpg"), Sub("A1", "A1.jpg"), Sub("B2", "B2.jpg") },
                Scan(BARCODE_FUNCTION_TYPE.SaveAsDirectory, true, false, Page("A1"), Page(), Page("B2")));
        }

        [Fact]
        public void FolderModeSendsAPageBeforeAnyBarcodeToTheErrorFolder()
        {
            // A blank first page has no earlier barcode to follow, so it goes to the
            // [BARCODEERROR] folder under that name.
            Assert.Equal(new[] { Sub("A1", "A1.jpg"), Sub("[BARCODEERROR]", "[BARCODEERROR].jpg") },
                Scan(BARCODE_FUNCTION_TYPE.SaveAsDirectory, true, false, Page(), Page("A1")));
        }

        [Fact]
        public void FileNameModesSendAPageWithoutBarcodeToTheErrorFolder()
        {
            Assert.Equal(new[] { "C3.jpg", Sub("[BARCODEERROR]", "[BARCODEERROR].jpg") },
                Scan(BARCODE_FUNCTION_TYPE.SaveAsFileName, false, false, Page("C3"), Page()));
            // The multi-page mode also keeps the error name for the pages that follow.
            Assert.Equal(new[] { Sub("[BARCODEERROR]", "[BARCODEERROR].jpg") },
                Scan(BARCODE_FUNCTION_TYPE.SaveAsFileNameAndMulitipages, false, false, Page()));
            // After the multi-page scan, barcodeString holds the error folder name; this carried
            // value is what names the pages that follow.
            Assert.Equal(MDUtilities.barcodeErrorFolderName, MDUtilities.barcodeString);
        }

        [Fact]
        public void IllegalCharactersBecomeSpacesWithAWarning()
        {
            string[] files = null;
            // The warning is a modal message box that blocks the scan until it is closed. Scan
            // therefore runs on its own thread while this thread closes the box.
            var scan = new System.Threading.Thread(() => files = Scan(BARCODE_FUNCTION_TYPE.SaveAsFileName, false, false, Page("AB/12:3")));
            scan.Start();
            App.WaitFor(f => Application.OpenForms.Cast<Form>().Any(m => m.GetType().Name == "MessageBoxForm"));
            App.Ui(f =>
            {
                // Mono's message box keeps its text in a field of its own.
                Form box = Application.OpenForms.Cast<Form>().First(m => m.GetType().Name == "MessageBoxForm");
                // '/' and ':' each become a space, so "AB/12:3" turns into "AB 12 3". EndsWith is
                // used because the message has other text before the name.
                Assert.EndsWith("AB 12 3", (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box));
                box.Close();
            });
            // Joining after the box is closed guarantees files has been assigned before the
            // assertion.
            scan.Join();
            Assert.Equal(new[] { "AB 12 3.jpg" }, files);
        }

        [Fact]
        public void ACombinedPageWithSeveralBarcodesAsksWhichOne()
        {
            string[] files = null;
            // Combine is on and one page holds two barcodes, which makes the program ask which
            // barcode to use.
            var scan = new System.Threading.Thread(() => files = Scan(BARCODE_FUNCTION_TYPE.SaveAsFileName, false, true, Page("TOP1", "LOW2")));
            scan.Start();
            App.WaitFor(f => App.OpenForm<CombineImageForm>() != null);
            App.Ui(f =>
            {
                CombineImageForm choice = App.OpenForm<CombineImageForm>();
                // The choices are listed top to bottom. Selecting index 1 picks LOW2, the lower
                // barcode, which then names the file.
                Assert.Equal(new object[] { "TOP1", "LOW2" }, choice.barcodeComboBox.Items.Cast<object>().ToArray());
                choice.barcodeComboBox.SelectedIndex = 1;
                choice.okButton.PerformClick();
            });
            scan.Join();
            // The feeder config turned combining on in the persistent settings, so it is switched
            // off for later tests.
            App.Ui(f => Settings.Default.SCANNER_bCombineImage = false);
            Assert.Equal(new[] { "LOW2.jpg" }, files);
        }

        [Fact]
        public void FramePreviewScansOnePageAt200DpiAndRestoresTheSettings()
        {
            // The steps are done by hand instead of through Scan because this scan is started from
            // the naming dialog's frame button.
            Setup(BARCODE_FUNCTION_TYPE.SaveAsFileName, false);
            App.LoadFeeder("Feeder=1\n", Page("F1"), Page("F2"));
            App.ScanSetup();
            int before = App.Ui(f => f.jThumbnailView.Items.Count);
            App.Ui(f =>
            {
                // Setting 300 dpi and book mode beforehand lets the test check that both come back
                // after the 200 dpi preview.
                App.Field<TwainSession>("ntwain").CurrentSource.Capabilities.ICapXResolution.SetValue(300);
                App.Field<TwainSession>("ntwain").CurrentSource.Capabilities.ICapYResolution.SetValue(300);
                Settings.Default.MAIN_ScanModeIndex = (int)SCAN_MODE.BOOK_SCAN;
                Settings.Default.MAIN_ScanRealTimeDisplay = false;
                // The image view is cleared first so the later NotNull check shows that the
                // preview filled it.
                f.imageViewPictureBox.Image = null;
            });
            // Post keeps the test thread free while the naming dialog is open.
            App.Post(f => App.Field<ToolStripMenuItem>("fileNamingSettingsMenuItem").PerformClick());
            App.WaitFor(f => App.Field<MDFileNamingForm>("FileNamingForm").Visible);
            App.Ui(f => App.Field<MDFileNamingForm>("FileNamingForm").barcodeFrameButton.PerformClick());
            // TWAIN state 4 means the source is open but no longer enabled, so the transfer has
            // ended. One new thumbnail means only the first of the two feeder pages was scanned.
            App.WaitFor(f => f.jThumbnailView.Items.Count == before + 1 && App.Field<TwainSession>("ntwain").State == 4);
            // Setting DialogResult closes the dialog.
            App.Ui(f => App.Field<MDFileNamingForm>("FileNamingForm").DialogResult = DialogResult.Cancel);

            string file = App.Ui(f => f.jThumbnailView.Items[before].Tag.ToString());
            Assert.Equal("F1.jpg", Path.GetFileName(file));
            Assert.NotNull(App.Ui(f => f.imageViewPictureBox.Image));
            // The stand-in takes the feeder page as 8.5 inches wide: 1700 pixels at 200 dpi.
            using (var image = Image.FromFile(file))
                Assert.Equal(1700, image.Width);
            // The resolution is read back through the private GetCapabilityOneValue method to
            // confirm that 300 dpi was restored after the preview.
            Assert.Equal((short)300, App.Ui(f => (short)typeof(mainForm).GetMethod("GetCapabilityOneValue", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { CapabilityId.ICapXResolution })));
            Assert.Equal((int)SCAN_MODE.BOOK_SCAN, Settings.Default.MAIN_ScanModeIndex);
            // Scan mode is put back to normal so later tests start from the usual state.
            App.Ui(f => Settings.Default.MAIN_ScanModeIndex = (int)SCAN_MODE.NORMAL_SCAN);
        }
    }
}
