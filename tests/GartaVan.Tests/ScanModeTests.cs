/*
 * Drives the shared main window through its menus to check each scan mode from start to saved
 * file: book scan with manual or automatic passes, software duplex, card scan, repeat and
 * hall-sensor scanning, blank-page counting and the advanced-item menu. Each test calls Prepare
 * first. Prepare loads settings and pages into the feeder, applies them through Scan Setup,
 * empties SaveDir and picks the mode, advanced item, format and sequential naming. Scan then
 * starts a scan, and Click answers the utility dialog. Pages are flat grays rising by 30, so Grays
 * reads each saved page's center pixel back and the tests infer page order from those levels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GartaVan.Properties;
using Xunit;

namespace GartaVan.Tests
{
    /// <summary>
    /// xUnit builds and disposes one instance per test, so Dispose runs after every test in this
    /// class.
    /// </summary>
    public class ScanModeTests : IDisposable
    {
        /// <summary>
        /// One fixed folder serves every test here; Prepare deletes and recreates it, so Saved sees
        /// only the current test's files.
        /// </summary>
        static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "ScanModes");

        static ToolStripMenuItem Item(string name)
        {
            return App.Field<ToolStripMenuItem>(name);
        }

        /// <summary>Pages of rising gray (so their order can be read back from the saved files).</summary>
        static Bitmap[] Pages(int count, int first = 30)
        {
            // Page i is filled with gray level first + 30 * i; with the default first of 30, three
            // pages are 30, 60 and 90.
            return Enumerable.Range(0, count).Select(i =>
            {
                var b = new Bitmap(60, 80);
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.FromArgb(first + 30 * i, first + 30 * i, first + 30 * i));
                return b;
            }).ToArray();
        }

        /// <summary>
        /// The scanner's settings (those other tests change first, as the driver keeps them)
        /// applied through Scan Setup, then the mode, the advanced item (or
        /// none), the format and sequential names into an empty folder, all through the menus.
        /// </summary>
        static void Prepare(string ini, int pages, string mode, string advanced, string format = "jpegMenuItem")
        {
            Assert.NotNull(App.Window);
            // The test's own settings lines are appended after these defaults, and the pages
            // become the feeder's content.
            App.LoadFeeder("Dpi=50\nFeeder=1\nDuplex=0\nBitDepth=24\nCombineImage=0\nDataStreamTypes=0\n" + ini, Pages(pages));
            App.Ui(w => App.Field<ToolStripButton>("scanSetupButton").PerformClick());
            // Scanning is started only once the scan button is enabled again after setup.
            App.WaitFor(w => App.Field<ToolStripSplitButton>("scanButton").Enabled);
            if (Directory.Exists(SaveDir))
                Directory.Delete(SaveDir, true);
            Directory.CreateDirectory(SaveDir);
            // The mode is reset first, so the clicks below start from Normal Scan with no advanced
            // item.
            App.NormalMode();
            App.Ui(w =>
            {
                Item(mode).PerformClick();
                if (advanced != null)
                    Item(advanced).PerformClick();
                Item(format).PerformClick();
                // Sequential names keep the saved files in scan order when Saved sorts them.
                Item("sequentialMenuItem").PerformClick();
                ToolStripComboBox location = App.Field<ToolStripComboBox>("locationComboBox");
                // The folder is added only once, because SaveDir is the same path for every test.
                if (!location.Items.Contains(SaveDir))
                    location.Items.Insert(location.Items.Count - 2, SaveDir);
                location.SelectedItem = SaveDir;
            });
        }

        /// <summary>The window is shared: each test leaves it in Normal Scan with no advanced item.</summary>
        public void Dispose()
        {
            App.NormalMode();
        }

        static void Scan()
        {
            // Calls the private click handler of the scan button by reflection, with null sender
            // and event arguments.
            App.Post(w => typeof(mainForm).GetMethod("scanButton_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w, new object[] { null, null }));
        }

        /// <summary>Waits for the open utility dialog, enabled, and clicks its button (a field of UtilityForm).</summary>
        static UtilityForm Click(string button)
        {
            // Each check looks the dialog up again, so the wait also covers a dialog that closes
            // and reopens between passes.
            App.WaitFor(w => App.OpenForm<UtilityForm>() != null && App.OpenForm<UtilityForm>().Visible && App.OpenForm<UtilityForm>().Enabled);
            UtilityForm form = App.OpenForm<UtilityForm>();
            // The button is a private field of UtilityForm, read by reflection inside App.Ui; an
            // unknown name makes GetField return null, and GetValue then throws.
            Button target = App.Ui(w => (Button)typeof(UtilityForm).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
            App.Click(target);
            return form;
        }

        static string[] Saved()
        {
            // Ordinal sorting does not depend on culture, so the files come back in
            // sequential-name order.
            return Directory.GetFiles(SaveDir).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The gray level of each page of a file (each frame of a multi-page TIFF).</summary>
        static int[] Grays(params string[] files)
        {
            return files.SelectMany(f =>
            {
                // Loading from a byte copy in memory leaves the file itself unlocked for the
                // folder cleanup in Prepare.
                using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(f))))
                    return Enumerable.Range(0, image.GetFrameCount(FrameDimension.Page)).Select(i =>
                    {
                        // A single-page format has one frame, so the frame loop runs once for it.
                        image.SelectActiveFrame(FrameDimension.Page, i);
                        // A copy of the active frame is read at its center; pages are flat gray,
                        // so the red channel gives the gray level.
                        using (var page = new Bitmap(image))
                            return (int)page.GetPixel(page.Width / 2, page.Height / 2).R;
                    }).ToArray();
            }).ToArray();
        }

        /// <summary>Flatbed passes take the feeder's pages in turn (30, 60, 90, then 30 again).</summary>
        static void AssertInTurn(int[] grays, int count)
        {
            Assert.Equal(count, grays.Length);
            for (int i = 1; i < grays.Length; i++)
                Assert.True((grays[i - 1] + 15) / 30 % 3 + 1 == (grays[i] + 15) / 30, string.Join(",", grays));
        }

        [Fact]
        public void BookManualScanShowsTheDirectionPictureAndSavesThePagesInOrder()
        {
            // The test's settings turn the feeder off and book scanning on, with three pages on
            // the glass.
            Prepare("Feeder=0\nBookScan=1\nPinchBookSide=1\n", 3, "bookScanMenuItem", null);
            App.Ui(w => Item("rightToLeftMenuItem").PerformClick());
            Scan();
            UtilityForm dialog = null;
            // Scan makes the first pass and each of the three clicks asks for another pass; every
            // click returns the same dialog.
            for (int i = 0; i < 3; i++)
                dialog = Click("manualScanButton");
            Assert.NotNull(App.Ui(w => dialog.bookSettingPictureBox.Image));
            Click("scanCompletedButton");
            App.WaitFor(w => App.OpenForm<UtilityForm>() == null && App.Field<ToolStripSplitButton>("scanButton").Enabled);
            // The right-to-left item sets the book scan mode setting to the right-hand value.
            Assert.Equal((int)BOOK_SCAN_MODE.RIGHT_HAND, Settings.Default.MAIN_BookScanModeIndex);
            AssertInTurn(Grays(Saved()), 3);
        }

        [Fact]
        public void BookAutoScanScansPageAfterPageUntilStopped()
        {
            Prepare("Feeder=0\nBookScan=1\nPinchBookSide=2\n", 3, "bookScanMenuItem", "autoScanMenuItem");
            Scan();
            // At least two files must exist before stopping; a third can be saved before the stop
            // takes effect, so only the first two are checked.
            App.WaitFor(w => Directory.GetFiles(SaveDir).Length >= 2);
            UtilityForm dialog = Click("stopButton");
            // The dialog must close and the repeat timer must stop before the picture is checked.
            App.WaitFor(w => App.OpenForm<UtilityForm>() == null && !App.Field<Timer>("repeatScanTimer").Enabled);
            Assert.NotNull(App.Ui(w => dialog.bookSettingPictureBox.Image));
            AssertInTurn(Grays(Saved().Take(2).ToArray()), 2);
        }

        [Fact]
        public void SoftDuplexScansFrontsAsksForBacksAndJoinsThemInSheetOrder()
        {
            Prepare("Feeder=1\nSoftDuplex=1\n", 3, "softDuplexScanMenuItem", null, "tiffMultiplePagesMenuItem");
            Scan();
            UtilityForm dialog = Click("manualScanButton");
            // The backs are loaded only after the dialog reports the fronts done and shows again.
            App.WaitFor(w => dialog.IsFrontSideScanned && dialog.Visible);
            // The stack turned over: the back of the last sheet comes first.
            App.LoadFeeder("Dpi=50\n", Pages(3, 60).Reverse().ToArray());
            Click("manualScanButton");
            // The backs are joined with the fronts into a single multi-page TIFF, so exactly one
            // file is expected.
            App.WaitFor(w => Directory.GetFiles(SaveDir).Length == 1 && App.Field<ToolStripSplitButton>("scanButton").Enabled);
            // Fronts 30, 60, 90 and backs 60, 90, 120 shifted by one sheet: front 1, back 1, front 2...
            Assert.Equal(new[] { 30, 60, 60, 90, 90, 120 }, Grays(Saved()).Select(g => (g + 15) / 30 * 30).ToArray());
        }

        [Fact]
        public void SoftDuplexToSinglePagesNamesEachBackAfterItsFront()
        {
            Prepare("Feeder=1\nSoftDuplex=1\n", 2, "softDuplexScanMenuItem", null);
            MDFileNamingForm naming = App.Field<MDFileNamingForm>("FileNamingForm");
            // The name the first front will get is taken before scanning, together with the
            // current sequential suffix.
            string first = App.Ui(w => naming.GetCurrentFileNameForMethod(FILENAMINGMETHOD.SEQUENTIAL, false, false));
            long suffix = App.Ui(w => naming.GetMethodCurrentSuffix(FILENAMINGMETHOD.SEQUENTIAL));
            Scan();
            UtilityForm dialog = Click("manualScanButton");
            App.WaitFor(w => dialog.IsFrontSideScanned && dialog.Visible);
            // The backs are 60 and 90, loaded reversed as 90, 60.
            App.LoadFeeder("Dpi=50\n", Pages(2, 60).Reverse().ToArray());
            Click("manualScanButton");
            // The session ends (the step back to 1) after the last back is saved.
            App.WaitFor(w => Directory.GetFiles(SaveDir).Length == 4 && naming.SuffixStep == 1);
            // A back gets its front's name with B added.
            Assert.Equal(new[] { first, first + "B" }, Saved().Take(2).Select(Path.GetFileNameWithoutExtension).ToArray());
            // Front 30, back 60, then front 60, back 90, as sheet order pairs them.
            Assert.Equal(new[] { 30, 60, 60, 90 }, Grays(Saved()).Select(g => (g + 15) / 30 * 30).ToArray());
            // Four files advance the suffix by only two, one per sheet, because each back shares
            // its front's number.
            Assert.Equal(suffix + 2, App.Ui(w => naming.GetMethodCurrentSuffix(FILENAMINGMETHOD.SEQUENTIAL)));
        }

        [Fact]
        public void BookScanWithNothingOnTheGlassLeavesTheDialogUsable()
        {
            // With zero pages on the glass, the manual pass and the Done click must still work and
            // close the dialog.
            Prepare("Feeder=0\nBookScan=1\n", 0, "bookScanMenuItem", null);
            Scan();
            Click("manualScanButton");
            Click("scanCompletedButton");
            App.WaitFor(w => App.OpenForm<UtilityForm>() == null && App.Field<ToolStripSplitButton>("scanButton").Enabled);
            // Nothing scanned means no file is written.
            Assert.Empty(Saved());
        }

        [Fact]
        public void CardScanToOneMultiPageFileContinuesUntilDone()
        {
            // Two pages per pass with a multi-page TIFF: the first pass from Scan and one manual
            // pass join into one file.
            Prepare("CardScan=1\n", 2, "cardScanMenuItem", null, "tiffMultiplePagesMenuItem");
            Scan();
            Click("manualScanButton");
            Click("scanCompletedButton");
            App.WaitFor(w => App.OpenForm<UtilityForm>() == null && App.Field<ToolStripSplitButton>("scanButton").Enabled);
            // Each pass reads the same two pages, so the file holds 30, 60 and then 30, 60 again.
            Assert.Equal(new[] { 30, 60, 30, 60 }, Grays(Saved()).Select(g => (g + 15) / 30 * 30).ToArray());
        }

        [Fact]
        public void RepeatScanScansAgainAtTheChosenIntervalUntilStopped()
        {
            Prepare("", 1, "normalScanMenuItem", "repeatScanMenuItem");
            // The 2-second item sets the repeat timer's interval to 2000 ms, as the next assertion
            // checks.
            App.Ui(w => Item("repeat2secMenuItem").PerformClick());
            Scan();
            App.WaitFor(w => Directory.GetFiles(SaveDir).Length >= 2);
            Assert.Equal(2000, App.Ui(w => App.Field<Timer>("repeatScanTimer").Interval));
            Click("stopButton");
            App.WaitFor(w => !App.Field<Timer>("repeatScanTimer").Enabled);
            int count = Directory.GetFiles(SaveDir).Length;
            // Waiting 2.5 seconds, longer than one interval, shows that no further scan follows
            // the stop.
            System.Threading.Thread.Sleep(2500);
            Assert.Equal(count, Directory.GetFiles(SaveDir).Length);
        }

        [Fact]
        public void HallSensorScanIsReadyAgainAfterEachPassUntilStopped()
        {
            Prepare("", 1, "normalScanMenuItem", "HallSensorMenuItem");
            Scan();
            // Two files and a finished scan show that the sensor scan became ready again after its
            // first pass.
            App.WaitFor(w => Directory.GetFiles(SaveDir).Length >= 2 && App.Field<bool>("isScanDone"));
            // The hall-sensor item runs the scan as the AUTO scan type.
            Assert.Equal(SCAN_TYPE.AUTO, App.Ui(w => w.scanType));
            Click("stopButton");
            App.WaitFor(w => App.OpenForm<UtilityForm>() == null && App.Field<ToolStripSplitButton>("scanButton").Enabled && !App.Field<Timer>("repeatScanTimer").Enabled);
        }

        [Fact]
        public void RemovedBlankPagesAreCountedInAMessage()
        {
            // The feeder setting reports two removed blank pages, which the message must state.
            Prepare("BlankPageCount=2\n", 1, "normalScanMenuItem", null);
            Scan();
            App.WaitFor(w => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
            Form box = App.Ui(w => Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "MessageBoxForm"));
            // The message text is a private field of the message box, read by reflection; it must
            // end with the localized label followed by the count 2.
            Assert.EndsWith(MDLocalize.GetString("Msg_BlankPageCount") + "2", (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
            App.Ui(w => box.Close());
            App.WaitFor(w => App.Field<ToolStripSplitButton>("scanButton").Enabled);
        }

        [Fact]
        public void AdvancedItemsExcludeEachOtherAndTheModeShowsOnButtonAndStatus()
        {
            Prepare("", 1, "cardScanMenuItem", "autoScanMenuItem");
            App.Ui(w =>
            {
                // The scan button takes the card mode item's image.
                Assert.Same(Item("cardScanMenuItem").Image, App.Field<ToolStripSplitButton>("scanButton").Image);
                Assert.False(Item("normalScanMenuItem").Checked);
                // The 10-second item renames the repeat item and stores its interval index in the
                // settings.
                Item("repeat10secMenuItem").PerformClick();
                Assert.Equal("Repeat scan (10 seconds)", Item("repeatScanMenuItem").Text);
                Assert.Equal((int)REPEATSCAN.INDEX_10, Settings.Default.MAIN_RepeatScanIndex);
                string[] items = { "autoScanMenuItem", "repeatScanMenuItem", "HallSensorMenuItem", "AutoCoverSensorMenuItem" };
                int[] modes = { 1, 2, 3, 4 };
                // Auto is checked already from Prepare, so i % 4 clicks repeat, hall sensor, auto
                // cover and then auto, for stored values 2, 3, 4 and 1; each click must leave only
                // its own item checked.
                for (int i = 1; i <= items.Length; i++)
                {
                    Item(items[i % 4]).PerformClick();
                    Assert.Equal(new[] { items[i % 4] }, items.Where(n => Item(n).Checked).ToArray());
                    Assert.Equal(modes[i % 4], Settings.Default.MAIN_ScanAdvanced);
                }
                // Clicking the checked auto item a second time unchecks it, and the stored
                // advanced value returns to 0.
                Item("autoScanMenuItem").PerformClick();
                Assert.Equal(0, Settings.Default.MAIN_ScanAdvanced);
                // The status label names the mode alone once no advanced item is checked.
                Assert.Equal("Card Scan", App.Field<ToolStripStatusLabel>("scanModeStatusLabel").Text);
            });
        }
    }
}
