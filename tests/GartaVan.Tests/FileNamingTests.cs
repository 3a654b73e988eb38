/*
 * Tests name generation in MDFileNamingForm across naming methods, steps, A/B letters and barcode
 * and colour tokens, calling the form's members on the UI thread. The constructor and Dispose run
 * the same reset, so every test starts and ends with sequential "Img" at number 7. Cur reads a
 * name without using it up, and Next takes it and advances the method's counter. Priv reaches the
 * dialog's private controls and handlers by reflection for the dialog test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GartaVan.Properties;
using Xunit;
using M = GartaVan.FILENAMINGMETHOD;

namespace GartaVan.Tests
{
    /// <summary>Private members of the program's forms (designer controls, handlers).</summary>
    static class Priv
    {
        /// <summary>
        /// Includes both public and non-public instance members, so designer fields can be reached
        /// whatever their access.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        public static void Call(object owner, string name)
        {
            // Calls a handler with two parameters, passing null as both the sender and the event
            // arguments.
            owner.GetType().GetMethod(name, Any).Invoke(owner, new object[] { null, null });
        }
    }

    public class FileNamingTests : IDisposable
    {
        static MDFileNamingForm Form { get { return App.Field<MDFileNamingForm>("FileNamingForm"); } }
        static readonly string Sep = Path.DirectorySeparatorChar.ToString();

        public FileNamingTests()
        {
            // xUnit creates one instance per test and disposes it afterwards, so calling Dispose
            // here resets the state before each test as well as after.
            Dispose();
        }

        // Sequential "Img_" with 4 digits at 7, step 1, no A/B, colour type, sub-folder or duplex.
        public void Dispose()
        {
            App.Ui(w =>
            {
                MDFileNamingForm f = Form;
                Settings.Default.FILENAMING_SEQ_Prefix = "Img";
                // Index 3 of the separator list gives "_", as in "Img_0007". The date and text
                // tests show index 0 as "-" and the dialog test shows index 1 as ".".
                Settings.Default.FILENAMING_SEQ_SeparatorIndex = 3;
                Settings.Default.FILENAMING_DATE_bAddSuffix = Settings.Default.FILENAMING_TEXT_bAddSuffix = false;
                Settings.Default.SCANNER_bDuplex = false;
                Streams(0);
                f.subFolderCheckBox.Checked = f.appendABCheckBox.Checked = f.appendColorTypeCheckBox.Checked = false;
                f.seq_NumberLengthUpDown.Value = 4;
                f.IsAutoResetSuffix = false;
                f.SuffixStep = 1;
                // Restarts the A/B alternation so the next A/B name starts fresh.
                f.ResetABString();
                f.SetMethodCurrentSuffix(M.SEQUENTIAL, 7);
                MDUtilities.barcodeFuncType = BARCODE_FUNCTION_TYPE.None;
                App.Field<ToolStripMenuItem>("sequentialMenuItem").PerformClick();
            });
        }

        /// <summary>
        /// The form picks up the new stream type setting only through StreamTypesChanged, so every
        /// change goes through here.
        /// </summary>
        static void Streams(int types)
        {
            Settings.Default.SCANNER_nDataStreamTypes = types;
            Form.StreamTypesChanged();
        }

        static string Cur(M method, bool subFolder = false, bool colorType = false)
        {
            return App.Ui(w => Form.GetCurrentFileNameForMethod(method, subFolder, colorType));
        }

        static string Next(M method)
        {
            return App.Ui(w => Form.GetNextFileNameForMethod(method, true, true));
        }

        static string Names(int count)
        {
            string names = "";
            for (int i = 0; i < count; i++)
                names += " " + Next(M.SEQUENTIAL);
            return names.Trim();
        }

        [Fact]
        public void SequentialPaddedAndOnlyGetNextConsumes()
        {
            Assert.Equal("Img_0007", Cur(M.SEQUENTIAL));
            // Next returns the same name Cur showed and uses it up, so the following Cur shows
            // 0008.
            Assert.Equal("Img_0007", Next(M.SEQUENTIAL));
            Assert.Equal("Img_0008", Cur(M.SEQUENTIAL));
        }

        [Theory]
        [InlineData((int)M.DATESUFFIX)]
        [InlineData((int)M.TEXTSUFFIX)]
        public void DateAndTextNumberedOnlyWithTheirFlag(int index)
        {
            M method = (M)index;
            string stem = method == M.DATESUFFIX ? DateTime.Now.ToString("yyyyMMdd") : "Doc";
            App.Ui(w =>
            {
                Settings.Default.FILENAMING_DATE_Format = "yyyyMMdd";
                Settings.Default.FILENAMING_TEXT_Text = "Doc";
                Settings.Default.FILENAMING_DATE_SeparatorIndex = Settings.Default.FILENAMING_TEXT_SeparatorIndex = 0;
                Settings.Default.FILENAMING_DATE_NumberLength = Settings.Default.FILENAMING_TEXT_NumberLength = 3;
                // The counter is 5 with 3 digits, so a numbered name ends in "-005".
                Form.SetMethodCurrentSuffix(method, 5);
            });
            // Without the add-suffix flag the name is the bare stem, and the counter is not
            // advanced: the next Next still gives 005.
            Assert.Equal(stem, Next(method));
            App.Ui(w => Settings.Default.FILENAMING_DATE_bAddSuffix = Settings.Default.FILENAMING_TEXT_bAddSuffix = true);
            Assert.Equal(stem + "-005", Next(method));
            Assert.Equal(stem + "-006", Cur(method));
        }

        [Fact]
        public void BarcodeAndColorTypeTokens()
        {
            App.Ui(w =>
            {
                MDUtilities.barcodeFuncType = BARCODE_FUNCTION_TYPE.SaveAsFileName;
                Form.subFolderCheckBox.Checked = Form.appendColorTypeCheckBox.Checked = true;
            });
            Assert.Equal("[BARCODE]", Cur(M.BARCODE));
            // In file-name mode with sub-folders, the sequential name goes under a [BARCODE]
            // folder. There is no colour token yet because the stream types are still 0.
            Assert.Equal("[BARCODE]" + Sep + "Img_0007", Cur(M.SEQUENTIAL, true, true));
            App.Ui(w =>
            {
                MDUtilities.barcodeFuncType = BARCODE_FUNCTION_TYPE.SaveAsDirectory;
                Streams(1);
            });
            // In folder mode the barcode names both the folder and the file.
            Assert.Equal("[BARCODE]" + Sep + "[BARCODE]", Cur(M.BARCODE, true));
            // With stream types 1, the colour type token is added only when asked for.
            Assert.Equal("Img_0007_[COLORTYPE]", Cur(M.SEQUENTIAL, false, true));
            Assert.Equal("Img_0007", Cur(M.SEQUENTIAL));
        }

        [Fact]
        public void HardwareDuplexAB()
        {
            App.Ui(w =>
            {
                Streams(1);
                Form.appendABCheckBox.Checked = true;
                Settings.Default.SCANNER_bDuplex = true;
            });
            // With hardware duplex, front and back share a number as A and B, and the number
            // advances after B.
            Assert.Equal("Img_0007A Img_0007B Img_0008A", Names(3));
        }

        // The back pass of a software duplex scan as SourceDisabled starts it: step -1 (A/B) or -2
        // (interleaved multi-page), and the number one below the next front number.
        [Theory]
        [InlineData(1, true, "Img_0001A Img_0002A Img_0003A", "Img_0003B Img_0002B Img_0001B")]
        [InlineData(2, false, "Img_0001 Img_0003 Img_0005", "Img_0006 Img_0004 Img_0002")]
        public void SoftwareDuplexBackPassCountsDown(int step, bool ab, string front, string back)
        {
            App.Ui(w =>
            {
                Streams(1);
                Form.appendABCheckBox.Checked = ab;
                Form.SuffixStep = step;
                Form.SetMethodCurrentSuffix(M.SEQUENTIAL, 1);
            });
            Assert.Equal(front, Names(3));
            App.Ui(w =>
            {
                Form.SuffixStep = -step;
                if (ab)
                    Form.ResetABString();
                // Worked numbers: with step 2 the fronts are 1, 3 and 5, and the counter stands at
                // 7; 7 - 1 = 6 with step -2 gives 6, 4, 2. With step 1 and A/B, the counter stands
                // at 4, so the back pass runs 3B, 2B, 1B.
                Form.SetMethodCurrentSuffix(M.SEQUENTIAL, Form.GetMethodCurrentSuffix(M.SEQUENTIAL) - 1);
            });
            Assert.Equal(back, Names(3));
        }

        [Fact]
        public void AutoResetOncePerPassToStartNumbers()
        {
            App.Ui(w =>
            {
                Settings.Default.FILENAMING_TEXT_StartNumber = 2;
                Form.SetMethodCurrentSuffix(M.TEXTSUFFIX, 9);
                Form.seq_StartNumberUpDown.Value = 3;
                Form.SetMethodCurrentSuffix(M.SEQUENTIAL, 9);
                // Turning auto reset on puts the text counter at FILENAMING_TEXT_StartNumber (2)
                // and the sequential one at the up-down's 3.
                Form.IsAutoResetSuffix = true;
            });
            Assert.Equal(2, App.Ui(w => Form.GetMethodCurrentSuffix(M.TEXTSUFFIX)));
            Assert.Equal("Img_0003", Next(M.SEQUENTIAL));
            // Turning it on again after a name was taken leaves the counter at 4, so the reset
            // happens once.
            App.Ui(w => Form.IsAutoResetSuffix = true);
            Assert.Equal("Img_0004", Cur(M.SEQUENTIAL));
        }

        [Fact]
        public void AnotherFileFormatChangesTheStatusBarNamesExtension()
        {
            App.Ui(w => App.Field<ToolStripMenuItem>("jpegMenuItem").PerformClick());
            App.Ui(w => App.Field<ToolStripMenuItem>("sequentialMenuItem").PerformClick());
            App.Ui(w => App.Field<ToolStripMenuItem>("tiffMenuItem").PerformClick());
            string name = App.Ui(w => App.Field<ToolStripStatusLabel>("fileNameStatusLabel").Text);
            // JPEG is selected again before the assert so later tests see the usual format even if
            // it fails.
            App.Ui(w => App.Field<ToolStripMenuItem>("jpegMenuItem").PerformClick());
            Assert.Equal("Img_0007.tif", Path.GetFileName(name));
        }

        [Fact]
        public void DialogChoicesChangeStatusBarName()
        {
            App.Ui(w => Settings.Default.FILENAMING_TEXT_StartNumber = 1);
            // Post keeps the test thread free while the dialog is open.
            App.Post(w => App.Field<ToolStripMenuItem>("fileNamingSettingsMenuItem").PerformClick());
            App.WaitFor(w => Form.Visible);
            App.Ui(w =>
            {
                MDFileNamingForm f = Form;
                // The tab index matches the FILENAMINGMETHOD value, so this selects text naming.
                f.namingMethodTabControl.SelectedIndex = (int)M.TEXTSUFFIX;
                Priv.Get<TextBox>(f, "text_TextTextBox").Text = "Letter";
                Priv.Get<ComboBox>(f, "text_SeparatorComboBox").SelectedIndex = 1;
                Priv.Get<CheckBox>(f, "text_AddSuffixCheckBox").Checked = true;
                Priv.Get<NumericUpDown>(f, "text_NumberLengthUpDown").Value = 2;
                Priv.Get<NumericUpDown>(f, "text_StartNumberUpDown").Value = 42;
                Priv.Get<Button>(f, "okButton").PerformClick();
            });
            App.WaitFor(w => !Form.Visible);
            Assert.Equal((int)M.TEXTSUFFIX, Settings.Default.MAIN_FileNamingMethodIndex);
            // "Letter", then separator index 1 ("."), then 42 at two digits, then the extension.
            Assert.StartsWith("Letter.42.", Path.GetFileName(App.Ui(w => App.Field<ToolStripStatusLabel>("fileNameStatusLabel").Text)));
        }
    }
}
