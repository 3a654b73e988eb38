/*
 * Builds a borderless, always-on-top splash in code: a zoomed logo filling the window above a bold
 * title strip that shows the program name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GartaVan
{
    /// <summary>
    /// Splash window shown while the main window is built and the scanner is opened.
    /// </summary>
    public class MDStartupForm : Form
    {
        public MDStartupForm()
        {
            PictureBox logo = new PictureBox();
            Label titleLabel = new Label();
            SuspendLayout();
            logo.Image = Properties.Resources.DIAbout;
            logo.SizeMode = PictureBoxSizeMode.Zoom;
            logo.Dock = DockStyle.Fill;
            titleLabel.Dock = DockStyle.Bottom;
            titleLabel.Height = 32;
            // Same font family as the form, at 11 points bold.
            titleLabel.Font = new Font(Font.FontFamily, 11f, FontStyle.Bold);
            titleLabel.Text = MDUtilities.twainAPName;
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            ClientSize = new Size(360, 220);
            // Docking runs from the last added control back, so the label takes its 32-pixel
            // bottom strip first and the logo fills what is left.
            Controls.Add(logo);
            Controls.Add(titleLabel);
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
