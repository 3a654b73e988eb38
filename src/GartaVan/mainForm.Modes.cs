using System;
using System.Windows.Forms;

using GartaVan.Properties;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region Scan modes
        /// <summary>
        /// The four scan-mode items, in SCAN_MODE order: the chosen one is checked, its icon goes
        /// on the scan button and the status bar. LoadSettings and SourceDisabled replay a saved
        /// mode through PerformClick.
        /// </summary>
        private void scanMode_SelectedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem[] items = { normalScanMenuItem, bookScanMenuItem, cardScanMenuItem, softDuplexScanMenuItem };
            int index = Array.IndexOf(items, sender);
            if (index < 0)
                return;
            foreach (ToolStripMenuItem item in items)
                item.Checked = item == sender;
            Settings.Default.MAIN_ScanModeIndex = index;
            scanButton.Image = items[index].Image;
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }

        /// <summary>
        /// The book direction items, in BOOK_SCAN_MODE order; BookScan picks the dialog's
        /// picture from MAIN_BookScanModeIndex.
        /// </summary>
        private void bookScanMode_SelectedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem[] items = { leftToRightMenuItem, rightToLeftMenuItem, upwardMenuItem };
            int index = Array.IndexOf(items, sender);
            if (index < 0)
                return;
            foreach (ToolStripMenuItem item in items)
                item.Checked = item == sender;
            Settings.Default.MAIN_BookScanModeIndex = index;
        }
        #endregion

        #region Advanced scan
        /// <summary>
        /// Checking auto scan selects advanced mode 1 and clears repeat scan and the sensors;
        /// unchecking resets the mode to none.
        /// </summary>
        private void autoScanMenuItem_Click(object sender, EventArgs e)
        {
            autoScanMenuItem.Checked = !autoScanMenuItem.Checked;
            if (autoScanMenuItem.Checked)
            {
                Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.AUTOPAPERDETECTION;
                repeatScanMenuItem.Checked = HallSensorMenuItem.Checked = AutoCoverSensorMenuItem.Checked = false;
            }
            else
                Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }

        /// <summary>
        /// Checking repeat scan selects advanced mode 2 and clears auto scan and the sensors;
        /// unchecking resets the mode to none.
        /// </summary>
        private void repeatScanMenuItem_Click(object sender, EventArgs e)
        {
            repeatScanMenuItem.Checked = !repeatScanMenuItem.Checked;
            if (repeatScanMenuItem.Checked)
            {
                Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.REPEAT;
                autoScanMenuItem.Checked = HallSensorMenuItem.Checked = AutoCoverSensorMenuItem.Checked = false;
            }
            else
                Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }

        /// <summary>
        /// The nine interval items, in REPEATSCAN order (1, 2, 3, 4, 5, 10, 15, 20, 30 s); the
        /// repeat item's text names the interval as LoadSettings writes it.
        /// </summary>
        private void repeatInterval_SelectedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem[] items = { repeat1secMenuItem, repeat2secMenuItem, repeat3secMenuItem, repeat4secMenuItem, repeat5secMenuItem, repeat10secMenuItem, repeat15secMenuItem, repeat20secMenuItem, repeat30secMenuItem };
            int index = Array.IndexOf(items, sender);
            if (index < 0)
                return;
            foreach (ToolStripMenuItem item in items)
                item.Checked = item == sender;
            Settings.Default.MAIN_RepeatScanIndex = index;
            repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat" + repeatScanSeconds[index] + "Sec");
            UpdateStatus(STATUSBLOCK.SCANMODE);
        }

        /// <summary>
        /// Starts the next repeat, auto or sensor pass (book passes too) while its dialog is open
        /// and the pass before has ended; a closed dialog stops the timer.
        /// </summary>
        private void repeatScanTimer_Tick(object sender, EventArgs e)
        {
            bool isTimedScan = scanType == SCAN_TYPE.REPEAT || scanType == SCAN_TYPE.AUTO || scanType == SCAN_TYPE.BOOK_REPEAT || scanType == SCAN_TYPE.BOOK_AUTO;
            if (!isTimedScan || utilitySettingForm == null || !utilitySettingForm.Visible || isRepeatOrAutoScanCompleted)
            {
                repeatScanTimer.Stop();
                return;
            }
            if (!isScanDone || ntwain == null || ntwain.State != 4 || mWorker.IsBusy)
                return;
            // UtilityForm's close and the first pass may have left another interval.
            startRepeatScanTimer();
            Log.Write("repeatScanTimer_Tick : next pass");
            isScanDone = false;
            enabledUI(false);
            if (scanType == SCAN_TYPE.BOOK_REPEAT || scanType == SCAN_TYPE.BOOK_AUTO)
                bookScanHandle();
            else
                startScanPass((SCAN_MODE)Settings.Default.MAIN_ScanModeIndex);
        }

        /// <summary>
        /// The Stop of the repeat, auto and book dialogs: TransferReady cancels the rest of a
        /// pass still running.
        /// </summary>
        public void StopScan()
        {
            _stopScan = true;
        }
        #endregion
    }
}
