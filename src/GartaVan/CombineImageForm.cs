namespace GartaVan
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Fixed-size dialog laid out in code. Each control's position depends on the one above, so the
    /// layout steps must keep this order.
    /// </summary>
    class CombineImageForm : Form
    {
        private const int EXTEND_FORM_HEIGHT = 48;
        private const int EXTEND_BUTTON_WIDTH = 48;
        private const int EXTEND_BUTTON_HEIGHT = 24;
        private const int CONTROL_SPACING = 12;

        public Label descriptionLabel;
        public ComboBox barcodeComboBox;
        public Button okButton;

        public CombineImageForm()
        {
            // Set the size of the window.
            Width = 354;
            // This form does not have the right-up close button.
            ControlBox = false;
            // This form does not allow change size.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The caption at the top of the window.
            Text = "File Name Settings";

            // Description label that will show userin instruction of the form.
            descriptionLabel = new Label();
            // Set location of the control in the form.
            descriptionLabel.Location = new Point(CONTROL_SPACING, CONTROL_SPACING);
            // Make area large enough to display almost 2 line of text with current font.
            descriptionLabel.Width = 330;
            // Pass user instruction text.
            descriptionLabel.Text = MDLocalize.GetString("Msg_OCR_BarcodeCombine");
            // Make area height to center the text verticly.
            descriptionLabel.Height = 50;
            // Add the descriptions Label to form controls list.
            Controls.Add(descriptionLabel);

            // Drop down box for barcode selection.
            barcodeComboBox = new ComboBox();
            // DropDownList lets the user pick only listed barcodes, never type free text, so the
            // chosen value always comes from the items added later.
            barcodeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Calculate the text size that will be display in combo box.
            // Hard Code the text size to see whether the buttons will fit into the form.
            SizeF sampleBarcodeSize = this.CreateGraphics().MeasureString("123456789012345", barcodeComboBox.Font);
            // Make the combo box large enough to display text.
            barcodeComboBox.Width = (int)sampleBarcodeSize.Width + EXTEND_BUTTON_WIDTH;
            // A DropDownList combo box ignores most height values and sizes itself to its font, so
            // this line may have no visible effect.
            barcodeComboBox.Height = (int)sampleBarcodeSize.Height + EXTEND_BUTTON_HEIGHT;
            // Place combo box centered below the description
            barcodeComboBox.Location = new Point(Width / 2 - barcodeComboBox.Width / 2,
                                                 descriptionLabel.Height + CONTROL_SPACING);
            // Add the combo box to form controls list.
            Controls.Add(barcodeComboBox);

            // Button that confirms the selection.
            okButton = new Button();
            // The button is sized from the localized text, so longer translations widen the button
            // instead of clipping it.
            okButton.Text = MDLocalize.GetString("Utilities_OK");
            okButton.TextAlign = ContentAlignment.MiddleCenter;
            // Calculate the text size that will be display in button.
            SizeF okStringSize = this.CreateGraphics().MeasureString(okButton.Text, okButton.Font);
            // Design button's size.
            okButton.Width = (int)okStringSize.Width + EXTEND_BUTTON_WIDTH;
            // For example, if "OK" measures 20 by 13 pixels, the button becomes 68 by 37 pixels.
            okButton.Height = (int)okStringSize.Height + EXTEND_BUTTON_HEIGHT;
            // Center button horizontally.
            okButton.Left = (Width / 2) - (okButton.Width / 2);
            // Spacing reuses the button-height padding, so the button sits 24 pixels below the
            // combo box. Changing EXTEND_BUTTON_HEIGHT moves the button as well as resizing it.
            okButton.Top = barcodeComboBox.Top + barcodeComboBox.Height + EXTEND_BUTTON_HEIGHT;
            // The design of button finished, remember to assign event handling method.
            okButton.Click += new EventHandler(okButton_Click);
            // Add the button to form controls list.
            Controls.Add(okButton);
            // Set form Height base on the number of button we have.
            Height = okButton.Bottom + EXTEND_FORM_HEIGHT;

            // Show Dialog window in center of parent window.
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it. Since ControlBox is off, this button is
        /// the only control here that closes the dialog.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // This is how Dialog box known which button user has clicked.
            DialogResult = DialogResult.OK;
        }
    }
}
