/*
 * Checks that the shared main window starts with its status bar matching the menus: the checked
 * mode's text, the next file name for the saved naming method, and the checked format followed by
 * a comma. It also checks that the book and card scan items are available.
 */
using System.Linq;
using System.Windows.Forms;
using GartaVan.Properties;
using Xunit;

namespace GartaVan.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithSettingsRestoredAndStatusFilled()
        {
            mainForm w = App.Window;
            // The window is shared: the status bar shows whichever mode and format the menus hold now.
            string[] modes = { "normalScanMenuItem", "bookScanMenuItem", "cardScanMenuItem", "softDuplexScanMenuItem" };
            string[] formats = { "bmpMenuItem", "jpegMenuItem", "jpeg2KMenuItem", "pdfMenuItem", "pdfMultiplePagesMenuItem", "tiffMenuItem", "tiffMultiplePagesMenuItem", "fastjpegMenuItem" };
            // Single requires exactly one checked mode item; the status label must start with that
            // item's text.
            Assert.StartsWith(App.Ui(f => modes.Select(App.Field<ToolStripMenuItem>).Single(i => i.Checked).Text),
                App.Ui(f => App.Field<ToolStripStatusLabel>("scanModeStatusLabel").Text));
            Assert.Contains(App.Ui(f => App.Field<MDFileNamingForm>("FileNamingForm").GetCurrentFileNameForMethod((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, false, false)),
                App.Ui(f => App.Field<ToolStripStatusLabel>("fileNameStatusLabel").Text));
            // The format status starts with the checked format item's text, followed by a comma.
            Assert.StartsWith(App.Ui(f => formats.Select(App.Field<ToolStripMenuItem>).Single(i => i.Checked).Text) + ",",
                App.Ui(f => App.Field<ToolStripStatusLabel>("fileFormatStatusLabel").Text));
            // The stand-in scanner reports book, card and software duplex scanning, so their items show.
            Assert.True(App.Ui(f => App.Field<ToolStripMenuItem>("bookScanMenuItem").Available));
            Assert.True(App.Ui(f => App.Field<ToolStripMenuItem>("cardScanMenuItem").Available));
        }
    }
}
