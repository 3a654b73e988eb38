/*
 * Shows a modal dialog that collects OCR output settings: save folder, recognition language,
 * output file format and, for PDF output, color mode, compression, JPEG quality, export mode,
 * PDF/A compliance, multi-page output and an encryption password. The constructor builds every
 * drop-down list and the location list. OCRSettingForm_Shown then restores the last choices from
 * Properties.Settings.Default, and recognizeButton_Click writes them back. In between, the event
 * handlers keep dependent controls in step: the PDF group follows the file format, the compression
 * list and quality slider follow the color mode, and the Recognize button follows the password
 * checks. Callers read the result through the getters and properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using FREngine;
using NTwain;
using NTwain.Data;

namespace GartaVan {
	public partial class MDOCRSettingForm : Form {
		/// <summary>
		/// Compression choice remembered for black-and-white pages. There is one such field per
		/// color mode, so switching the mode away and back restores that mode's earlier pick
		/// instead of resetting the list.
		/// </summary>
		private BwPictureFormatsEnum pdfCompressionValueForBW;
		/// <summary>
		/// Compression choice remembered for grayscale pages. It is loaded in OCRSettingForm_Shown,
		/// updated only by a user pick or a fallback in UpdatePDFCompressionList, and saved in
		/// recognizeButton_Click.
		/// </summary>
		private GrayPictureFormatsEnum pdfCompressionValueForGray;
		/// <summary>
		/// Compression choice remembered for color pages. It follows the same load, update and save
		/// path as the black-and-white and grayscale fields.
		/// </summary>
		private ColorPictureFormatsEnum pdfCompressionValueForRGB;
		/// <summary>
		/// Selects the color mode shown when the dialog opens, and chooses which stored compression
		/// setting GetPDF_Compression returns. OCRSettingForm_Shown reads it, so a value set after
		/// the form is shown does not reach the color-mode list.
		/// </summary>
		public PixelType pixelType { get; set; }

		#region Constructor
		/// <summary>
		/// The order matters. InitializeComponent creates the controls and wires their handlers,
		/// InitControls binds the lists those handlers read, and only then is the location list
		/// filled, because setting its selection raises
		/// ocrSaveFilePathComboBox_SelectedIndexChanged.
		/// </summary>
		public MDOCRSettingForm() {
			InitializeComponent();
			// Binds the language, file format, color mode, export mode and export format lists,
			// each with a default selection. The stored choices replace these defaults later, in
			// OCRSettingForm_Shown.
			InitControls();
			// Passing the stored path collection makes the list include the saved folders. Its
			// last step selects OCR_LocationIndex from the settings.
			resetLocationComboboxItems(Properties.Settings.Default.OCR_Locations);
		}
		/// <summary>
		/// Get save location
		/// </summary>
		/// <returns>location</returns>
		public string GetLocation() {
			// The list holds plain strings (the default folder, the saved folders, then the Browse
			// and Clear entries), so the cast yields the displayed text.
			string location = (string)locationComboBox.SelectedItem;
			// The Browse entry is matched by its localized text rather than by its position in the
			// list.
			if (location.Equals(MDLocalize.GetString("SaveLocation_Browse"))) {
				// When the Browse entry is selected, the item that follows it in the list is
				// returned instead of the Browse text.
				return locationComboBox.Items[locationComboBox.SelectedIndex + 1].ToString();
			}
			return location;
		}
		#endregion
		#region OCR Options
		/// <summary>
		/// Get OCR Language
		/// </summary>
		/// <returns>language</returns>
		public OCR_LANGUAGES GetLanguage() {
			// SelectedValue is the int from the language pair bound in InitControls, and it is
			// cast straight to the enum. For example, the English entry carries 47, so
			// OCR_LANGUAGES value 47 comes back.
			return (OCR_LANGUAGES)(Convert.ToInt16(languagesComboBox.SelectedValue));
		}

		/// <summary>
		/// Set OCR Language value
		/// </summary>
		/// <param name="language"></param>
		public void SetLanguage(OCR_LANGUAGES language) {
			// The language is matched by enum value, not by list position. This works even though
			// the list values have gaps and are not in numeric order.
			try {
				languagesComboBox.SelectedValue = (int)language;
			} catch {
				// If the requested value cannot be selected and an exception is thrown, the
				// selection falls back to English.
				languagesComboBox.SelectedValue = (int)OCR_LANGUAGES.English;
			}
			// The setting stores the list position, not the language value. Reordering or
			// inserting entries in InitControls therefore changes which language a stored index
			// restores.
			Properties.Settings.Default.OCR_LanguageIndex = languagesComboBox.SelectedIndex;
		}
		/// <summary>
		/// Get OCR FileFormat
		/// </summary>
		/// <returns>FileFormat</returns>
		public OCR_FILEFORMAT GetFileFormat() {
			// Returns the value of the selected file-format pair, not its position in the list.
			return (OCR_FILEFORMAT)(Convert.ToInt16(fileFormatComboBox.SelectedValue));
		}
		/// <summary>
		/// Set OCR FileFormat Value
		/// </summary>
		/// <param name="fileFormat"></param>
		public void SetFileFormat(OCR_FILEFORMAT fileFormat) {
			try {
				// Unlike SetLanguage, the enum value is used directly as a position in the list
				// built by InitControls (DOCX, PDF, PPTX, RTF, TXT, XLS, XLSX, XML).
				fileFormatComboBox.SelectedIndex = (int)fileFormat;
			} catch {
				// An out-of-range position throws ArgumentOutOfRangeException, and the first
				// entry, DOCX, is selected instead.
				fileFormatComboBox.SelectedIndex = 0;
			}
			// The same write that recognizeButton_Click makes, so the value survives into the next
			// OCRSettingForm_Shown.
			Properties.Settings.Default.OCR_FileFormatIndex = fileFormatComboBox.SelectedIndex;
		}
		/// <summary>
		/// Get OCR PDF multiple pages option
		/// </summary>
		/// <returns>Boolean</returns>
		public bool isPDFMultiplePages() {
			return (pdfMultiplePagesCheckBox.Checked);
		}
		/// <summary>
		/// Set OCR PDF multiple pages option value
		/// </summary>
		/// <param name="boolValue"></param>
		public void SetPDFMultiplePages(bool boolValue) {
			// Setting Checked here also updates the settings value at once, without waiting for
			// the Recognize click.
			pdfMultiplePagesCheckBox.Checked = boolValue;
			Properties.Settings.Default.OCR_PDF_bMultiplePages = boolValue;
		}
		/// <summary>
		/// get OCR PDF Encoding Option
		/// </summary>
		/// <returns></returns>
		public int GetPDF_Compression() {
			// Reads the stored setting for the mode in pixelType, not the live fields or the
			// compression list. It therefore reflects the user's picks only after
			// recognizeButton_Click has saved them.
			if (this.pixelType == PixelType.BlackWhite) { //BW Compression
				return Convert.ToInt16(Properties.Settings.Default.OCR_PDF_BWEncodingValue);

			} else if (this.pixelType == PixelType.Gray) { //Grayscale Compression
				return Convert.ToInt16(Properties.Settings.Default.OCR_PDF_GrayEncodingValue);

			} else { //Color Compression
				// Any pixel type other than black-and-white or gray takes the color setting.
				return Convert.ToInt16(Properties.Settings.Default.OCR_PDF_RGBEncodingValue);
			}
		}
		/// <summary>
		/// get OCR PDF JPEG Quality
		/// </summary>
		/// <returns></returns>
		public int GetPDF_JPEGQuality() {
			// Scales the slider position to a 0 to 100 range by dividing 100 by the slider span
			// and multiplying by the position. For example, a slider from 0 to 10 set at 7 gives
			// 100 / 10 * 7 = 70, and the float result is truncated by the int cast.
			return (int)(100f / (pdfJPEGQualityTrackBar.Maximum - pdfJPEGQualityTrackBar.Minimum) * pdfJPEGQualityTrackBar.Value);
		}
		/// <summary>
		/// get OCR PDF Export Mode
		/// </summary>
		/// <returns></returns>
		public PDFExportModeEnum GetPDF_ExportMode() {
			// Converts the int bound to the selected export-mode pair back to PDFExportModeEnum.
			return (PDFExportModeEnum)(Convert.ToInt16(pdfExportModeComboBox.SelectedValue));
		}
		/// <summary>
		/// set OCR PDF Export Mode
		/// </summary>
		/// <param name="exportMode"></param>
		public void SetPDF_ExportMode(int exportMode) {
			try {
				// The argument is a list position: 0 image only, 1 image on text, 2 text on image,
				// 3 text only. That is the order InitControls adds them in.
				pdfExportModeComboBox.SelectedIndex = exportMode;
			} catch {
				// A position outside the four entries throws ArgumentOutOfRangeException and falls
				// back to the first entry.
				pdfExportModeComboBox.SelectedIndex = 0;
			}
			// Stores the position actually selected, so a rejected argument is saved as 0.
			Properties.Settings.Default.OCR_PDF_ExportModeIndex = pdfExportModeComboBox.SelectedIndex;
		}
		/// <summary>
		/// get OCR PDF Export Format
		/// </summary>
		/// <returns></returns>
		public PDFAComplianceModeEnum GetPDF_ExportFormat() {
			// Converts the int bound to the selected export-format pair back to
			// PDFAComplianceModeEnum. The first pair is PCM_None, that is, plain PDF.
			return (PDFAComplianceModeEnum)(Convert.ToInt16(pdfExportFormatComboBox.SelectedValue));
		}
		/// <summary>
		/// set/get pdf encryption state.
		/// </summary>
		/// <returns></returns>
		public bool PDF_EncryptionState {
			get {
				return pdfEncryptionCheckBox.Checked;
			}
			set {
				// Setting Checked from code raises CheckedChanged, which shows or hides the
				// password group and re-runs CheckPasswordState.
				pdfEncryptionCheckBox.Checked = value;
			}
		}
        /// <summary>
		/// set/get pdf default password state.
		/// </summary>
		/// <returns></returns>
		public bool PDF_FixedPasswordState {
			get {
				return pdfFixedPasswordCheckBox.Checked;
			}
			set {
				// A plain pass-through to the check box; this form attaches no handler to it.
				pdfFixedPasswordCheckBox.Checked = value;
			}
		}
		/// <summary>
		/// set/get pdf password visibility state
		/// </summary>
		/// <returns></returns>
		public bool PDF_ShowPasswordState {
			get {
				return pdfShowPasswordCheckBox.Checked;
			}
			set {
				// The password masking is switched only in the Click handler, and setting Checked
				// from code raises no Click, so PasswordChar stays as it is until the box is
				// clicked.
				pdfShowPasswordCheckBox.Checked = value;
			}
		}
		/// <summary>
		/// set/get pdf encryption password
		/// </summary>
		/// <returns></returns>
		public string PDF_EncryptionPassword {
			get {
				return passwordTextBox.Text;
			}
			set {
				// Assigning Text raises TextChanged, so the password rules in CheckPasswordState
				// are re-evaluated right away.
				passwordTextBox.Text = value;
			}
		}
		/// <summary>
		/// set/get pdf verify password
		/// </summary>
		/// <returns></returns>
		public string PDF_VerifyPassword {
			get {
				return verifyPasswordTextBox.Text;
			}
			set {
				// Assigning Text raises TextChanged, so the match check runs against the current
				// password.
				verifyPasswordTextBox.Text = value;
			}
		}
		#endregion
		#region Control Event Handler
		/// <summary>
		/// Binds all fixed lists at construction. Binding can raise the lists' change events, so
		/// every field and list those handlers read is prepared before it is needed.
		/// </summary>
		private void InitControls() {
			// These Auto defaults are set before the color-mode list is bound. That binding raises
			// SelectedValueChanged, which fills the compression list and selects the value of the
			// matching field.
			pdfCompressionValueForBW = BwPictureFormatsEnum.BWPF_Auto;
			pdfCompressionValueForGray = GrayPictureFormatsEnum.GPF_Auto;
			pdfCompressionValueForRGB = ColorPictureFormatsEnum.CPF_Auto;

			// Each pair is a localized display name and the value later cast to OCR_LANGUAGES. The
			// selection is made by value, so the gaps in the numbers and the entries out of
			// numeric order do not affect matching. The position, however, is what gets persisted.
			List<KeyValuePair<string, int>> languages = new List<KeyValuePair<string, int>>();
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Abkhaz"), 0));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Adyghe"), 1));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Afrikaans"), 2));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Agul"), 3));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Albanian"), 4));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Altaic"), 5));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_ArmenianEastern"), 7));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_ArmenianGrabar"), 8));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_ArmenianWestern"), 9));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Awar"), 10));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Aymara"), 11));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_AzeriCyrillic"), 12));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_AzeriLatin"), 13));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Bashkir"), 14));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Basic"), 15));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Basque"), 16));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Belarusian"), 17));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Bemba"), 18));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Blackfoot"), 19));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Breton"), 20));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Bugotu"), 21));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Bulgarian"), 22));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Buryat"), 23));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_C_PlusPlus"), 24));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Catalan"), 25));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Chamorro"), 26));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Chechen"), 27));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Chemistry"), 28));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_ChinesePRC"), 29));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_ChineseTaiwan"), 30));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Chukcha"), 31));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Chuvash"), 32));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_CMC7"), 33));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Cobol"), 34));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Corsican"), 35));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_CrimeanTatar"), 36));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Croatian"), 37));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Crow"), 38));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Czech"), 39));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Danish"), 40));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Dargwa"), 41));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Digits"), 42));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Dungan"), 43));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Dutch"), 44));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_DutchBelgian"), 45));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_E13B"), 46));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_English"), 47));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_EskimoCyrillic"), 48));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_EskimoLatin"), 49));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Esperanto"), 50));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Estonian"), 51));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Even"), 52));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Evenki"), 53));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Faeroese"), 54));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Fijian"), 55));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Finnish"), 56));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Fortran"), 57));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_French"), 58));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Frisian"), 59));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Friulian"), 60));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_GaelicScottish"), 61));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Gagauz"), 62));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Galician"), 63));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ganda"), 64));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_German"), 65));
            // This entry and the next are in reverse numeric order. Only the display order is
            // affected, because selection goes by value.
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_GermanLuxembourg"), 67));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_GermanNewSpelling"), 66));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Greek"), 68));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Guarani"), 69));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Hani"), 70));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Hausa"), 71));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Hawaiian"), 72));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Hungarian"), 74));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Icelandic"), 75));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ido"), 76));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Indonesian"), 77));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ingush"), 78));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Interlingua"), 79));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Irish"), 80));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Italian"), 81));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Japanese"), 82));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Java"), 83));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kabardian"), 84));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kalmyk"), 85));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_KarachayBalkar"), 86));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Karakalpak"), 87));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kasub"), 88));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kawa"), 89));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kazakh"), 90));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Khakas"), 91));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Khanty"), 92));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kikuyu"), 93));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kirgiz"), 94));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kongo"), 95));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Korean"), 96));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_KoreanHangul"), 97));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Koryak"), 98));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kpelle"), 99));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kumyk"), 100));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Kurdish"), 101));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Lak"), 102));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Lappish"), 103));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Latin"), 104));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Latvian"), 105));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Lezgin"), 107));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Lithuanian"), 108));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Luba"), 109));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Macedonian"), 110));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Malagasy"), 111));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Malay"), 112));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Malinke"), 113));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Maltese"), 114));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Mansi"), 115));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Maori"), 116));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Mari"), 117));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Maya"), 118));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Miao"), 119));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Minankabaw"), 120));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Mohawk"), 121));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Mongol"), 122));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Mordvin"), 123));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Nahuatl"), 124));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Nenets"), 125));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Nivkh"), 126));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Nogay"), 127));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Norwegian"), 128));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_NorwegianBokmal"), 129));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_NorwegianNynorsk"), 130));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Nyanja"), 131));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Occidental"), 132));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ojibway"), 133));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ossetic"), 140));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Papiamento"), 141));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Pascal"), 142));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_PidginEnglish"), 143));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Polish"), 144));
            // As with the German entries, the Portuguese values appear in reverse numeric order,
            // and the Russian ones a few lines below do the same.
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_PortugueseStandard"), 146));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_PortugueseBrazilian"), 145));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Provencal"), 147));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Quechua"), 148));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_RhaetoRomanic"), 149));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Romanian"), 150));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_RomanianMoldavia"), 151));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Romany"), 152));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ruanda"), 153));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Rundi"), 154));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Russian"), 156));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_RussianOldSpelling"), 155));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_RussianWithAccent"), 157));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Samoan"), 158));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Selkup"), 159));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_SerbianCyrillic"), 160));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_SerbianLatin"), 161));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Shona"), 162));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Sioux"), 163));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Slovak"), 164));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Slovenian"), 165));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Somali"), 166));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Sorbian"), 167));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Sotho"), 168));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Spanish"), 169));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Sunda"), 170));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Swahili"), 171));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Swazi"), 172));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Swedish"), 173));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tabassaran"), 174));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tagalog"), 175));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tahitian"), 176));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tajik"), 177));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tatar"), 178));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tinpo"), 180));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tongan"), 181));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tswana"), 182));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tun"), 183));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Turkish"), 184));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Turkmen"), 185));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_TurkmenLatin"), 186));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Tuvin"), 187));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Udmurt"), 188));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_UighurCyrillic"), 189));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_UighurLatin"), 190));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Ukrainian"), 191));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_UzbekCyrillic"), 192));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_UzbekLatin"), 193));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Visayan"), 195));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Welsh"), 196));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Wolof"), 197));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Xhosa"), 198));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Yakut"), 199));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Zapotec"), 201));
            languages.Add(new KeyValuePair<string, int>(MDLocalize.GetString("Languages_Zulu"), 202));

			// The display member names the pair's Key property, and ValueMember is set before
			// DataSource so the first binding already exposes ints through SelectedValue.
			languagesComboBox.DisplayMember = "key";
			languagesComboBox.ValueMember = "Value";
			languagesComboBox.DataSource = languages;
			// The default language applies until OCRSettingForm_Shown restores the stored index.
			languagesComboBox.SelectedValue = (int)OCR_LANGUAGES.English;

			List<KeyValuePair<string, int>> fileFormats = new List<KeyValuePair<string, int>>();
			// The display text is the literal format name, and the value is the OCR_FILEFORMAT
			// member cast to int, read back by GetFileFormat and the format handlers.
			fileFormats.Add(new KeyValuePair<string, int>("DOCX", (int)OCR_FILEFORMAT.DOCX));
			fileFormats.Add(new KeyValuePair<string, int>("PDF", (int)OCR_FILEFORMAT.PDF));
			fileFormats.Add(new KeyValuePair<string, int>("PPTX", (int)OCR_FILEFORMAT.PPTX));
			fileFormats.Add(new KeyValuePair<string, int>("RTF", (int)OCR_FILEFORMAT.RTF));
			fileFormats.Add(new KeyValuePair<string, int>("TXT", (int)OCR_FILEFORMAT.TXT));
			fileFormats.Add(new KeyValuePair<string, int>("XLS", (int)OCR_FILEFORMAT.XLS));
			fileFormats.Add(new KeyValuePair<string, int>("XLSX", (int)OCR_FILEFORMAT.XLSX));
			fileFormats.Add(new KeyValuePair<string, int>("XML", (int)OCR_FILEFORMAT.XML));

			fileFormatComboBox.DisplayMember = "Key";
			fileFormatComboBox.ValueMember = "Value";
			// Binding raises ocrFileFormatComboBox_SelectedIndexChanged, which enables or disables
			// the PDF group and re-runs CheckPasswordState for the first item.
			fileFormatComboBox.DataSource = fileFormats;
			// PDF is preselected, so the PDF option group starts enabled.
			fileFormatComboBox.SelectedValue = (int)OCR_FILEFORMAT.PDF;

			// The values here are PixelType members, not ints. UpdatePDFCompressionList and the
			// other switches convert them with Convert.ToUInt16.
			List<KeyValuePair<string, PixelType>> colorModes = new List<KeyValuePair<string, PixelType>>();
			colorModes.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_RGB"), PixelType.RGB));
			colorModes.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_Gray"), PixelType.Gray));
			colorModes.Add(new KeyValuePair<string, PixelType>(MDLocalize.GetString("FormFileFormat_ColorType_BW"), PixelType.BlackWhite));

			pdfColorModeComboBox.DisplayMember = "Key";
			pdfColorModeComboBox.ValueMember = "Value";
			// Binding selects the first mode, RGB, and raises SelectedValueChanged. That fills the
			// compression list with the RGB choices and sets the JPEG quality controls.
			pdfColorModeComboBox.DataSource = colorModes;
			
			List<KeyValuePair<string, int>> exportModes = new List<KeyValuePair<string, int>>();
			exportModes.Add(new KeyValuePair<string, int>(MDLocalize.GetString("FormFileFormat_PDF_ExportMode_ImageOnly"), (int)PDFExportModeEnum.PEM_ImageOnly));
			exportModes.Add(new KeyValuePair<string, int>(MDLocalize.GetString("FormFileFormat_PDF_ExportMode_ImageOnText"), (int)PDFExportModeEnum.PEM_ImageOnText));
			exportModes.Add(new KeyValuePair<string, int>(MDLocalize.GetString("FormFileFormat_PDF_ExportMode_TextOnImage"), (int)PDFExportModeEnum.PEM_TextOnImage));
			exportModes.Add(new KeyValuePair<string, int>(MDLocalize.GetString("FormFileFormat_PDF_ExportMode_TextOnly"), (int)PDFExportModeEnum.PEM_TextOnly));

			pdfExportModeComboBox.DisplayMember = "Key";
			pdfExportModeComboBox.ValueMember = "Value";
			pdfExportModeComboBox.DataSource = exportModes;
			// Matched by value. In the list, text on image sits at position 2.
			pdfExportModeComboBox.SelectedValue = (int)PDFExportModeEnum.PEM_TextOnImage;

			List<KeyValuePair<string, int>> exportFormats = new List<KeyValuePair<string, int>>();
			// Plain PDF must stay first: pdfExportFormatComboBox_SelectedIndexChanged treats
			// position 0 as the only format that allows encryption.
			exportFormats.Add(new KeyValuePair<string, int>("PDF", (int)PDFAComplianceModeEnum.PCM_None));
			exportFormats.Add(new KeyValuePair<string, int>("PDF/A-1a", (int)PDFAComplianceModeEnum.PCM_Pdfa_1a));
			exportFormats.Add(new KeyValuePair<string, int>("PDF/A-1b", (int)PDFAComplianceModeEnum.PCM_Pdfa_1b));
			exportFormats.Add(new KeyValuePair<string, int>("PDF/A-2a", (int)PDFAComplianceModeEnum.PCM_Pdfa_2a));
			exportFormats.Add(new KeyValuePair<string, int>("PDF/A-2u", (int)PDFAComplianceModeEnum.PCM_Pdfa_2u));

			pdfExportFormatComboBox.DisplayMember = "Key";
			pdfExportFormatComboBox.ValueMember = "Value";
			// Binding raises pdfExportFormatComboBox_SelectedIndexChanged, which sets whether the
			// encryption check box is enabled for the first entry.
			pdfExportFormatComboBox.DataSource = exportFormats;
			pdfExportFormatComboBox.SelectedValue = (int)PDFAComplianceModeEnum.PCM_None;
		}
		/// <summary>
		/// Show this window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OCRSettingForm_Shown(object sender, EventArgs e) {
			// Restores the stored choices each time the dialog is shown. Each index-based restore
			// is wrapped because an out-of-range index throws ArgumentOutOfRangeException. In that
			// case the first entry is selected, and 0 is written back to the setting so the next
			// show starts clean.
			try {
				// Raises ocrSaveFilePathComboBox_SelectedIndexChanged if the index differs from
				// the current one. For an ordinary folder entry, that handler stores the same
				// index again.
				locationComboBox.SelectedIndex = Properties.Settings.Default.OCR_LocationIndex;
			} catch {
				locationComboBox.SelectedIndex = Properties.Settings.Default.OCR_LocationIndex = 0;
			}
			try {
				languagesComboBox.SelectedIndex = Properties.Settings.Default.OCR_LanguageIndex;
			} catch {
				languagesComboBox.SelectedIndex = Properties.Settings.Default.OCR_LanguageIndex = 0;
			}
			try {
				fileFormatComboBox.SelectedIndex = Properties.Settings.Default.OCR_FileFormatIndex;
			} catch {
				fileFormatComboBox.SelectedIndex = Properties.Settings.Default.OCR_FileFormatIndex = 0;
			}
			// The multi-page flag and the JPEG slider are restored directly, with no range
			// fallback.
			pdfMultiplePagesCheckBox.Checked = Properties.Settings.Default.OCR_PDF_bMultiplePages;
			// JPEG Quality
			pdfJPEGQualityTrackBar.Value = Properties.Settings.Default.OCR_PDF_JPEGQuality;

			// PDF Encoding
			pdfCompressionValueForBW = (BwPictureFormatsEnum)Properties.Settings.Default.OCR_PDF_BWEncodingValue;
			// The stored compression values are cast to the enum types without checking. A value
			// missing from the list is handled when UpdatePDFCompressionList tries to select it.
			pdfCompressionValueForGray = (GrayPictureFormatsEnum)Properties.Settings.Default.OCR_PDF_GrayEncodingValue;
			pdfCompressionValueForRGB = (ColorPictureFormatsEnum)Properties.Settings.Default.OCR_PDF_RGBEncodingValue;
			// This runs after the three compression fields are loaded from settings. The
			// compression list, rebuilt here also when the mode was already selected and so raised
			// no change, therefore selects the stored choice for that mode, not the Auto values set
			// in InitControls.
			pdfColorModeComboBox.SelectedValue = pixelType;
			pdfColorModeComboBox_SelectedValueChanged(pdfColorModeComboBox, e);
			try {
				// Restored by position, so the stored index must match the order of the export
				// modes in InitControls.
				pdfExportModeComboBox.SelectedIndex = Properties.Settings.Default.OCR_PDF_ExportModeIndex;
			} catch {
				pdfExportModeComboBox.SelectedIndex = Properties.Settings.Default.OCR_PDF_ExportModeIndex = 0;
			}
			try {
				// Selecting a PDF/A entry here raises
				// pdfExportFormatComboBox_SelectedIndexChanged, which unchecks and disables
				// encryption.
				pdfExportFormatComboBox.SelectedIndex = Properties.Settings.Default.OCR_PDF_ExportFormatIndex;
			} catch {
				pdfExportFormatComboBox.SelectedIndex = Properties.Settings.Default.OCR_PDF_ExportFormatIndex = 0;
			}
		}
		/// <summary>
		/// Reset the save path list
		/// </summary>
		/// <param name="locations"></param>
		private void resetLocationComboboxItems(System.Collections.Specialized.StringCollection locations=null) {
			// Rebuilds the list in a fixed layout: index 0 is the default folder, the saved
			// folders follow, and the last two items are Browse and Clear.
			// ocrSaveFilePathComboBox_SelectedIndexChanged locates Browse at Count - 2 and Clear
			// at Count - 1, so that layout must hold.
			locationComboBox.Items.Clear();
			// The default folder always sits at index 0, which is the index every fallback
			// selects.
			locationComboBox.Items.Add(MDUtilities.DefaultSaveDirectory); // Default
			if (locations != null) {
				// The parameter only decides whether saved folders are added. The folders
				// themselves are read from the OCR_Locations setting, and the drop-down width is
				// recomputed after each one.
				foreach (string location in Properties.Settings.Default.OCR_Locations) {
					locationComboBox.Items.Add(location);
					calculateLocationTextLength();
				}
			}
			// Browse and Clear are added last, so they stay at Count - 2 and Count - 1 however
			// many folders come before them.
			locationComboBox.Items.Add(MDLocalize.GetString("SaveLocation_Browse"));
			locationComboBox.Items.Add(MDLocalize.GetString("SaveLocation_Clear"));
			// Raises ocrSaveFilePathComboBox_SelectedIndexChanged when the index changes. An index
			// beyond the rebuilt list throws ArgumentOutOfRangeException.
			locationComboBox.SelectedIndex = Properties.Settings.Default.OCR_LocationIndex;
		}
		/// <summary>
		/// Change SaveLocation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ocrSaveFilePathComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			// Handles three kinds of selection, told apart by position: Browse opens a folder
			// picker, Clear removes the saved folders, and any other entry is remembered. Each
			// branch first sets OCR_LocationIndex and then selects it, so the Browse and Clear
			// entries never stay selected after a successful pass.
			try {
				int index = locationComboBox.SelectedIndex;
				// Browse is always the second-to-last item, as laid out by
				// resetLocationComboboxItems.
				if (index == locationComboBox.Items.Count - 2) { //Browse Button
					FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
					folderBrowserDialog.Description = MDLocalize.GetString("Msg_LocationBrowserDescrip");

					// The folder dialog is shown while the CenterDialog instance for this form
					// exists, and that instance is disposed when the dialog closes.
					using (CenterDialog centerDialog = new CenterDialog(this)) {
						if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
							// A folder already in the list is selected where it stands instead of
							// being added again.
							index = locationComboBox.Items.IndexOf(folderBrowserDialog.SelectedPath);
							if (index == -1) {
								// Check Writable
								if (!MDUtilities.IsDirectoryWritable(folderBrowserDialog.SelectedPath, false)) {
									// A folder that fails the write check is not added, and the
									// selection falls back to the default folder at index 0.
									MessageBox.Show(MDLocalize.GetString("Msg_ChangeSaveLocation"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									Properties.Settings.Default.OCR_LocationIndex = 0;
								} else {
									// Inserting at Count - 2 puts the new folder just before
									// Browse. For example, [Default, A, Browse, Clear] becomes
									// [Default, A, New, Browse, Clear].
									locationComboBox.Items.Insert(locationComboBox.Items.Count - 2, folderBrowserDialog.SelectedPath);
									// After the insert, Count - 3 is the new folder. In the
									// example, Count is 5, so index 2 is selected, which is New.
									Properties.Settings.Default.OCR_LocationIndex = locationComboBox.Items.Count - 3;
									calculateLocationTextLength();
									// The setting is rebuilt from the list itself, copying items 1
									// through Count - 3. This skips the default folder and the two
									// command entries.
									Properties.Settings.Default.OCR_Locations = new System.Collections.Specialized.StringCollection();
									for (int i = 1; i < locationComboBox.Items.Count-2; ++i)
										Properties.Settings.Default.OCR_Locations.Add(locationComboBox.Items[i].ToString());
								}
							} else
								Properties.Settings.Default.OCR_LocationIndex = index;
						}
					}
				} else if (index == locationComboBox.Items.Count - 1) { //Clear
					// Clear always returns the selection to the default folder.
					Properties.Settings.Default.OCR_LocationIndex = 0;
					// Clearing drops every saved path from the list and from the OCR_Locations
					// setting.
					Properties.Settings.Default.OCR_Locations = new System.Collections.Specialized.StringCollection();
					// Passing null leaves only the default folder, Browse and Clear. The rebuild
					// selects index 0, which re-enters this handler through its last branch.
					resetLocationComboboxItems(null);
				} else {
					// A plain folder pick is stored as its list position, which
					// OCRSettingForm_Shown and the constructor use to restore it.
					Properties.Settings.Default.OCR_LocationIndex = index;
				}
				try {
					// Selecting the stored index moves off Browse or Clear. If that index is
					// already selected, no further SelectedIndexChanged is raised, so the re-entry
					// ends there. A cancelled folder dialog leaves the stored index unchanged and
					// so returns to the previous folder.
					locationComboBox.SelectedIndex = Properties.Settings.Default.OCR_LocationIndex;
				} catch {
					// If the stored index is out of range, the default folder is selected and 0 is
					// stored.
					locationComboBox.SelectedIndex = Properties.Settings.Default.OCR_LocationIndex = 0;
				}
			} catch (Exception ex) {
				// Any exception from the folder dialog, the write check or the list edits is
				// reported to the user, not thrown further.
				MessageBox.Show(ex.Message);
			}
		}
        private void ocrFileFormatComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // The selected value is the int bound in InitControls, unboxed as the file-format
            // enum.
            OCR_FILEFORMAT fileFormat = (OCR_FILEFORMAT)fileFormatComboBox.SelectedValue;
            // The whole PDF option group, including encryption, is usable only while PDF is the
            // output format.
            ocrPDFOptionGroupBox.Enabled = (fileFormat == OCR_FILEFORMAT.PDF);
            // CheckPasswordState enables Recognize unconditionally for non-PDF formats, so
            // switching the format must re-run it.
            CheckPasswordState();
        }
		/// <summary>
		/// - Change an options list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pdfColorModeComboBox_SelectedValueChanged(object sender, EventArgs e) {
			// The compression list is rebuilt first, because enableJPEGQualityControl reads the
			// new selection from it.
			this.UpdatePDFCompressionList();
			this.enableJPEGQualityControl();
		}
		/// <summary>
		/// Fill the compression list for the selected color mode
		/// </summary>
		private void UpdatePDFCompressionList() {
			// The guard skips the rebuild while the color-mode list has no items.
			if (pdfColorModeComboBox.Items.Count > 0) {
				// Rebuilds the compression choices for the selected mode, then selects the value
				// remembered for that mode. A mode outside the three cases leaves the list as it
				// was.
				switch ((PixelType)(Convert.ToUInt16(pdfColorModeComboBox.SelectedValue))) {
					case PixelType.BlackWhite:
						var bwComboboxDataList = new List<KeyValuePair<string, BwPictureFormatsEnum>>();
						bwComboboxDataList.Add(new KeyValuePair<string, BwPictureFormatsEnum>(MDLocalize.GetString("FormFileFormat_Compress_Auto"), BwPictureFormatsEnum.BWPF_Auto));
						bwComboboxDataList.Add(new KeyValuePair<string, BwPictureFormatsEnum>("CCITT4", BwPictureFormatsEnum.BWPF_CCITT4));
						bwComboboxDataList.Add(new KeyValuePair<string, BwPictureFormatsEnum>("JBIG2", BwPictureFormatsEnum.BWPF_JBIG2));
						bwComboboxDataList.Add(new KeyValuePair<string, BwPictureFormatsEnum>("JBIG2Lossless", BwPictureFormatsEnum.BWPF_JBIG2Lossless));

						pdfCompressionComboBox.DisplayMember = "Key";
						pdfCompressionComboBox.ValueMember = "Value";
						// A new DataSource replaces the previous mode's list entirely. The values
						// are typed as BwPictureFormatsEnum, so selection compares against the BW
						// field.
						pdfCompressionComboBox.DataSource = bwComboboxDataList;
						try {
							// Programmatic selection does not raise SelectionChangeCommitted, so
							// the remembered field is not overwritten here.
							pdfCompressionComboBox.SelectedValue = pdfCompressionValueForBW;
						} catch {
							// If the remembered value cannot be selected and an exception is
							// thrown, CCITT4 is selected and also stored as the new remembered BW
							// value.
							pdfCompressionComboBox.SelectedValue = pdfCompressionValueForBW = BwPictureFormatsEnum.BWPF_CCITT4;
						}
						break;
					case PixelType.Gray:
						var grayComboboxDataList = new List<KeyValuePair<string, GrayPictureFormatsEnum>>();
						grayComboboxDataList.Add(new KeyValuePair<string, GrayPictureFormatsEnum>(MDLocalize.GetString("FormFileFormat_Compress_Auto"), GrayPictureFormatsEnum.GPF_Auto));
						grayComboboxDataList.Add(new KeyValuePair<string, GrayPictureFormatsEnum>("JPEG", GrayPictureFormatsEnum.GPF_Jpeg));
						grayComboboxDataList.Add(new KeyValuePair<string, GrayPictureFormatsEnum>("JPEG 2000", GrayPictureFormatsEnum.GPF_J2K));
						grayComboboxDataList.Add(new KeyValuePair<string, GrayPictureFormatsEnum>("LZW", GrayPictureFormatsEnum.GPF_LZW));
						grayComboboxDataList.Add(new KeyValuePair<string, GrayPictureFormatsEnum>("ZIP", GrayPictureFormatsEnum.GPF_Zip));

						pdfCompressionComboBox.DisplayMember = "Key";
						pdfCompressionComboBox.ValueMember = "Value";
						pdfCompressionComboBox.DataSource = grayComboboxDataList;
						try {
							pdfCompressionComboBox.SelectedValue = pdfCompressionValueForGray;
						} catch {
							// Grayscale falls back to ZIP, and ZIP becomes the remembered gray
							// value.
							pdfCompressionComboBox.SelectedValue = pdfCompressionValueForGray = GrayPictureFormatsEnum.GPF_Zip;
						}
						break;
					case PixelType.RGB:
						var rgbComboboxDataList = new List<KeyValuePair<string, ColorPictureFormatsEnum>>();
						rgbComboboxDataList.Add(new KeyValuePair<string, ColorPictureFormatsEnum>(MDLocalize.GetString("FormFileFormat_Compress_Auto"), ColorPictureFormatsEnum.CPF_Auto));
						rgbComboboxDataList.Add(new KeyValuePair<string, ColorPictureFormatsEnum>("JPEG", ColorPictureFormatsEnum.CPF_Jpeg));
						rgbComboboxDataList.Add(new KeyValuePair<string, ColorPictureFormatsEnum>("JPEG 2000", ColorPictureFormatsEnum.CPF_J2K));
						rgbComboboxDataList.Add(new KeyValuePair<string, ColorPictureFormatsEnum>("LZW", ColorPictureFormatsEnum.CPF_LZW));
						rgbComboboxDataList.Add(new KeyValuePair<string, ColorPictureFormatsEnum>("ZIP", ColorPictureFormatsEnum.CPF_Zip));

						pdfCompressionComboBox.DisplayMember = "Key";
						pdfCompressionComboBox.ValueMember = "Value";
						pdfCompressionComboBox.DataSource = rgbComboboxDataList;
						try {
							pdfCompressionComboBox.SelectedValue = pdfCompressionValueForRGB;
						} catch {
							// Color likewise falls back to ZIP, stored as the remembered color
							// value.
							pdfCompressionComboBox.SelectedValue = pdfCompressionValueForRGB = ColorPictureFormatsEnum.CPF_Zip;
						}
						break;
				}
			}
		}
		/// <summary>
		/// SelectionChangeCommitted is raised only for a choice the user makes in the list, not for
		/// DataSource or SelectedValue changes made in code. So only real picks update the
		/// remembered value for the current mode.
		/// </summary>
		private void pdfCompressionComboBox_SelectionChangeCommitted(object sender, EventArgs e) {
			switch ((PixelType)(Convert.ToUInt16(pdfColorModeComboBox.SelectedValue))) {
				case PixelType.BlackWhite:
					// The selected enum value is converted through Int16 to the field's enum type.
					// Only the field of the current mode changes, and the other two keep their
					// values.
					pdfCompressionValueForBW = (BwPictureFormatsEnum)(Convert.ToInt16(pdfCompressionComboBox.SelectedValue));
					break;
				case PixelType.Gray:
					pdfCompressionValueForGray = (GrayPictureFormatsEnum)(Convert.ToInt16(pdfCompressionComboBox.SelectedValue));
					break;
				case PixelType.RGB:
					pdfCompressionValueForRGB = (ColorPictureFormatsEnum)(Convert.ToInt16(pdfCompressionComboBox.SelectedValue));
					break;
			}
			// A new compression choice can switch the JPEG quality controls on or off.
			enableJPEGQualityControl();
		}
		/// <summary>
		/// - Control Visible of option
		/// </summary>
		private void enableJPEGQualityControl() {
			if (pdfCompressionComboBox.Items.Count > 0) {
				// This cast reads the numeric value of whichever enum type the current list holds.
				int encoding = (int)pdfCompressionComboBox.SelectedValue;
				switch ((PixelType)(Convert.ToUInt16(pdfColorModeComboBox.SelectedValue))) {
					case PixelType.BlackWhite:
						// In black-and-white mode, the quality slider and its labels are usable
						// only for JBIG2.
						pdfJPEGQualityBestLabel.Enabled = pdfJPEGQualityLabel.Enabled = pdfJPEGQualityLeastLabel.Enabled = pdfJPEGQualityTrackBar.Enabled = (encoding == (int)BwPictureFormatsEnum.BWPF_JBIG2);
						break;
					case PixelType.RGB:
					case PixelType.Gray:
						// For color and gray, the integer value is compared with GPF_Jpeg and
						// GPF_J2K, so the slider is usable only for the JPEG and JPEG 2000
						// entries.
						pdfJPEGQualityBestLabel.Enabled = pdfJPEGQualityLabel.Enabled = pdfJPEGQualityLeastLabel.Enabled = pdfJPEGQualityTrackBar.Enabled =
						(
							(encoding == (int)GrayPictureFormatsEnum.GPF_Jpeg) ||
							(encoding == (int)GrayPictureFormatsEnum.GPF_J2K)
						);
						break;
				}
			}
		}
		private void pdfEncodingComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			// JPEG Quality
			short encoding = Convert.ToInt16(pdfCompressionComboBox.SelectedValue);
			// Applies the same quality-control rule as enableJPEGQualityControl, but it branches
			// on the pixelType property rather than on the color-mode list.
			if (pixelType == PixelType.BlackWhite) { // BW
				pdfJPEGQualityBestLabel.Enabled = pdfJPEGQualityLabel.Enabled = pdfJPEGQualityLeastLabel.Enabled = pdfJPEGQualityTrackBar.Enabled = (encoding == (int)BwPictureFormatsEnum.BWPF_JBIG2);
			} else {
				pdfJPEGQualityBestLabel.Enabled = pdfJPEGQualityLabel.Enabled = pdfJPEGQualityLeastLabel.Enabled = pdfJPEGQualityTrackBar.Enabled =
				(
					(encoding == (int)GrayPictureFormatsEnum.GPF_Jpeg) ||
					(encoding == (int)GrayPictureFormatsEnum.GPF_J2K)
				);
			}
		}
		/// <summary>
		/// - Calculate select items width
		/// </summary>
		private void calculateLocationTextLength() {
			try {
				int i = 0;
				int maxSize = 0;
				var items = this.locationComboBox.Items;
				// Reading items[0] before the loop requires a non-empty list. An empty list
				// throws, and the catch reports the exception.
				maxSize = items[i].ToString().Length;
				++i;
				while (i < locationComboBox.Items.Count) {
					maxSize = Math.Max(maxSize, items[i].ToString().Length);
					++i;
				}
				// Each character counts as 6 pixels. For example, a longest entry of 40 characters
				// gives a drop-down width of 240.
				locationComboBox.DropDownWidth = maxSize * 6;
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

        private void pdfEncryptionCheckBox_CheckedChanged(object sender, EventArgs e) {
            // The password fields are shown only while encryption is checked.
            pdfEncryptionGroupBox.Visible = pdfEncryptionCheckBox.Checked;
            // Turning encryption off must re-enable Recognize, and turning it on with an empty
            // password must disable it. CheckPasswordState decides both.
            CheckPasswordState();
        }
        /// <summary>
		/// Click Recognize Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void recognizeButton_Click(object sender, EventArgs e) {
            // recognizeButton has DialogResult.Yes, so the dialog closes after this handler
            // returns. The choices are written first so the next OCRSettingForm_Shown can restore
            // them.
            Properties.Settings.Default.OCR_LocationIndex = locationComboBox.SelectedIndex;
            Properties.Settings.Default.OCR_LanguageIndex = languagesComboBox.SelectedIndex;
            Properties.Settings.Default.OCR_FileFormatIndex = fileFormatComboBox.SelectedIndex;
            Properties.Settings.Default.OCR_PDF_bMultiplePages = pdfMultiplePagesCheckBox.Checked;
            // The remembered compression of all three modes is saved, not just the current one.
            // Each enum value is converted to Int16 for storage.
            Properties.Settings.Default.OCR_PDF_BWEncodingValue = Convert.ToInt16(pdfCompressionValueForBW);
            Properties.Settings.Default.OCR_PDF_GrayEncodingValue = Convert.ToInt16(pdfCompressionValueForGray);
            Properties.Settings.Default.OCR_PDF_RGBEncodingValue = Convert.ToInt16(pdfCompressionValueForRGB);
            // The raw slider position is saved, which is the value OCRSettingForm_Shown writes
            // back into the slider. The 0 to 100 scaling from GetPDF_JPEGQuality is not stored.
            Properties.Settings.Default.OCR_PDF_JPEGQuality = pdfJPEGQualityTrackBar.Value;
            // Positions, not enum values, are saved for both export lists, so they depend on the
            // list order in InitControls.
            Properties.Settings.Default.OCR_PDF_ExportModeIndex = pdfExportModeComboBox.SelectedIndex;
            Properties.Settings.Default.OCR_PDF_ExportFormatIndex = pdfExportFormatComboBox.SelectedIndex;
        }
		/// <summary>
		/// Click OK Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e) {
			// Performs the same writes as recognizeButton_Click, in the same order.
			Properties.Settings.Default.OCR_LocationIndex = locationComboBox.SelectedIndex;
			Properties.Settings.Default.OCR_LanguageIndex = languagesComboBox.SelectedIndex;
			Properties.Settings.Default.OCR_FileFormatIndex = fileFormatComboBox.SelectedIndex;
			Properties.Settings.Default.OCR_PDF_bMultiplePages = pdfMultiplePagesCheckBox.Checked;
			Properties.Settings.Default.OCR_PDF_BWEncodingValue = Convert.ToInt16(pdfCompressionValueForBW);
			Properties.Settings.Default.OCR_PDF_GrayEncodingValue = Convert.ToInt16(pdfCompressionValueForGray);
			Properties.Settings.Default.OCR_PDF_RGBEncodingValue = Convert.ToInt16(pdfCompressionValueForRGB);
			Properties.Settings.Default.OCR_PDF_JPEGQuality = pdfJPEGQualityTrackBar.Value;
			Properties.Settings.Default.OCR_PDF_ExportModeIndex = pdfExportModeComboBox.SelectedIndex;
			Properties.Settings.Default.OCR_PDF_ExportFormatIndex = pdfExportFormatComboBox.SelectedIndex;
		}

        private void showPasswordCheckBox_Click(object sender, EventArgs e) {
            if (pdfShowPasswordCheckBox.Checked) {
                // A null PasswordChar shows the typed text in both password boxes.
                this.passwordTextBox.PasswordChar = '\0';
                this.verifyPasswordTextBox.PasswordChar = '\0';
            } else {
                // An asterisk masks both boxes again.
                this.passwordTextBox.PasswordChar = '*';
                this.verifyPasswordTextBox.PasswordChar = '*';
            }
        }
        /// <summary>
        /// Every edit re-runs the checks, so the error label and the Recognize button follow each
        /// keystroke.
        /// </summary>
        private void passwordTextBox_TextChanged(object sender, EventArgs e) {
            CheckPasswordState();
        }
        private void passwordTextBox_Leave(object sender, EventArgs e) {
            CheckPasswordState();
        }
        private void verifyPasswordTextBox_TextChanged(object sender, EventArgs e) {
            CheckPasswordState();
        }
        /// <summary>
        /// Leaving either box re-runs the same checks as typing in it.
        /// </summary>
        private void verifyPasswordTextBox_Leave(object sender, EventArgs e) {
            CheckPasswordState();
        }
        /// <summary>
        /// Encryption rules apply only to PDF output with encryption checked. Otherwise the error
        /// is hidden and Recognize is enabled.
        /// </summary>
        private void CheckPasswordState() {
            // The file format is read from the selected value bound in InitControls, not from its
            // position.
            if ((OCR_FILEFORMAT)fileFormatComboBox.SelectedValue == OCR_FILEFORMAT.PDF && pdfEncryptionCheckBox.Checked) {
                // A password of 1 to 4 characters shows the length message and disables Recognize.
                // For example, "abcd" (4 characters) fails here, while "abcde" passes on to the
                // match check.
                if (passwordTextBox.Text.Length > 0 && passwordTextBox.Text.Length < 5) {
                    pdfEncryptionErrorLabel.Text = MDLocalize.GetString("Msg_pdfPasswordLimit");
                    pdfEncryptionErrorLabel.Visible = true;
                    recognizeButton.Enabled = false;
                } else if (passwordTextBox.Text.Length > 0) {
                    // A password of 5 or more characters must equal the verify box exactly, with a
                    // case-sensitive ordinal comparison. For example, "abcde" against "abcdf"
                    // shows the mismatch message.
                    if (!passwordTextBox.Text.Equals(verifyPasswordTextBox.Text)) {
                        pdfEncryptionErrorLabel.Text = MDLocalize.GetString("Msg_pdfPasswordVerify");
                        pdfEncryptionErrorLabel.Visible = true;
                        recognizeButton.Enabled = false;
                    } else {
                        pdfEncryptionErrorLabel.Visible = false;
                        recognizeButton.Enabled = true;
                    }
                } else {
                    // An empty password keeps Recognize disabled but leaves the error label as it
                    // was.
                    recognizeButton.Enabled = false;
                }
            } else {
                // Without PDF output or encryption, no password rule applies.
                pdfEncryptionErrorLabel.Visible = false;
                recognizeButton.Enabled = true;
            }
        }

        private void pdfExportFormatComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Only position 0, plain PDF, permits encryption. Any PDF/A choice forces encryption
            // off.
            if (pdfExportFormatComboBox.SelectedIndex != 0) {
                // Unchecking raises pdfEncryptionCheckBox_CheckedChanged, which hides the password
                // group and re-enables Recognize through CheckPasswordState.
                pdfEncryptionCheckBox.Checked = false;
                pdfEncryptionCheckBox.Enabled = false;
            } else {
                // Going back to plain PDF re-enables the check box but leaves it unchecked.
                pdfEncryptionCheckBox.Enabled = true;
            }
        }
        #endregion
    }
}
