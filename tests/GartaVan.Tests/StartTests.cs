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
            Assert.Equal("Normal Scan", App.Ui(f => App.Field<ToolStripStatusLabel>("scanModeStatusLabel").Text));
            Assert.Contains(App.Ui(f => App.Field<MDFileNamingForm>("FileNamingForm").GetCurrentFileNameForMethod((FILENAMINGMETHOD)Settings.Default.MAIN_FileNamingMethodIndex, false, false)),
                App.Ui(f => App.Field<ToolStripStatusLabel>("fileNameStatusLabel").Text));
            Assert.StartsWith("JPEG", App.Ui(f => App.Field<ToolStripStatusLabel>("fileFormatStatusLabel").Text));
            // The stand-in scanner reports book, card and software duplex scanning, so their items show.
            Assert.True(App.Ui(f => App.Field<ToolStripMenuItem>("bookScanMenuItem").Available));
            Assert.True(App.Ui(f => App.Field<ToolStripMenuItem>("cardScanMenuItem").Available));
            Assert.Equal((int)SCAN_MODE.NORMAL_SCAN, Settings.Default.MAIN_ScanModeIndex);
        }
    }
}
