using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace GartaVan
{
    /// <summary>
    /// About dialog: the assembly's title, version and copyright beside the DIAbout picture.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            // Falls back to the assembly's simple name when the title attribute is missing or
            // empty.
            string titleText = title != null && title.Title.Length > 0 ? title.Title : assembly.GetName().Name;

            PictureBox logoPictureBox = new PictureBox();
            Label infoLabel = new Label();
            Button okButton = new Button();
            SuspendLayout();
            logoPictureBox.Image = Properties.Resources.DIAbout;
            logoPictureBox.Location = new Point(12, 12);
            logoPictureBox.Size = new Size(160, 160);
            logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            infoLabel.Location = new Point(184, 12);
            infoLabel.Size = new Size(260, 120);
            infoLabel.Text = titleText + Environment.NewLine + Environment.NewLine
                + "Version " + assembly.GetName().Version + Environment.NewLine
                + (copyright != null ? copyright.Copyright : string.Empty);
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(369, 149);
            okButton.Size = new Size(75, 23);
            okButton.Text = "OK";
            // Because one button serves both keys, Esc also returns DialogResult.OK, never Cancel.
            AcceptButton = okButton;
            CancelButton = okButton;
            ClientSize = new Size(456, 184);
            Controls.Add(logoPictureBox);
            Controls.Add(infoLabel);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About " + titleText;
            // Passing false skips an immediate layout pass, since every control already has an
            // explicit location and size.
            ResumeLayout(false);
        }
    }
}
