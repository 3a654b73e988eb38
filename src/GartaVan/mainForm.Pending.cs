using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GartaVan
{
    // Members that existing code calls or wires but whose issue has not landed yet. Each is an
    // empty declaration with the signature its callers need; the issue named replaces it.
    public partial class mainForm : Form
    {
        // TODO(issue 12): OCR the checked pages (also used by the OCR button launch).
        private void ocrProcessing()
        {
        }

        // TODO(issue 12): hand the checked pages to the mail client (also used by the e-mail button launch).
        private void emailButton_Click(object sender, EventArgs e)
        {
        }
    }
}
