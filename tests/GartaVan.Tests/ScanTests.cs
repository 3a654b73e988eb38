/*
 * Checks plain scans to disk: file names, thumbnails and page counters after a scan, the header of
 * each single-page format, and multi-page passes joined into one file. The TIFF bit depth, channel
 * count and resolution are also checked for several settings. Each test loads settings and
 * generated pages through Setup, then calls Scan with a format item, which saves into a fresh
 * folder. The tests then poll until the scan button is enabled again and inspect the files.
 * Dispose empties the feeder, restores the first location and JPEG, and deletes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GartaVan.Properties;
using Xunit;

namespace GartaVan.Tests
{
    public class ScanTests : IDisposable
    {
        /// <summary>
        /// Default device settings; a test's own lines are appended after them.
        /// </summary>
        const string Device = "Feeder=1\nDuplex=0\nBitDepth=24\nDpi=200\nDataStreamTypes=0\nCombineImage=0\nColorFree=0\n";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a folder of its own.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "GartaVanScanTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The feeder is reloaded with no pages, so a later test does not scan this test's
            // leftovers.
            Setup("", 0);
            App.Ui(w =>
            {
                App.Field<ToolStripComboBox>("locationComboBox").SelectedIndex = 0;
                App.Field<ToolStripMenuItem>("jpegMenuItem").PerformClick();
            });
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        // The stand-in scanner reads scanner.ini in scan setup (its driver dialog).
        static void Setup(string ini, int pages)
        {
            // Setup reuses the private handler of the Scan Setup button, then waits for the window
            // to become idle.
            App.LoadFeeder(Device + ini, Enumerable.Range(0, pages).Select(Page).ToArray());
            App.Ui(w => Priv.Call(w, "scanSetupButton_Click"));
            App.WaitFor(w => Idle);
        }

        /// <summary>
        /// A white page with a dark blue bar set 30 pixels lower for each page number, so the pages
        /// differ.
        /// </summary>
        static Bitmap Page(int n)
        {
            Bitmap page = new Bitmap(300, 400);
            page.SetResolution(100, 100);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.DarkBlue, 20, 20 + n * 30, 200, 60);
            }
            return page;
        }

        static bool Idle { get { return App.Field<ToolStripSplitButton>("scanButton").Enabled; } }

        static ListView Thumbnails { get { return App.Field<ListView>("jThumbnailView"); } }

        /// <summary>
        /// Files are read only at the top level of the folder, which is why Scan unchecks the
        /// subfolder option.
        /// </summary>
        string[] Files { get { return Directory.GetFiles(dir).OrderBy(f => f).ToArray(); } }

        void Scan(string formatItem)
        {
            Directory.CreateDirectory(dir);
            App.Ui(w =>
            {
                App.Field<ToolStripMenuItem>(formatItem).PerformClick();
                App.Field<ToolStripMenuItem>("sequentialMenuItem").PerformClick();
                App.Field<MDFileNamingForm>("FileNamingForm").subFolderCheckBox.Checked = false;
                ToolStripComboBox location = App.Field<ToolStripComboBox>("locationComboBox");
                // The entry goes ahead of the last two; with 5 entries it lands at index 3, the
                // count becomes 6, and Count - 3 selects it.
                location.Items.Insert(location.Items.Count - 2, dir);
                location.SelectedIndex = location.Items.Count - 3;
                Priv.Call(w, "scanButton_ButtonClick");
            });
        }

        static bool Is(string file, string magic)
        {
            // magic is hex bytes joined by dashes, three characters per byte except the last:
            // "FF-D8-FF" has 8 characters, so 8 / 3 + 1 = 3 bytes are read.
            byte[] head = new byte[magic.Length / 3 + 1];
            // ReadWrite sharing lets the header be read while another handle to the file is still
            // open.
            using (FileStream s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                s.Read(head, 0, head.Length);
            return BitConverter.ToString(head).StartsWith(magic);
        }

        static UtilityForm Dialog()
        {
            App.WaitFor(w => App.OpenForm<UtilityForm>() != null && App.OpenForm<UtilityForm>().Visible);
            return App.OpenForm<UtilityForm>();
        }

        static int PageCount(string file)
        {
            if (file.EndsWith(".pdf"))
                return Regex.Matches(File.ReadAllText(file, System.Text.Encoding.GetEncoding(28591)), @"/Type\s*/Page(?![a-zA-Z])").Count;
            // The image holds the file until it is disposed, so it is disposed right after
            // counting frames.
            using (Image tiff = Image.FromFile(file))
                return tiff.GetFrameCount(FrameDimension.Page);
        }

        // BitsPerSample, SamplesPerPixel and XResolution of the first page of a little-endian TIFF.
        static int[] TiffTags(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            // The first directory's offset is at byte 4; bits and samples default to 1 and dpi to
            // 0 when their tags are absent.
            int ifd = BitConverter.ToInt32(b, 4), bits = 1, samples = 1, dpi = 0;
            for (int i = 0; i < BitConverter.ToUInt16(b, ifd); i++)
            {
                // Each 12-byte directory entry holds the tag at 0, the value count at 4 and, at 8,
                // either the value itself or its offset.
                int e = ifd + 2 + i * 12, tag = BitConverter.ToUInt16(b, e), at = BitConverter.ToInt32(b, e + 8);
                if (tag == 258)
                    bits = BitConverter.ToUInt16(b, BitConverter.ToInt32(b, e + 4) == 1 ? e + 8 : at);
                else if (tag == 277)
                    samples = BitConverter.ToUInt16(b, e + 8);
                else if (tag == 282)
                    dpi = (int)Math.Round((double)BitConverter.ToUInt32(b, at) / BitConverter.ToUInt32(b, at + 4));
            }
            return new[] { bits, samples, dpi };
        }

        [Fact]
        public void ScanSavesNamedPagesWithThumbnailsAndCounters()
        {
            Setup("", 2);
            MDFileNamingForm naming = App.Field<MDFileNamingForm>("FileNamingForm");
            string first = App.Ui(w => naming.GetCurrentFileNameForMethod(FILENAMINGMETHOD.SEQUENTIAL, true, true));
            int items = App.Ui(w => Thumbnails.Items.Count);
            // The label reads as selected/total; the total after the slash must rise by the two
            // new pages.
            int listed = int.Parse(App.Ui(w => App.Field<ToolStripLabel>("selectedAndPagesLabel").Text).Split('/')[1]);
            Scan("jpegMenuItem");
            App.WaitFor(w => Idle && Files.Length == 2 && Thumbnails.Items.Count == items + 2);
            Assert.Equal(Path.Combine(dir, first + ".jpg"), Files[0]);
            Assert.True(Files.All(f => Is(f, "FF-D8-FF")));
            // The new thumbnails come after the existing items and carry the saved paths as their
            // tags, in file order.
            Assert.Equal(Files, App.Ui(w => Thumbnails.Items.Cast<ListViewItem>().Skip(items).Select(i => (string)i.Tag).ToArray()));
            Assert.Equal(2, App.Ui(w => App.Field<System.Collections.Generic.List<string>>("previewFileList").Skip(items).Count(File.Exists)));
            Assert.Equal((listed + 2).ToString(), App.Ui(w => App.Field<ToolStripLabel>("selectedAndPagesLabel").Text).Split('/')[1]);
        }

        [Theory]
        [InlineData("bmpMenuItem", (int)FILE_FORMAT.BMP, "42-4D")]
        [InlineData("jpeg2KMenuItem", (int)FILE_FORMAT.JPEG2K, "00-00-00-0C-6A-50")]
        [InlineData("pdfMenuItem", (int)FILE_FORMAT.PDF, "25-50-44-46")]
        [InlineData("tiffMenuItem", (int)FILE_FORMAT.TIFF, "49-49-2A-00")]
        [InlineData("fastjpegMenuItem", (int)FILE_FORMAT.FASTJPEG, "FF-D8-FF")]
        public void SinglePageFormatsSaveValidFilesAndStayChosen(string item, int format, string magic)
        {
            Setup("", 1);
            Scan(item);
            // The wait lasts until the header matches, not only until the file appears.
            App.WaitFor(w => Idle && Files.Length == 1 && Is(Files[0], magic));
            Assert.Equal(format, App.Ui(w => Settings.Default.MAIN_FileFormatIndex));
            Assert.True(App.Ui(w => App.Field<ToolStripMenuItem>(item).Checked));
        }

        // The second case fails page 2 of each pass: the failed pass still asks Continue/Done.
        [Theory]
        [InlineData("tiffMultiplePagesMenuItem", "", 4)]
        [InlineData("pdfMultiplePagesMenuItem", "", 4)]
        [InlineData("tiffMultiplePagesMenuItem", "TransferError=failure\nTransferErrorPage=2\n", 2)]
        public void MultiPagePassesJoinIntoOneFileOnDone(string item, string ini, int pages)
        {
            Setup(ini, 2);
            Scan(item);
            UtilityForm first = Dialog();
            // The first pass runs from Scan; this click adds a second pass of two pages.
            App.Ui(w => Priv.Get<Button>(first, "manualScanButton").PerformClick());
            Button done = Priv.Get<Button>(Dialog(), "scanCompletedButton");
            App.Post(w => done.PerformClick());
            App.WaitFor(w => Idle && App.OpenForm<UtilityForm>() == null && Files.Length == 1);
            // Two passes of two pages give 4; in the failing case each pass keeps one page, giving
            // 2.
            Assert.Equal(pages, PageCount(Files[0]));
        }

        // 1 bit and 8 bit go through the WPF TIFF encoder, over 300 dpi through the FIO writer.
        [Theory]
        [InlineData("BitDepth=1", 1, 1, 200)]
        [InlineData("BitDepth=8", 8, 1, 200)]
        [InlineData("Dpi=400", 8, 3, 400)]
        public void TiffBitDepthsAndLargePageWriter(string ini, int bits, int channels, int dpi)
        {
            // The appended line is expected to take effect over the default BitDepth or Dpi.
            Setup(ini, 1);
            Scan("tiffMenuItem");
            App.WaitFor(w => Idle && Files.Length == 1);
            // Bit depth 8 with 3 samples and 400 dpi is expected for the Dpi=400 case.
            Assert.Equal(new[] { bits, channels, dpi }, TiffTags(Files[0]));
        }
    }
}
