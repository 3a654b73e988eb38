/*
 * Exercises the main window's page actions and saved settings on pages from a simulated feeder.
 * Scan loads noisy landscape bitmaps and forces a normal sequential scan in the chosen format into
 * a fresh folder. It then presses Scan and waits for the thumbnails and for the button to come
 * back on. Tests check, delete or rotate pages, then compare the view with the window's file,
 * thumbnail and preview lists, the counters label and the files on disk. FormatSettings drives the
 * format dialog, and AsInTheProgram points the settings at the program's own .config for the
 * persistence tests. Run calls external tools and puts the exit code in front of their output.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GartaVan.Properties;
using Xunit;

namespace GartaVan.Tests
{
    public class PageActionTests : IDisposable
    {
        // The other tests expect the JPEG format the window starts with.
        public void Dispose()
        {
            // xUnit disposes the class after every test, so the JPEG item is clicked again after
            // each one.
            App.Ui(f => App.Field<ToolStripMenuItem>("jpegMenuItem").PerformClick());
        }

        // Scans landscape pages (noisy, so JPEG quality shows in the size) in the format of the
        // menu item, into a fresh folder, and returns that folder.
        static string Scan(string formatItem, int pages, Action settings = null)
        {
            // Six hex digits of a new GUID keep each scan's folder separate, so Directory.GetFiles
            // sees only that scan's pages.
            string dir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Actions" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(dir);
            // Seed 1 produces the same noise on every run, so JPEG sizes compare consistently
            // between runs.
            var random = new Random(1);
            var bitmaps = Enumerable.Range(0, pages).Select(p =>
            {
                var b = new Bitmap(300, 200);
                for (int x = 0; x < 300; x++)
                    for (int y = 0; y < 200; y++)
                        b.SetPixel(x, y, Color.FromArgb(random.Next(256), x % 256, y));
                return b;
            }).ToArray();
            int before = App.Ui(f => f.jThumbnailView.Items.Count);
            App.LoadFeeder("Feeder=1\nDuplex=0\nBitDepth=24\nDpi=200\n", bitmaps);
            App.ScanSetup();
            // After scan setup, which ends as a pass does and so clears a one-scan PDF password.
            if (settings != null)
                settings();
            App.Ui(f =>
            {
                Settings.Default.MAIN_ScanModeIndex = (int)SCAN_MODE.NORMAL_SCAN;
                Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
                App.Field<ToolStripMenuItem>("sequentialMenuItem").PerformClick();
                App.Field<ToolStripMenuItem>(formatItem).PerformClick();
                var location = App.Field<ToolStripComboBox>("locationComboBox");
                // The folder is inserted before the box's last two entries and selected at Count -
                // 3; for example, 4 entries before give 5 and index 2.
                location.Items.Insert(location.Items.Count - 2, dir);
                location.SelectedIndex = location.Items.Count - 3;
            });
            // The click is posted, so Scan does not block while the pass runs.
            App.Post(f => App.Field<ToolStripSplitButton>("scanButton").PerformButtonClick());
            // The wait is capped at 500 items: with 499 before and 3 pages it waits for 500, not
            // 502.
            App.WaitFor(f => f.jThumbnailView.Items.Count == Math.Min(before + pages, 500) && App.Field<ToolStripSplitButton>("scanButton").Enabled);
            return dir;
        }

        static string Counters()
        {
            // The label holds three slash-separated numbers, and the first is the checked count;
            // the Delete test expects the other two to fall by the number of pages deleted.
            return App.Ui(f => App.Field<ToolStripLabel>("selectedAndPagesLabel").Text);
        }

        static void Click(string button)
        {
            App.Ui(f => App.Field<ToolStripButton>(button).PerformClick());
        }

        [Fact]
        public void DeleteRemovesTheCheckedPagesAndTheirFilesKeepingListsAndCountersInStep()
        {
            string dir = Scan("jpegMenuItem", 3);
            // Scan appends its pages, so the last three item tags are this scan's file paths.
            string[] files = App.Ui(f => f.jThumbnailView.Items.Cast<ListViewItem>().Skip(f.jThumbnailView.Items.Count - 3).Select(i => i.Tag.ToString()).ToArray());
            string[] before = Counters().Split('/');
            App.Ui(f =>
            {
                Click("selectNoneButton");
                foreach (ListViewItem item in f.jThumbnailView.Items)
                    item.Checked = item.Tag.ToString() == files[0] || item.Tag.ToString() == files[2];
            });
            // Delete opens UtilityForm, so the click is posted and the test answers the form
            // separately.
            App.Post(f => Click("deleteButton"));
            App.WaitFor(f => App.OpenForm<UtilityForm>() != null);
            App.Ui(f =>
            {
                UtilityForm remove = App.OpenForm<UtilityForm>();
                // The last radio button asks for thumbnail and file to be removed, which the test
                // later finds in MAIN_IsRemoveThumbnailAndFile; the first button confirms.
                remove.Controls.OfType<RadioButton>().Last().PerformClick();
                remove.Controls.OfType<Button>().First().PerformClick();
            });
            // The handler ends by recounting the checked pages, which turns Delete off.
            App.WaitFor(f => App.OpenForm<UtilityForm>() == null && !App.Field<ToolStripButton>("deleteButton").Enabled);

            // Only the middle page's file may remain.
            Assert.Equal(new[] { false, true, false }, files.Select(File.Exists));
            Assert.True(Settings.Default.MAIN_IsRemoveThumbnailAndFile);
            // For example, counters of 2/10/10 before must read 0/8/8 afterwards.
            Assert.Equal(string.Format("0/{0}/{1}", int.Parse(before[1]) - 2, int.Parse(before[2]) - 2), Counters());
            App.Ui(f =>
            {
                var tags = f.jThumbnailView.Items.Cast<ListViewItem>().Select(i => i.Tag.ToString()).ToList();
                // The view's tags and fileList must match in order, and the other two lists must
                // match in length.
                Assert.Equal(tags, App.Field<List<string>>("fileList"));
                Assert.Equal(tags.Count, App.Field<List<Bitmap>>("thumbnailList").Count);
                Assert.Equal(tags.Count, App.Field<List<string>>("previewFileList").Count);
                Assert.Contains(files[1], tags);
                Assert.False(App.Field<ToolStripButton>("deleteButton").Enabled);
            });
        }

        [Fact]
        public void SelectAllNoneAndInvertCountTheCheckedPagesAndEnableThePageActions()
        {
            Scan("jpegMenuItem", 2);
            int total = App.Ui(f => f.jThumbnailView.Items.Count);
            Click("selectAllButton");
            Assert.StartsWith(total + "/", Counters());
            Assert.True(App.Ui(f => App.Field<ToolStripButton>("deleteButton").Enabled));
            // Inverting after Select All leaves nothing checked.
            Click("invertSelectButton");
            Assert.StartsWith("0/", Counters());
            Assert.False(App.Ui(f => App.Field<ToolStripButton>("deleteButton").Enabled));
            // Checking an item directly, without a button, must also update the counters and
            // enable Read Aloud.
            App.Ui(f => f.jThumbnailView.Items[0].Checked = true);
            Assert.StartsWith("1/", Counters());
            Assert.True(App.Ui(f => App.Field<ToolStripButton>("TTSButton").Enabled));
            Click("selectNoneButton");
            Assert.StartsWith("0/", Counters());
        }

        [Theory]
        [InlineData("jpegMenuItem")]
        [InlineData("tiffMenuItem")]
        [InlineData("bmpMenuItem")]
        [InlineData("pdfMenuItem")]
        [InlineData("jpeg2KMenuItem")]
        [InlineData("tiffMenuItem", true)]
        public void RotateTurnsTheSelectedPageOnDiskAndInThePreview(string formatItem, bool scannerNowBlackAndWhite = false)
        {
            Scan(formatItem, 1);
            string path = App.Ui(f =>
            {
                // A colour page turned once the scanner is set to BW, whose TIFF compression is CCITT4.
                if (scannerNowBlackAndWhite)
                {
                    App.Field<MDFileFormatForm>("FileFormatForm").pixelType = NTwain.Data.PixelType.BlackWhite;
                    Settings.Default.FILEFORMAT_TIFF_BWEncodingValue = (int)System.Windows.Media.Imaging.TiffCompressOption.Ccitt4;
                }
                ListViewItem last = f.jThumbnailView.Items[f.jThumbnailView.Items.Count - 1];
                // Only the last page is selected, so the preview shows that page.
                f.jThumbnailView.SelectedItems.Clear();
                last.Selected = true;
                // Scanned pages are 300×200, so the preview starts wider than tall.
                Assert.True(f.imageViewPictureBox.Image.Width > f.imageViewPictureBox.Image.Height);
                App.Field<ToolStripButton>("rotateButton").PerformClick();
                // The black-and-white setup is put back straight after the click, before the
                // preview is checked.
                App.Field<MDFileFormatForm>("FileFormatForm").pixelType = NTwain.Data.PixelType.RGB;
                Settings.Default.FILEFORMAT_TIFF_BWEncodingValue = (int)System.Windows.Media.Imaging.TiffCompressOption.None;
                Assert.True(f.imageViewPictureBox.Image.Width < f.imageViewPictureBox.Image.Height);
                return last.Tag.ToString();
            });
            Size size = PageSize(path);
            // The file on disk must now be taller than wide.
            Assert.True(size.Height > size.Width, size.ToString());
        }

        // The pixel size of the page file; of the image inside a PDF (pdfimages) or a JPEG 2000 file (ImageMagick).
        static Size PageSize(string path)
        {
            string[] words = null;
            if (path.EndsWith(".pdf"))
                words = Run("pdfimages", "-list \"" + path + "\"").Split('\n')[2].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Skip(3).ToArray();
            else if (path.EndsWith(".jp2"))
                words = Run("identify", "-format \"%w %h\" \"" + path + "\"").Split(' ').Skip(1).ToArray();
            if (words != null)
                return new Size(int.Parse(words[0]), int.Parse(words[1]));
            // Reading the bytes into a MemoryStream first means the Bitmap holds no handle on the
            // page file.
            using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(path))))
                return image.Size;
        }

        static string Run(string tool, string arguments)
        {
            var start = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // The exit code comes first, followed by a space, so one assertion can check both
                // status and output.
                return p.ExitCode + " " + output;
            }
        }

        // Opens the format settings from the menu, lets the dialog be set, and presses OK.
        static void FormatSettings(Action<MDFileFormatForm> set)
        {
            // The menu click opens the dialog modally, so it is posted and the dialog is handled
            // through App.Ui once visible.
            App.Post(f => App.Field<ToolStripMenuItem>("fileFormatSettingsMenuItem").PerformClick());
            App.WaitFor(f => App.OpenForm<MDFileFormatForm>() != null && App.OpenForm<MDFileFormatForm>().Visible);
            App.Ui(f =>
            {
                MDFileFormatForm form = App.OpenForm<MDFileFormatForm>();
                set(form);
                Get<Button>(form, "okButton").PerformClick();
            });
            // Either the form closing or its hiding counts as done, since the window keeps
            // FileFormatForm as a field.
            App.WaitFor(f => App.OpenForm<MDFileFormatForm>() == null || !App.OpenForm<MDFileFormatForm>().Visible);
        }

        [Fact]
        public void FormatSettingsChangeTheNextSavedFile()
        {
            // JPEG quality from the dialog's slider (0..10) decides the size of the next page.
            var sizes = new List<long>();
            foreach (int quality in new[] { 10, 1 })
            {
                FormatSettings(form => Get<TrackBar>(form, "jpegQualityTrackBar").Value = quality);
                // Each scan goes to its own folder, so Single finds exactly that page.
                sizes.Add(new FileInfo(Directory.GetFiles(Scan("jpegMenuItem", 1)).Single()).Length);
            }
            // If quality 10 gave 60000 bytes, quality 1 must give fewer than 30000.
            Assert.True(sizes[1] < sizes[0] / 2, string.Join(" ", sizes));
            // The slider value is stored as is, so a value of 1 is saved as 1.
            Assert.Equal(1, Settings.Default.FILEFORMAT_JPEG_Quality);

            // The password set in the dialog encrypts the next PDF, and only that scan's.
            string pdf = Directory.GetFiles(Scan("pdfMenuItem", 1, () => FormatSettings(form =>
            {
                form.PDF_ImageEncryptionState = true;
                form.PDF_EncryptionPassword = form.PDF_VerifyPassword = "secret1";
            }))).Single();
            // qpdf --requires-password exits with 0 when the file needs a password.
            Assert.StartsWith("0 ", Run("qpdf", "--requires-password \"" + pdf + "\""));
            // 3 is qpdf's "succeeded with warnings"; a wrong password gives 2.
            Assert.Matches("^[03] ", Run("qpdf", "--password=secret1 --check \"" + pdf + "\""));
            // The encryption flag on the window's form is off again after that one scan.
            Assert.False(App.Ui(f => App.Field<MDFileFormatForm>("FileFormatForm").PDF_ImageEncryptionState));
        }

        [Fact]
        public void FormatSettingsShowTheStoredCompressionsOfTheScansColourMode()
        {
            App.Ui(f =>
            {
                // The engine's colour LZW (4); Auto (0x20) is the default.
                Settings.Default.FILEFORMAT_PDF_RGBEncodingValue = 4;
                Settings.Default.FILEFORMAT_TIFF_RGBEncodingValue = (int)System.Windows.Media.Imaging.TiffCompressOption.Lzw;
                // RGB makes the dialog show the colour compression settings.
                App.Field<MDFileFormatForm>("FileFormatForm").pixelType = NTwain.Data.PixelType.RGB;
            });
            FormatSettings(form =>
            {
                Assert.Equal(4, Convert.ToInt32(Get<ComboBox>(form, "pdfCompressionComboBox").SelectedValue));
                // With LZW chosen, the PDF JPEG quality slider must be disabled.
                Assert.False(Get<TrackBar>(form, "pdfJPEGQualityTrackBar").Enabled);
                Assert.Equal(System.Windows.Media.Imaging.TiffCompressOption.Lzw, Get<ComboBox>(form, "tiffCompressionComboBox").SelectedValue);
            });
            App.Ui(f =>
            {
                Settings.Default.FILEFORMAT_PDF_RGBEncodingValue = 0x20;
                Settings.Default.FILEFORMAT_TIFF_RGBEncodingValue = (int)System.Windows.Media.Imaging.TiffCompressOption.None;
            });
        }

        static T Get<T>(object form, string name)
        {
            // Only non-public instance fields are looked up; a missing name gives null from
            // GetField and so an exception.
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        // Under Mono the settings take their defaults from the .config beside the process's exe
        // (Assembly.GetEntryAssembly().Location + ".config"): in the program's process the program's
        // own, in the tests' the runner's. The settings are pointed at the program's, as when it runs;
        // the user.config they keep stays the runner's (under the tests' home). Returns that file.
        static string AsInTheProgram(ApplicationSettingsBase settings)
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // Single throws unless there is exactly one provider.
            object provider = settings.Providers.Cast<SettingsProvider>().Single();
            object impl = provider.GetType().GetField("impl", flags).GetValue(provider);
            // CreateExeMap runs first, so exeMapCurrent holds the map before its exe config name
            // is replaced.
            impl.GetType().GetMethod("CreateExeMap", flags).Invoke(impl, null);
            var map = (ExeConfigurationFileMap)impl.GetType().GetField("exeMapCurrent", flags).GetValue(impl);
            map.ExeConfigFilename = typeof(mainForm).Assembly.Location + ".config";
            // The user config path comes from the same map, which is the file Save writes.
            return map.LocalUserConfigFilename;
        }

        static string Text(object value)
        {
            // A StringCollection is joined with "|" so collections compare by content;
            // Convert.ToString turns a null value into an empty string.
            return value is StringCollection ? string.Join("|", ((StringCollection)value).Cast<string>()) : Convert.ToString(value);
        }

        [Fact]
        public void ClosingKeepsTheUsersChoicesForTheNextStart()
        {
            string dir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Kept" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(dir);
            AsInTheProgram(Settings.Default);
            App.Ui(f =>
            {
                App.Field<ToolStripMenuItem>("tiffMenuItem").PerformClick();
                App.Field<ToolStripMenuItem>("textSuffixMenuItem").PerformClick();
                var location = App.Field<ToolStripComboBox>("locationComboBox");
                location.Items.Insert(location.Items.Count - 2, dir);
                location.SelectedIndex = location.Items.Count - 3;
            });
            // The small icon view is expected to be saved as icon size index 1.
            Click("smallImageViewButton");
            // What the window's closing (FormClosing) saves; the closing itself would end the shared window.
            App.Ui(f => typeof(mainForm).GetMethod("SaveMainSettings", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, null));

            // What the next start reads: the settings loaded anew from the file.
            var next = new Settings();
            // A new Settings instance pointed at the same files reads what was saved, as the next
            // start would.
            AsInTheProgram(next);
            Assert.Equal((int)FILE_FORMAT.TIFF, next.MAIN_FileFormatIndex);
            Assert.Equal((int)FILENAMINGMETHOD.TEXTSUFFIX, next.MAIN_FileNamingMethodIndex);
            // The index is one past the folder's place in the list: an index of 3 names element
            // [2].
            Assert.Equal(dir, next.MAIN_ImageLocations[next.MAIN_ImageLocationIndex - 1]);
            Assert.Equal(1, next.MAIN_ImageIconSizeIndex);
            // Every property must read back with the same text it had when saved.
            foreach (SettingsProperty p in Settings.Default.Properties)
                Assert.True(Text(Settings.Default[p.Name]) == Text(next[p.Name]), p.Name + ": " + Text(Settings.Default[p.Name]) + " saved, " + Text(next[p.Name]) + " read");
            // The large view and sequential naming are put back for later tests.
            Click("largeImageViewButton");
            App.Ui(f => App.Field<ToolStripMenuItem>("sequentialMenuItem").PerformClick());
        }

        [Fact]
        public void ADamagedSettingsFileIsDeletedWithTheProgramsMessageAndTheDefaultsLoad()
        {
            // file is the user.config that Settings.Default saves to.
            string file = AsInTheProgram(Settings.Default);
            // All current values are kept so the shared window can get them back in finally.
            var kept = Settings.Default.Properties.Cast<SettingsProperty>().ToDictionary(p => p.Name, p => Settings.Default[p.Name]);
            Settings.Default.MAIN_FileFormatIndex = (int)FILE_FORMAT.TIFF;
            // A non-default format is saved first, so loading the defaults afterwards is visible
            // as JPEG.
            Settings.Default.Save();
            // The text is not valid XML, which damages the config file.
            File.WriteAllText(file, "damaged");
            // The expected text is the localized message filled in with the program's name twice.
            string message = string.Format(MDLocalize.GetString("Msg_DeleteUserConfig"), MDUtilities.twainAPName, MDUtilities.twainAPName);
            // The message box is found by its type name and its private text field, since the
            // shared window may have other forms open.
            Func<Form> box = () => Application.OpenForms.Cast<Form>().FirstOrDefault(m => m.GetType().Name == "MessageBoxForm"
                && (string)m.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m) == message);
            try
            {
                App.Post(f => MDUtilities.HandleUserConfigCorrupt());
                App.WaitFor(f => box() != null, 20);
                App.Ui(f => box().Close());
                // Once the file is gone the defaults are in effect.
                App.WaitFor(f => !File.Exists(file));
                Assert.Equal((int)FILE_FORMAT.JPEG, App.Ui(f => Settings.Default.MAIN_FileFormatIndex));
            }
            finally
            {
                // The shared window goes on with the settings it had.
                File.Delete(file);
                // The saved values are written back into Settings.Default one by one.
                App.Ui(f => { foreach (var setting in kept) Settings.Default[setting.Key] = setting.Value; });
            }
        }
    }
}
