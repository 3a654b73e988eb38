using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Waits, keeping the windows painted, until the barcode preview's transfer has ended and
        /// the source is back at state 4 (capabilities can be set only there), then shows the
        /// page it scanned in the preview box.
        /// </summary>
        private void waitForBarcodePreview()
        {
            int previews = previewFileList.Count;
            while (ntwain.State > 4)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            if (previewFileList.Count > previews && previewFileList[previewFileList.Count - 1] != null)
                imageViewPictureBox.Image = Image.FromFile(previewFileList[previewFileList.Count - 1]);
        }
    }
}
