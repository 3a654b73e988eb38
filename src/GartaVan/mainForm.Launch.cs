using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Waits until an application started by a button job is ready for input. A program with
        /// no message loop, one that has already ended or was handed to a running one (null), and
        /// any program under Mono (whose WaitForInputIdle answers false at once) count as ready.
        /// </summary>
        private static bool waitForApplicationIdle(Process p)
        {
            try
            {
                if (p != null)
                    p.WaitForInputIdle();
            }
            catch (InvalidOperationException)
            {
            }
            return true;
        }

        /// <summary>
        /// The button record of a Scan launch: a record that ends early or cannot be opened counts
        /// as unreadable, like a missing one (EndOfStreamException is an IOException).
        /// </summary>
        private bool readButtonSettingData(string btnSettingFile)
        {
            try
            {
                return analysisBtnSettingData(btnSettingFile);
            }
            catch (IOException ex)
            {
                Log.Write(string.Format("readButtonSettingData : {0}", ex.Message));
                return false;
            }
        }
    }
}
