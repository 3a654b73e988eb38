/*
 * Creating the form shows it at once. Callers then feed it ShowMessage and ShowProgress, and
 * finish with EndProgress, which closes and disposes it, so each instance serves one task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GartaVan
{
    /// <summary>
    /// Modeless progress window: a message line over a 0-100 bar, centred on its owner. Each
    /// call repaints at once, because the work it reports runs on the UI thread.
    /// </summary>
    public class ProgressBarForm : Form
    {
        private Label messageLabel;
        private ProgressBar progressBar;

        public ProgressBarForm(Form owner)
        {
            messageLabel = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();
            messageLabel.AutoEllipsis = true;
            messageLabel.Location = new Point(12, 12);
            messageLabel.Size = new Size(376, 20);
            progressBar.Location = new Point(12, 40);
            progressBar.Size = new Size(376, 20);
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            ClientSize = new Size(400, 72);
            Controls.Add(messageLabel);
            Controls.Add(progressBar);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            Text = MDUtilities.twainAPName;
            ResumeLayout(false);

            Owner = owner;
            // Centres by hand on the owner's bounds: an owner at Left 100 and 800 wide, with a
            // 400-wide form, gives Left 100 + (800 - 400) / 2 = 300.
            if (owner != null)
                Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
            // Manual makes Show keep the Location set above.
            StartPosition = FormStartPosition.Manual;
            Show();
            Refresh();
        }

        public void ShowMessage(string message)
        {
            messageLabel.Text = message;
            Refresh();
            // Lets pending paint and input messages run while the caller's work holds the UI
            // thread.
            Application.DoEvents();
        }

        public void ShowProgress(int percent)
        {
            // Out-of-range values are clamped rather than thrown: 150 shows as 100, -5 as 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent));
            Refresh();
            Application.DoEvents();
        }

        public void EndProgress()
        {
            progressBar.Value = progressBar.Maximum;
            Refresh();
            // After Close and Dispose the instance must not be called again.
            Close();
            Dispose();
        }
    }
}
