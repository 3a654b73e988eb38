using System;
using System.Drawing;
using System.Windows.Forms;

namespace GartaVan
{
    /// <summary>
    /// Centres the next dialog opened inside the using block on its owner. The check is posted to
    /// the owner's message queue, so it runs once the dialog's modal loop is pumping; a dialog that
    /// is not a managed Form (a native message box) is left where the system put it.
    /// </summary>
    public class CenterDialog : IDisposable
    {
        private Form owner;
        private int tries;

        public CenterDialog(Form owner)
        {
            this.owner = owner;
            if (owner != null && owner.IsHandleCreated)
                owner.BeginInvoke(new MethodInvoker(FindDialog));
        }

        private void FindDialog()
        {
            if (owner == null || owner.IsDisposed)
                return;
            Form dialog = Form.ActiveForm;
            if (dialog != null && dialog != owner && dialog.Modal)
            {
                Rectangle area = owner.Bounds;
                dialog.Location = new Point(area.Left + (area.Width - dialog.Width) / 2, area.Top + (area.Height - dialog.Height) / 2);
            }
            else if (++tries < 10)
                owner.BeginInvoke(new MethodInvoker(FindDialog));
        }

        public void Dispose()
        {
            owner = null;
        }
    }
}
