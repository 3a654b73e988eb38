/*
 * Lets the user choose output settings for JPEG, PDF and TIFF, and stores them in
 * Properties.Settings.Default. The constructor binds the two color-mode lists. Shown loads the
 * stored numbers into the sliders and into six per-mode compression fields, then selects the mode
 * given by pixelType, which rebuilds each compression list and preselects from those fields. User
 * picks are copied back into the fields, and okButton_Click writes fields and sliders to the
 * settings. The Get* methods read the settings rather than the controls, and CheckPasswordState
 * keeps OK disabled while PDF encryption is on and the passwords don't pass its checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NTwain;
using NTwain.Data;
using System.Windows.Media.Imaging;

namespace GartaVan
{
    public partial class MDFileFormatForm : Form
    {
        /// <summary>
        /// One TIFF choice is kept for each color mode, so switching the mode combo back and forth
        /// keeps the choice made for every mode until OK stores all three.
        /// </summary>
        private TiffCompressOption tiffCompressionValueForBW;
        private TiffCompressOption tiffCompressionValueForGray;
        private TiffCompressOption tiffCompressionValueForRGB;

        /// <summary>
        /// PDF counterparts of the TIFF fields, typed with the FREngine enums; okButton_Click
        /// stores all three, whichever mode is showing.
        /// </summary>
        private FREngine.BwPictureFormatsEnum pdfCompressionValueForBW;
        private FREngine.GrayPictureFormatsEnum pdfCompressionValueForGray;
        private FREngine.ColorPictureFormatsEnum pdfCompressionValueForRGB;

		/// <summary>
		/// Picks which per-mode setting GetPDF_Compression and GetTIFF_Compression return, and
		/// which mode Shown preselects, so it must be set before the form is shown.
		/// </summary>
		public PixelType pixelType { get; set;}

        public MDFileFormatForm()
        {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
            InitializeComponent();

            // Binds the color-mode lists once; the stored values are loaded later, in the Shown
            // handler.
            InitControls();
		}
		
		/// <summary>
		/// Reads the saved setting, not the slider, so it reflects the last OK. It scales the
		/// slider step to 0..100: with Minimum 0 and Maximum 10, a stored 7 gives 100/10*7 = 70;
		/// with Maximum 3, a stored 2 gives 66.67, truncated to 66.
		/// </summary>
		public long GetJPEG_Quality() {
			return (long)((100f / (jpegQualityTrackBar.Maximum - jpegQualityTrackBar.Minimum)) * Properties.Settings.Default.FILEFORMAT_JPEG_Quality);
		}
		/// <summary>
		/// Returns the stored PDF encoding number for the current pixelType; any pixel type other
		/// than BlackWhite or Gray falls through to the RGB setting.
		/// </summary>
		public int GetPDF_Compression() {
			if (pixelType == PixelType.BlackWhite)
				return System.Convert.ToInt16(Properties.Settings.Default.FILEFORMAT_PDF_BWEncodingValue);
			else if (pixelType == PixelType.Gray)
				return System.Convert.ToInt16(Properties.Settings.Default.FILEFORMAT_PDF_GrayEncodingValue);
			else
				return System.Convert.ToInt16(Properties.Settings.Default.FILEFORMAT_PDF_RGBEncodingValue);
		}
		/// <summary>
		/// Same scaling as GetJPEG_Quality, using the PDF slider's range and the stored PDF
		/// quality, truncated to int.
		/// </summary>
		public int GetPDF_JPEGQuality()
		{
			return (int)((100f / (pdfJPEGQualityTrackBar.Maximum - pdfJPEGQualityTrackBar.Minimum)) * Properties.Settings.Default.FILEFORMAT_PDF_JPEGQuality);
		}
		
		/// <summary>
		/// Casts the stored number straight to TiffCompressOption. The number was written by
		/// okButton_Click from the same enum, so it round-trips unchanged.
		/// </summary>
		public TiffCompressOption GetTIFF_Compression()
        {
			if (pixelType == PixelType.BlackWhite)
				return (TiffCompressOption)Properties.Settings.Default.FILEFORMAT_TIFF_BWEncodingValue;
			else if (pixelType == PixelType.Gray)
				return (TiffCompressOption)Properties.Settings.Default.FILEFORMAT_TIFF_GrayEncodingValue;
			else
				return (TiffCompressOption)Properties.Settings.Default.FILEFORMAT_TIFF_RGBEncodingValue;
		}
        /// <summary>
        /// Pass-through to the checkbox; setting a different value raises CheckedChanged, which
        /// shows or hides the encryption group and reruns the password checks.
        /// </summary>
        public bool PDF_ImageEncryptionState {
        	get { return pdfImageEncryptionCheckBox.Checked;}
        	set {pdfImageEncryptionCheckBox.Checked = value;}}
        public bool PDF_ImageFixedPasswordState {
        	get { return pdfImageFixedPasswordCheckBox.Checked;}
        	set {pdfImageFixedPasswordCheckBox.Checked = value;}}
        public bool PDF_ImageShowPasswordState {
        	get { return pdfImageShowPasswordCheckBox.Checked;}
        	set {pdfImageShowPasswordCheckBox.Checked = value;}}
        /// <summary>
        /// Setting the text raises TextChanged, so the OK button's state is recomputed for the new
        /// password.
        /// </summary>
        public string PDF_EncryptionPassword {
        	get { return passwordTextBox.Text;}
            set { passwordTextBox.Text = value; }
        }
        public string PDF_VerifyPassword {
        	get { return verifyPasswordTextBox.Text; }
            set { verifyPasswordTextBox.Text = value; }
        }
        
        
        /// <summary>
        /// The Auto and None defaults below hold only until Shown overwrites them from the
        /// settings. Each color list shows the localized Key and yields the PixelType Value, which
        /// the Update methods convert back to PixelType.
        /// </summary>
        private void InitControls()
        {
            pdfCompressionValueForBW = FREngine.BwPictureFormatsEnum.BWPF_Auto;
            pdfCompressionValueForGray = FREngine.GrayPictureFormatsEnum.GPF_Auto;
            pdfCompressionValueForRGB = FREngine.ColorPictureFormatsEnum.CPF_Auto;
            tiffCompressionValueForBW = TiffCompressOption.None;
            tiffCompressionValueForGray = TiffCompressOption.None;
            tiffCompressionValueForRGB = TiffCompressOption.None;

            List<KeyValuePair<string, PixelType>> pdfColorTypeComboItems = new List<KeyValuePair<string, PixelType>>();
            pdfColorTypeComboItems.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_RGB"), PixelType.RGB));
            pdfColorTypeComboItems.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_Gray"), PixelType.Gray));
            pdfColorTypeComboItems.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_BW"), PixelType.BlackWhite));
			pdfColorModeComboBox.DisplayMember = "Key";
			pdfColorModeComboBox.ValueMember = "Value";
			pdfColorModeComboBox.DataSource = pdfColorTypeComboItems;
			
            List<KeyValuePair<string, PixelType>> tiffColorTypeComboItems = new List<KeyValuePair<string, PixelType>>();
            tiffColorTypeComboItems.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_RGB"), PixelType.RGB));
            tiffColorTypeComboItems.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_Gray"), PixelType.Gray));
            tiffColorTypeComboItems.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_BW"), PixelType.BlackWhite));
			tiffColorModeComboBox.DisplayMember = "Key";
			tiffColorModeComboBox.ValueMember = "Value";
			tiffColorModeComboBox.DataSource = tiffColorTypeComboItems;
        }


        /// <summary>
        /// Order matters here. The per-mode fields are filled from the settings before the mode is
        /// selected and the compression list rebuilt, which preselects from the fields; the list
        /// is rebuilt also when the mode was already selected and the assignment raised no event.
        /// TrackBar.Value throws when the stored number lies outside the slider's Minimum..Maximum.
        /// </summary>
        private void MDFileFormatForm_Shown(object sender, EventArgs e)
        {
        	jpegQualityTrackBar.Value = Properties.Settings.Default.FILEFORMAT_JPEG_Quality;
        	
        	pdfJPEGQualityTrackBar.Value = Properties.Settings.Default.FILEFORMAT_PDF_JPEGQuality;
            pdfCompressionValueForBW = (FREngine.BwPictureFormatsEnum) Properties.Settings.Default.FILEFORMAT_PDF_BWEncodingValue;
            pdfCompressionValueForGray = (FREngine.GrayPictureFormatsEnum) Properties.Settings.Default.FILEFORMAT_PDF_GrayEncodingValue;
            pdfCompressionValueForRGB = (FREngine.ColorPictureFormatsEnum) Properties.Settings.Default.FILEFORMAT_PDF_RGBEncodingValue;
			// If this assignment raises SelectedValueChanged, the list is simply built twice; the
			// fields already hold the stored values, so both passes preselect the same entry.
			pdfColorModeComboBox.SelectedValue = pixelType;
			colorModeComboBox_SelectedValueChanged(pdfColorModeComboBox, e);

            tiffCompressionValueForBW = (TiffCompressOption) Properties.Settings.Default.FILEFORMAT_TIFF_BWEncodingValue;
            tiffCompressionValueForGray = (TiffCompressOption) Properties.Settings.Default.FILEFORMAT_TIFF_GrayEncodingValue;
            tiffCompressionValueForRGB = (TiffCompressOption) Properties.Settings.Default.FILEFORMAT_TIFF_RGBEncodingValue;
			tiffColorModeComboBox.SelectedValue = pixelType;
			colorModeComboBox_SelectedValueChanged(tiffColorModeComboBox, e);
        }


        /// <summary>
        /// One handler serves both color-mode lists and picks the work by sender. PDF mode changes
        /// also refresh the quality slider, because the compressions that allow it differ per mode.
        /// </summary>
        private void colorModeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
        	if (sender == pdfColorModeComboBox) {
	            UpdatePDFCompressionList();
	            enableJPEGQualityControl();
        	}
        	else if (sender == tiffColorModeComboBox)
	            UpdateTIFFCompressionList();
        }
        /// <summary>
        /// Rebinds the compression list for the selected PDF color mode and preselects that mode's
        /// field. Example: switching from Gray to BlackWhite shows four entries and selects
        /// pdfCompressionValueForBW, while the Gray choice stays in its own field for when Gray is
        /// chosen again.
        /// </summary>
        private void UpdatePDFCompressionList()
        {
			// Returns while the color list has no items, since SelectedValue can't be read as a
			// mode then.
			if (pdfColorModeComboBox.Items.Count <= 0)
				return;
            switch ((PixelType)System.Convert.ToInt16(pdfColorModeComboBox.SelectedValue))
            {
                case PixelType.BlackWhite:
                    List<KeyValuePair<string, FREngine.BwPictureFormatsEnum>> bwCompressComboItems = new List<KeyValuePair<string, FREngine.BwPictureFormatsEnum>>();
                    bwCompressComboItems.Add(new KeyValuePair<string, FREngine.BwPictureFormatsEnum>(MDLocalize.GetString("FormFileFormat_Compress_Auto"), FREngine.BwPictureFormatsEnum.BWPF_Auto));
                    bwCompressComboItems.Add(new KeyValuePair<string, FREngine.BwPictureFormatsEnum>("CCITT4", FREngine.BwPictureFormatsEnum.BWPF_CCITT4));
                    bwCompressComboItems.Add(new KeyValuePair<string, FREngine.BwPictureFormatsEnum>("JBIG2", FREngine.BwPictureFormatsEnum.BWPF_JBIG2));
                    bwCompressComboItems.Add(new KeyValuePair<string, FREngine.BwPictureFormatsEnum>("JBIG2Lossless", FREngine.BwPictureFormatsEnum.BWPF_JBIG2Lossless));

				pdfCompressionComboBox.DisplayMember = "Key";
				pdfCompressionComboBox.ValueMember = "Value";
				pdfCompressionComboBox.DataSource = bwCompressComboItems;
                    // If the assignment throws, the catch selects a fixed default and also writes
                    // it into the field, so OK stores the default that was shown.
                    try {
                        pdfCompressionComboBox.SelectedValue = pdfCompressionValueForBW;
                    } catch {
                        // The fallback here is CCITT4, not the Auto default set in InitControls.
                        pdfCompressionComboBox.SelectedValue = pdfCompressionValueForBW = FREngine.BwPictureFormatsEnum.BWPF_CCITT4;
                    }
                    break;

                case PixelType.Gray:
                    List<KeyValuePair<string, FREngine.GrayPictureFormatsEnum>> grayCompressComboItems = new List<KeyValuePair<string, FREngine.GrayPictureFormatsEnum>>();
                    grayCompressComboItems.Add(new KeyValuePair<string, FREngine.GrayPictureFormatsEnum>(MDLocalize.GetString("FormFileFormat_Compress_Auto"), FREngine.GrayPictureFormatsEnum.GPF_Auto));
                    grayCompressComboItems.Add(new KeyValuePair<string, FREngine.GrayPictureFormatsEnum>("JPEG", FREngine.GrayPictureFormatsEnum.GPF_Jpeg));
                    grayCompressComboItems.Add(new KeyValuePair<string, FREngine.GrayPictureFormatsEnum>("JPEG 2000", FREngine.GrayPictureFormatsEnum.GPF_J2K));
                    grayCompressComboItems.Add(new KeyValuePair<string, FREngine.GrayPictureFormatsEnum>("LZW", FREngine.GrayPictureFormatsEnum.GPF_LZW));
                    grayCompressComboItems.Add(new KeyValuePair<string, FREngine.GrayPictureFormatsEnum>("ZIP", FREngine.GrayPictureFormatsEnum.GPF_Zip));

				pdfCompressionComboBox.DisplayMember = "Key";
				pdfCompressionComboBox.ValueMember = "Value";
				pdfCompressionComboBox.DataSource = grayCompressComboItems;
                    try {
                        pdfCompressionComboBox.SelectedValue = pdfCompressionValueForGray;
                    } catch {
                        pdfCompressionComboBox.SelectedValue = pdfCompressionValueForGray = FREngine.GrayPictureFormatsEnum.GPF_Jpeg;
                    }
                    break;

                case PixelType.RGB:
                    List<KeyValuePair<string, FREngine.ColorPictureFormatsEnum>> colorCompressComboItems = new List<KeyValuePair<string, FREngine.ColorPictureFormatsEnum>>();
                    colorCompressComboItems.Add(new KeyValuePair<string, FREngine.ColorPictureFormatsEnum>(MDLocalize.GetString("FormFileFormat_Compress_Auto"), FREngine.ColorPictureFormatsEnum.CPF_Auto));
                    colorCompressComboItems.Add(new KeyValuePair<string, FREngine.ColorPictureFormatsEnum>("JPEG", FREngine.ColorPictureFormatsEnum.CPF_Jpeg));
                    colorCompressComboItems.Add(new KeyValuePair<string, FREngine.ColorPictureFormatsEnum>("JPEG 2000", FREngine.ColorPictureFormatsEnum.CPF_J2K));
                    colorCompressComboItems.Add(new KeyValuePair<string, FREngine.ColorPictureFormatsEnum>("LZW", FREngine.ColorPictureFormatsEnum.CPF_LZW));
                    colorCompressComboItems.Add(new KeyValuePair<string, FREngine.ColorPictureFormatsEnum>("ZIP", FREngine.ColorPictureFormatsEnum.CPF_Zip));

				pdfCompressionComboBox.DisplayMember = "Key";
				pdfCompressionComboBox.ValueMember = "Value";
				pdfCompressionComboBox.DataSource = colorCompressComboItems;
                    try {
                        pdfCompressionComboBox.SelectedValue = pdfCompressionValueForRGB;
                    } catch {
                        pdfCompressionComboBox.SelectedValue = pdfCompressionValueForRGB = FREngine.ColorPictureFormatsEnum.CPF_Jpeg;
                    }
                    break;
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user pick, not when the Update method sets
        /// SelectedValue in code, so rebuilding the list never overwrites a stored field.
        /// </summary>
        private void pdfCompressionComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            switch ((PixelType)System.Convert.ToInt16(pdfColorModeComboBox.SelectedValue))
            {
                case PixelType.BlackWhite:
                    pdfCompressionValueForBW = (FREngine.BwPictureFormatsEnum) System.Convert.ToInt16(pdfCompressionComboBox.SelectedValue);
                    break;

                case PixelType.Gray:
                    pdfCompressionValueForGray = (FREngine.GrayPictureFormatsEnum) System.Convert.ToInt16(pdfCompressionComboBox.SelectedValue);
                    break;

                case PixelType.RGB:
                	pdfCompressionValueForRGB = (FREngine.ColorPictureFormatsEnum) System.Convert.ToInt16(pdfCompressionComboBox.SelectedValue);
                    break;
            }

            // The new compression may enable or disable the quality slider, so the slider's state
            // is refreshed after every pick.
            enableJPEGQualityControl();
        }

        /// <summary>
        /// The slider and its three labels always share one Enabled state. In BlackWhite mode they
        /// are enabled only for JBIG2. For Gray and RGB, the selected value is compared with the
        /// GPF_Auto and GPF_Jpeg numbers.
        /// </summary>
        private void enableJPEGQualityControl()
        {
			// Returns before the list is bound, when SelectedValue would hold nothing to unbox.
			if (pdfCompressionComboBox.Items.Count <= 0)
				return;
			int pdfCompression = (int)pdfCompressionComboBox.SelectedValue;
            switch ((PixelType)System.Convert.ToInt16(pdfColorModeComboBox.SelectedValue))
            {
                case PixelType.BlackWhite:
					pdfJPEGQualityTrackBar.Enabled = pdfJPEGQualityLeastLabel.Enabled = pdfJPEGQualityLabel.Enabled = pdfJPEGQualityBestLabel.Enabled = (pdfCompression == (int) FREngine.BwPictureFormatsEnum.BWPF_JBIG2);
                    break;

                case PixelType.Gray:
                case PixelType.RGB:
					pdfJPEGQualityTrackBar.Enabled = pdfJPEGQualityLeastLabel.Enabled = pdfJPEGQualityLabel.Enabled = pdfJPEGQualityBestLabel.Enabled = (pdfCompression == (int) FREngine.GrayPictureFormatsEnum.GPF_Auto) || (pdfCompression == (int) FREngine.GrayPictureFormatsEnum.GPF_Jpeg);
                    break;
            }
        }
        
        /// <summary>
        /// Same pattern as the PDF list. BlackWhite offers four options; Gray and RGB offer only
        /// None and LZW. Each fallback is None.
        /// </summary>
        private void UpdateTIFFCompressionList()
        {
			if (tiffColorModeComboBox.Items.Count <= 0)
				return;
            // The list is built for whichever mode is selected, not only BlackWhite.
            List<KeyValuePair<string, TiffCompressOption>> bwCompressCombos = new List<KeyValuePair<string, TiffCompressOption>>();
            switch ((PixelType)System.Convert.ToInt16(tiffColorModeComboBox.SelectedValue))
            {
                case PixelType.BlackWhite:
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>(MDLocalize.GetString("FormFileFormat_Compress_None"), TiffCompressOption.None));
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>("CCITT3", TiffCompressOption.Ccitt3));
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>("CCITT4", TiffCompressOption.Ccitt4));
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>("PackBits", TiffCompressOption.Rle));
				tiffCompressionComboBox.DisplayMember = "Key";
				tiffCompressionComboBox.ValueMember = "Value";
				tiffCompressionComboBox.DataSource = bwCompressCombos;
                    try {
                        tiffCompressionComboBox.SelectedValue = tiffCompressionValueForBW;
                    } catch {
                        tiffCompressionComboBox.SelectedValue = tiffCompressionValueForBW = TiffCompressOption.None;
                    }
                    break;

                case PixelType.Gray:
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>(MDLocalize.GetString("FormFileFormat_Compress_None"), TiffCompressOption.None));
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>("LZW", TiffCompressOption.Lzw));
				tiffCompressionComboBox.DisplayMember = "Key";
				tiffCompressionComboBox.ValueMember = "Value";
				tiffCompressionComboBox.DataSource = bwCompressCombos;
                    try {
                        tiffCompressionComboBox.SelectedValue = tiffCompressionValueForGray;
                    } catch {
                        tiffCompressionComboBox.SelectedValue = tiffCompressionValueForGray = TiffCompressOption.None;
                    }
                    break;

                case PixelType.RGB:
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>(MDLocalize.GetString("FormFileFormat_Compress_None"), TiffCompressOption.None));
                    bwCompressCombos.Add(new KeyValuePair<string, TiffCompressOption>("LZW", TiffCompressOption.Lzw));
				tiffCompressionComboBox.DisplayMember = "Key";
				tiffCompressionComboBox.ValueMember = "Value";
				tiffCompressionComboBox.DataSource = bwCompressCombos;
                    try {
                        tiffCompressionComboBox.SelectedValue = tiffCompressionValueForRGB;
                    } catch {
                        tiffCompressionComboBox.SelectedValue = tiffCompressionValueForRGB = TiffCompressOption.None;
                    }
                    break;
            }
        }

        /// <summary>
        /// Like the PDF handler, this runs only on user picks. It stores the unboxed
        /// TiffCompressOption in the field of the current mode.
        /// </summary>
        private void tiffCompressionComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            switch ((PixelType)System.Convert.ToInt16(tiffColorModeComboBox.SelectedValue))
            {
                case PixelType.BlackWhite:
                    tiffCompressionValueForBW = (TiffCompressOption) tiffCompressionComboBox.SelectedValue;
                    break;

                case PixelType.Gray:
                    tiffCompressionValueForGray = (TiffCompressOption) tiffCompressionComboBox.SelectedValue;
                    break;

                case PixelType.RGB:
                    tiffCompressionValueForRGB = (TiffCompressOption) tiffCompressionComboBox.SelectedValue;
                    break;
            }
        }


        /// <summary>
        /// Runs before the dialog closes with OK, which is set in the designer. The values are
        /// assigned to Properties.Settings.Default but are not saved to disk here.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
        	// Stores the raw slider position; the Get*Quality methods turn it into a 0..100 value
        	// when read.
        	Properties.Settings.Default.FILEFORMAT_JPEG_Quality = jpegQualityTrackBar.Value;
        	
        	// Enum values are converted to short for storage; the casts in Shown and the Get
        	// methods turn them back into enums.
        	Properties.Settings.Default.FILEFORMAT_PDF_BWEncodingValue = System.Convert.ToInt16(pdfCompressionValueForBW);
        	Properties.Settings.Default.FILEFORMAT_PDF_GrayEncodingValue = System.Convert.ToInt16(pdfCompressionValueForGray);
        	Properties.Settings.Default.FILEFORMAT_PDF_RGBEncodingValue = System.Convert.ToInt16(pdfCompressionValueForRGB);
        	Properties.Settings.Default.FILEFORMAT_PDF_JPEGQuality = pdfJPEGQualityTrackBar.Value;
        	
        	Properties.Settings.Default.FILEFORMAT_TIFF_BWEncodingValue = System.Convert.ToInt16(tiffCompressionValueForBW);
        	Properties.Settings.Default.FILEFORMAT_TIFF_GrayEncodingValue = System.Convert.ToInt16(tiffCompressionValueForGray);
        	Properties.Settings.Default.FILEFORMAT_TIFF_RGBEncodingValue = System.Convert.ToInt16(tiffCompressionValueForRGB);
        }


        /// <summary>
        /// All four text events and the encryption checkbox call the same check, so the OK button's
        /// state follows every keystroke and every focus change.
        /// </summary>
        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
	        CheckPasswordState();
        }
		private void passwordTextBox_Leave(object sender, EventArgs e)
        {
	        CheckPasswordState();
        }		
        private void verifyPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
	        CheckPasswordState();
        }
		private void verifyPasswordTextBox_Leave(object sender, EventArgs e)
        {
	        CheckPasswordState();
        }		
		private void pdfImageEncryptionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Hides the password group while encryption is off; typed passwords stay in their
			// boxes.
			pdfImageEncryptionGroupBox.Visible = pdfImageEncryptionCheckBox.Checked;
	        CheckPasswordState();
		}		
		/// <summary>
		/// The rules while encryption is on: a password of 1 to 4 characters shows the length
		/// message and disables OK. A password of 5 or more that doesn't match the verify box shows
		/// the mismatch message and disables OK. A matching password hides the message and enables
		/// OK. Examples: "abc" fails on length; "abcde" against "abcd" fails the match.
		/// </summary>
		private void CheckPasswordState() {
			if (pdfImageEncryptionCheckBox.Checked)
			{
		        if ((passwordTextBox.Text.Length > 0) && (passwordTextBox.Text.Length < 5))
		        {
		            pdfEncryptionErrorLabel.Text = MDLocalize.GetString("Msg_pdfPasswordLimit");
		            pdfEncryptionErrorLabel.Visible = true;
		            okButton.Enabled = false;
		        }
		        else if (passwordTextBox.Text.Length > 0)
		        {
					if (!passwordTextBox.Text.Equals(verifyPasswordTextBox.Text))
		            {
		                pdfEncryptionErrorLabel.Text = MDLocalize.GetString("Msg_pdfPasswordVerify");
		                pdfEncryptionErrorLabel.Visible = true;
		                okButton.Enabled = false;
		            }
		            else
		            {
		                pdfEncryptionErrorLabel.Visible = false;
		                okButton.Enabled = true;
		            }
		        }
		        else
		        {
		            // An empty password disables OK without changing the message label, so an
		            // earlier message stays as it was.
		            okButton.Enabled = false;
		        }
			} else {
		        // With encryption off, the passwords are ignored and OK is always allowed.
		        pdfEncryptionErrorLabel.Visible = false;
		        okButton.Enabled = true;
			}
		}

        /// <summary>
        /// Changes both boxes together, so the two fields are always masked or shown alike.
        /// </summary>
        private void showPasswordCheckBox_Click(object sender, EventArgs e)
        {
            if (pdfImageShowPasswordCheckBox.Checked)
            {
                // A PasswordChar of '\x0000' turns masking off and shows the text as typed; '*'
                // masks each character.
                passwordTextBox.PasswordChar = '\x0000';
                verifyPasswordTextBox.PasswordChar = '\x0000';
            }
            else
            {
                passwordTextBox.PasswordChar = '*';
                verifyPasswordTextBox.PasswordChar = '*';
            }
        }
    }
}
