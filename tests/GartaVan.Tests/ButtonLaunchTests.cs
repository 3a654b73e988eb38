/*
 * Tests the scanner-button path. WriteRecord builds a button settings record: it marshals
 * SD_ButtonSetting into bytes placed after MDUtilities.SettingHeaderSize header bytes and writes
 * the file into MDUtilities.ScanWizardDIInstallPath. The program reads such a record in two ways:
 * a second mono process launched with the record's name scans and hands pages to an application,
 * and analysisBtnSettingData parses it inside the test process. A third test sends Space and
 * Escape through App.Press to start and stop a multi-page pass. Each test deletes the record it
 * wrote in the shared folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace GartaVan.Tests
{
    public class ButtonLaunchTests
    {
        /// <summary>
        /// Returns a fixed-length array with the text at the start and '\0' in the remaining slots;
        /// the text must fit within size.
        /// </summary>
        static char[] Chars(string s, int size)
        {
            char[] c = new char[size];
            s.CopyTo(0, c, 0, s.Length);
            return c;
        }

        /// <summary>
        /// A scanner button's settings file in the driver's folder: the header, then SD_ButtonSetting
        /// as the program's structs marshal it (scan to: the folder and the application).
        /// </summary>
        static string WriteRecord(FunctionTypes function, string folder, string application)
        {
            // Every array member of the nested settings structs gets an array of fixed length,
            // even for settings these tests never read. Only the scan-to part carries real values:
            // folder, application, JPEG, start number 1, and sending to the application.
            SD_ButtonSetting b = new SD_ButtonSetting { szLabel = new byte[128], wFunction = (ushort)function };
            b.stScantoSetting = new SD_ScanToSetting { szFilePath = Chars(folder, 256), szFilePrefix = new char[64], nStartNumber = 1,
                wFileFormat = (ushort)FILE_FORMAT.JPEG, bSendtoApplication = true, szAppFullPath = Chars(application, 256), nReserved = new byte[26] };
            b.stCopySetting = new SD_CopySetting { szPrinterPortName = new char[256], cReserved = new byte[26] };
            b.stEmailSetting = new SD_EmailSetting { szFilePath = new char[256], szFilePrefix = new char[64], szAppFullPath = new char[256], cReserved = new byte[26] };
            b.stOCRSetting = new SD_OCRSetting { szFilePath = new char[256], szFilePrefix = new char[64], szAppFullPath = new char[256], cOCRImgExt = new char[4], wReserved = new ushort[5] };
            b.stIDCardIdentifySetting = new SD_IDCardIdentifySetting { szFilePath = new char[256], szFilePrefix = new char[64], szAppFullPath = new char[256], wReserved = new ushort[16] };
            b.stCardScanSetting = new SD_CardScanSetting { szFilePath = new char[256], szFilePrefix = new char[64], szAppFullPath = new char[256], cReserved = new byte[22] };
            b.stMultiDataStream = new SD_MultiDataStream { nReserved = new ushort[10] };
            // The marshalled size, not the managed one, sets both the buffer length and the record
            // length after the header.
            int size = Marshal.SizeOf(b);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            // Mono writes a char array only up to its end of text: the rest must be zero already.
            Marshal.Copy(new byte[size], 0, buffer, size);
            Marshal.StructureToPtr(b, buffer, false);
            // The header bytes stay zero, and the struct's bytes start right after them at
            // MDUtilities.SettingHeaderSize.
            byte[] bytes = new byte[MDUtilities.SettingHeaderSize + size];
            Marshal.Copy(buffer, bytes, MDUtilities.SettingHeaderSize, size);
            Marshal.FreeHGlobal(buffer);
            string name = "GartaVanTests-" + Guid.NewGuid().ToString("N") + ".dat";
            File.WriteAllBytes(Path.Combine(MDUtilities.ScanWizardDIInstallPath, name), bytes);
            return name;
        }

        [Fact]
        public void ScanButtonLaunchScansHandsEachPageToTheApplicationAndExits()
        {
            string dir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Launch" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string application = Path.Combine(dir, "app.sh");
            // The script appends its first argument to app.log, one line per call. The test can
            // then compare each page handed to the application with the files that were saved.
            File.WriteAllText(application, "#!/bin/sh\necho \"$1\" >> \"" + dir + "/app.log\"\n");
            // The script must be executable for the launched program to start it.
            Process.Start("chmod", "+x \"" + application + "\"").WaitForExit();
            string record = WriteRecord(FunctionTypes.ScanTo, Path.Combine(dir, "out"), application);
            Directory.CreateDirectory(App.FeederDir);
            // Two blank 300x400 pages with an empty feeder config.
            App.LoadFeeder("", new Bitmap(300, 400), new Bitmap(300, 400));

            // The program's executable is run under mono with the arguments "x Scan <record>", so
            // it takes the button path with this record's name.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Torviza ScanWizard DI (AP).exe") + "\" x Scan " + record);
            psi.UseShellExecute = false;
            // Points the child process at the same scanner directory the test filled, so it scans
            // these two pages.
            psi.EnvironmentVariables["GARTAVAN_SCANNER_DIR"] = App.ScannerDir;
            Process launch = Process.Start(psi);
            // Waits up to 120000 ms, two minutes; the process has to end by itself after the pass.
            bool exited = launch.WaitForExit(120000);
            // The record is deleted before the asserts, so a failing assert does not leave it in
            // the shared folder.
            File.Delete(Path.Combine(MDUtilities.ScanWizardDIInstallPath, record));

            Assert.True(exited, "the button launch did not end");
            string[] pages = Directory.GetFiles(Path.Combine(dir, "out"), "*.jpg");
            Array.Sort(pages);
            Assert.Equal(2, pages.Length);
            // Array equality needs the same full paths in the same order, so the application must
            // receive the pages in file-name order, once each.
            Assert.Equal(pages, File.ReadAllLines(Path.Combine(dir, "app.log")));
        }

        [Fact]
        public void ButtonRecordIsReadThroughTheStructsAndAMissingOneIsUnreadable()
        {
            MethodInfo read = typeof(mainForm).GetMethod("analysisBtnSettingData", BindingFlags.Instance | BindingFlags.NonPublic);
            string record = WriteRecord(FunctionTypes.ScanTo, "/tmp/scans", "/usr/bin/viewer");
            // The invocation runs on the UI thread, and the method reports through its bool result
            // whether the record was read.
            bool ok = App.Ui(f => (bool)read.Invoke(f, new object[] { record }));
            File.Delete(Path.Combine(MDUtilities.ScanWizardDIInstallPath, record));

            Assert.True(ok);
            // A successful read leaves the parsed struct in the window's gButtonSetting.
            SD_ButtonSetting b = App.Window.gButtonSetting;
            Assert.Equal((ushort)FunctionTypes.ScanTo, b.wFunction);
            // TrimEnd removes the '\0' padding that Chars put after the text.
            Assert.Equal("/tmp/scans", new string(b.stScantoSetting.szFilePath).TrimEnd('\0'));
            Assert.Equal("/usr/bin/viewer", new string(b.stScantoSetting.szAppFullPath).TrimEnd('\0'));
            Assert.True(b.stScantoSetting.bSendtoApplication);
            // The record was deleted above, so this second read must report failure.
            Assert.False(App.Ui(f => (bool)read.Invoke(f, new object[] { record })));
        }

        /// <summary>
        /// Space starts a pass of several pages and Escape, pressed while the pages come in, stops it
        /// after the page in transfer: both keys reach the window as a user's do, through the window
        /// system's queue, which the message loop reads only between the scanner's pages.
        /// </summary>
        [Fact]
        public void SpaceStartsAScanAndEscapeStopsItAfterThePageInTransfer()
        {
            // Twelve pages keep the pass running long enough for Escape to arrive mid-scan.
            const int feeder = 12;
            string folder = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Keys" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Bitmap[] pages = new Bitmap[feeder];
            for (int i = 0; i < feeder; i++)
                pages[i] = new Bitmap(600, 800);
            App.LoadFeeder("Feeder=1\nDuplex=0\nBitDepth=24\nCombineImage=0\nDataStreamTypes=0\n", pages);
            App.ScanSetup();
            App.Ui(f =>
            {
                ToolStripComboBox location = App.Field<ToolStripComboBox>("locationComboBox");
                location.Items.Insert(location.Items.Count - 2, folder);
                location.SelectedIndex = location.Items.Count - 3;
                App.Field<ToolStripMenuItem>("jpegMenuItem").PerformClick();
                // Normal scan with sequential naming saves each page as its own JPEG, so counting
                // files counts pages.
                App.Field<ToolStripMenuItem>("normalScanMenuItem").PerformClick();
                App.Field<ToolStripMenuItem>("sequentialMenuItem").PerformClick();
            });

            App.Press(Keys.Space);
            // The first saved file shows that the pass has started before Escape is sent.
            App.WaitFor(f => Directory.GetFiles(folder, "*.jpg").Length >= 1);
            App.Press(Keys.Escape);
            // The count when Escape is sent is the lower bound for the final count.
            int atEscape = Directory.GetFiles(folder, "*.jpg").Length;
            App.WaitFor(f => App.Field<ToolStripSplitButton>("scanButton").Enabled);

            int saved = Directory.GetFiles(folder, "*.jpg").Length;
            Assert.True(saved < feeder, string.Format("Escape did not stop the pass: all {0} pages were saved", saved));
            // The page in transfer when the key is read is still saved, the next ones are not.
            Assert.InRange(saved, atEscape, atEscape + 2);
        }
    }
}
