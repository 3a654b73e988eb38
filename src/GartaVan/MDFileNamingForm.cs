using System;
using System.IO;
using System.Windows.Forms;

using GartaVan.Properties;

namespace GartaVan
{
    /// <summary>
    /// File naming settings and the naming rules every saved page goes through. Names are built
    /// from the saved FILENAMING_* settings, except the public controls that mainForm sets
    /// directly (sub-folder, A/B, colour type, sequential start number and number length), whose
    /// current values are used. OK stores the dialog in the settings; Cancel reloads it from them.
    /// </summary>
    public partial class MDFileNamingForm : Form
    {
        /// <summary>
        /// Text of each FILENAMINGSEPARATOR value, in enum order.
        /// </summary>
        private static readonly string[] separators = { "-", ".", " ", "_", "" };

        private mainForm owner;
        /// <summary>
        /// The next number of each method, indexed by FILENAMINGMETHOD.
        /// </summary>
        private long[] currentSuffix = new long[4];
        private int suffixStep = 1;
        private bool bBackSide = false;
        private bool isAutoResetSuffix = false;
        // True until the constructor has loaded the settings, so designer value changes are ignored.
        private bool bLoading = true;

        public MDFileNamingForm(mainForm owner)
        {
            InitializeComponent();
            this.owner = owner;

            currentSuffix[(int)FILENAMINGMETHOD.SEQUENTIAL] = Settings.Default.FILENAMING_SEQ_CurrentSuffix;
            currentSuffix[(int)FILENAMINGMETHOD.DATESUFFIX] = Settings.Default.FILENAMING_DATE_CurrentSuffix;
            currentSuffix[(int)FILENAMINGMETHOD.TEXTSUFFIX] = Settings.Default.FILENAMING_TEXT_CurrentSuffix;
            currentSuffix[(int)FILENAMINGMETHOD.BARCODE] = Settings.Default.FILENAMING_BARCODE_CurrentSuffix;
            LoadSettings();
            StreamTypesChanged();
        }

        /// <summary>
        /// Added to the number of each consumed name: 1, 2 for the interleaved software duplex
        /// multi-page pass, -1 / -2 on the back pass of a software duplex scan.
        /// </summary>
        public int SuffixStep
        {
            get { return suffixStep; }
            set { suffixStep = value; }
        }

        /// <summary>
        /// Set for one pass. Switching it on starts the sequential, date and text numbers again
        /// at their start numbers, so the next name carries the start number.
        /// </summary>
        public bool IsAutoResetSuffix
        {
            get { return isAutoResetSuffix; }
            set
            {
                if (value && !isAutoResetSuffix)
                {
                    SetMethodCurrentSuffix(FILENAMINGMETHOD.SEQUENTIAL, (long)seq_StartNumberUpDown.Value);
                    SetMethodCurrentSuffix(FILENAMINGMETHOD.DATESUFFIX, Settings.Default.FILENAMING_DATE_StartNumber);
                    SetMethodCurrentSuffix(FILENAMINGMETHOD.TEXTSUFFIX, Settings.Default.FILENAMING_TEXT_StartNumber);
                    ResetABString();
                }
                isAutoResetSuffix = value;
            }
        }

        public long GetMethodCurrentSuffix(FILENAMINGMETHOD method)
        {
            return currentSuffix[(int)method];
        }

        public void SetMethodCurrentSuffix(FILENAMINGMETHOD method, long suffix)
        {
            currentSuffix[(int)method] = suffix;
            switch (method)
            {
                case FILENAMINGMETHOD.SEQUENTIAL:
                    Settings.Default.FILENAMING_SEQ_CurrentSuffix = suffix;
                    break;
                case FILENAMINGMETHOD.DATESUFFIX:
                    Settings.Default.FILENAMING_DATE_CurrentSuffix = suffix;
                    break;
                case FILENAMINGMETHOD.TEXTSUFFIX:
                    Settings.Default.FILENAMING_TEXT_CurrentSuffix = suffix;
                    break;
                default:
                    Settings.Default.FILENAMING_BARCODE_CurrentSuffix = suffix;
                    break;
            }
        }

        /// <summary>
        /// The letter starts again at "A", or at "B" when the step is negative: mainForm sets
        /// SuffixStep to -1 before it calls this for the back pass of a software duplex scan.
        /// </summary>
        public void ResetABString()
        {
            bBackSide = suffixStep < 0;
        }

        /// <summary>
        /// Multi-data-stream devices (SCANNER_nDataStreamTypes != 0) deliver front/back and colour
        /// types as separate images; only they can use the A/B and colour type options.
        /// </summary>
        public void StreamTypesChanged()
        {
            bool bMultiDataStream = Settings.Default.SCANNER_nDataStreamTypes != 0;
            appendABCheckBox.Enabled = bMultiDataStream;
            appendColorTypeCheckBox.Enabled = bMultiDataStream;
        }

        /// <summary>
        /// The name the next page gets, relative to the save folder and without extension. Nothing
        /// is consumed.
        /// </summary>
        public string GetCurrentFileNameForMethod(FILENAMINGMETHOD method, bool bWithSubFolder, bool bAppendColorType)
        {
            string sep = "_";
            string name;
            int length = 0;
            switch (method)
            {
                case FILENAMINGMETHOD.SEQUENTIAL:
                    name = Settings.Default.FILENAMING_SEQ_Prefix ?? "";
                    sep = GetSeparator(Settings.Default.FILENAMING_SEQ_SeparatorIndex);
                    length = (int)seq_NumberLengthUpDown.Value;
                    break;
                case FILENAMINGMETHOD.DATESUFFIX:
                    name = FormatDate(Settings.Default.FILENAMING_DATE_Format);
                    sep = GetSeparator(Settings.Default.FILENAMING_DATE_SeparatorIndex);
                    length = Settings.Default.FILENAMING_DATE_NumberLength;
                    break;
                case FILENAMINGMETHOD.TEXTSUFFIX:
                    name = Settings.Default.FILENAMING_TEXT_Text ?? "";
                    sep = GetSeparator(Settings.Default.FILENAMING_TEXT_SeparatorIndex);
                    length = Settings.Default.FILENAMING_TEXT_NumberLength;
                    break;
                default:
                    name = MDUtilities.barcodeFileName;
                    // Files saved into a folder named by the barcode are named by it too, with
                    // nothing appended: mainForm compares against this exact name.
                    if (MDUtilities.barcodeFuncType == BARCODE_FUNCTION_TYPE.SaveAsDirectory)
                        return bWithSubFolder ? name + Path.DirectorySeparatorChar + name : name;
                    break;
            }

            if (IsNumbered(method))
                name += (name.Length > 0 ? sep : "") + currentSuffix[(int)method].ToString("D" + Math.Max(length, 1));
            // The back pass of a software duplex scan carries its "B" even without the A/B
            // option, so that the backs do not take the fronts' names.
            if (IsAppendAB() || bBackSide)
                name += bBackSide ? "B" : "A";
            if (bAppendColorType && appendColorTypeCheckBox.Checked && appendColorTypeCheckBox.Enabled)
                name += sep + MDUtilities.colorTypePattern;
            if (bWithSubFolder && subFolderCheckBox.Checked)
                name = MDUtilities.barcodeFileName + Path.DirectorySeparatorChar + name;
            return name;
        }

        /// <summary>
        /// Consumes the current name and returns it, then moves on. A/B, derived from mainForm:
        /// on a duplex device (SCANNER_bDuplex) the front and back of one sheet come one after the
        /// other, so the letter alternates per name and the number moves on after the "B" name
        /// (1A, 1B, 2A, 2B). Software duplex scans a simplex device twice: the letter stays for the
        /// pass and the number moves on every name; the back pass steps -1 from the last front
        /// number after ResetABString made it "B" (1A, 2A, 3A, then 3B, 2B, 1B). Methods whose
        /// names carry no number (date or text without the add-number option, barcode) keep their
        /// counter.
        /// </summary>
        public string GetNextFileNameForMethod(FILENAMINGMETHOD method, bool bWithSubFolder, bool bAppendColorType)
        {
            string name = GetCurrentFileNameForMethod(method, bWithSubFolder, bAppendColorType);
            if (IsAppendAB() && Settings.Default.SCANNER_bDuplex)
            {
                bBackSide = !bBackSide;
                if (bBackSide)
                    return name;
            }
            if (IsNumbered(method))
                SetMethodCurrentSuffix(method, currentSuffix[(int)method] + suffixStep);
            return name;
        }

        private bool IsNumbered(FILENAMINGMETHOD method)
        {
            switch (method)
            {
                case FILENAMINGMETHOD.SEQUENTIAL:
                    return true;
                case FILENAMINGMETHOD.DATESUFFIX:
                    return Settings.Default.FILENAMING_DATE_bAddSuffix;
                case FILENAMINGMETHOD.TEXTSUFFIX:
                    return Settings.Default.FILENAMING_TEXT_bAddSuffix;
                default:
                    return false;
            }
        }

        private bool IsAppendAB()
        {
            return appendABCheckBox.Checked && appendABCheckBox.Enabled;
        }

        private static string GetSeparator(int index)
        {
            return (index >= 0 && index < separators.Length) ? separators[index] : "";
        }

        private static string FormatDate(string format)
        {
            try
            {
                return DateTime.Now.ToString(String.IsNullOrEmpty(format) ? "yyyyMMdd" : format);
            }
            catch (FormatException)
            {
                return DateTime.Now.ToString("yyyyMMdd");
            }
        }

        /// <summary>
        /// Puts the saved settings into the controls. The counters are not touched.
        /// </summary>
        private void LoadSettings()
        {
            bLoading = true;
            seq_PrefixTextBox.Text = Settings.Default.FILENAMING_SEQ_Prefix;
            SelectIndex(seq_SeparatorComboBox, Settings.Default.FILENAMING_SEQ_SeparatorIndex);
            SetUpDown(seq_NumberLengthUpDown, Settings.Default.FILENAMING_SEQ_NumberLength);
            SetUpDown(seq_StartNumberUpDown, Settings.Default.FILENAMING_SEQ_StartNumber);

            if (!date_FormatComboBox.Items.Contains(Settings.Default.FILENAMING_DATE_Format) && !String.IsNullOrEmpty(Settings.Default.FILENAMING_DATE_Format))
                date_FormatComboBox.Items.Add(Settings.Default.FILENAMING_DATE_Format);
            date_FormatComboBox.SelectedItem = Settings.Default.FILENAMING_DATE_Format;
            if (date_FormatComboBox.SelectedIndex < 0)
                date_FormatComboBox.SelectedIndex = 0;
            SelectIndex(date_SeparatorComboBox, Settings.Default.FILENAMING_DATE_SeparatorIndex);
            date_AddSuffixCheckBox.Checked = Settings.Default.FILENAMING_DATE_bAddSuffix;
            SetUpDown(date_NumberLengthUpDown, Settings.Default.FILENAMING_DATE_NumberLength);
            SetUpDown(date_StartNumberUpDown, Settings.Default.FILENAMING_DATE_StartNumber);

            text_TextTextBox.Text = Settings.Default.FILENAMING_TEXT_Text;
            SelectIndex(text_SeparatorComboBox, Settings.Default.FILENAMING_TEXT_SeparatorIndex);
            text_AddSuffixCheckBox.Checked = Settings.Default.FILENAMING_TEXT_bAddSuffix;
            SetUpDown(text_NumberLengthUpDown, Settings.Default.FILENAMING_TEXT_NumberLength);
            SetUpDown(text_StartNumberUpDown, Settings.Default.FILENAMING_TEXT_StartNumber);

            SelectIndex(barcode_FunctionComboBox, Settings.Default.FILENAMING_BARCODE_FunctionIndex);
            MDUtilities.barcodeFuncType = (BARCODE_FUNCTION_TYPE)barcode_FunctionComboBox.SelectedIndex;

            subFolderCheckBox.Checked = Settings.Default.FILENAMING_bSubFolder;
            appendABCheckBox.Checked = Settings.Default.FILENAMING_bAppendAB;
            appendColorTypeCheckBox.Checked = Settings.Default.FILENAMING_bAppendColorType;
            addSuffixCheckBox_CheckedChanged(null, null);
            bLoading = false;
        }

        private static void SelectIndex(ComboBox comboBox, int index)
        {
            comboBox.SelectedIndex = Math.Max(0, Math.Min(index, comboBox.Items.Count - 1));
        }

        private static void SetUpDown(NumericUpDown upDown, decimal value)
        {
            upDown.Value = Math.Max(upDown.Minimum, Math.Min(value, upDown.Maximum));
        }

        /// <summary>
        /// A start number set from code while the dialog is closed (the button presets) applies at
        /// once; one changed in the dialog applies on OK.
        /// </summary>
        private void seq_StartNumberUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!bLoading && !Visible)
                SetMethodCurrentSuffix(FILENAMINGMETHOD.SEQUENTIAL, (long)seq_StartNumberUpDown.Value);
        }

        private void addSuffixCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            date_NumberLengthUpDown.Enabled = date_StartNumberUpDown.Enabled = date_AddSuffixCheckBox.Checked;
            text_NumberLengthUpDown.Enabled = text_StartNumberUpDown.Enabled = text_AddSuffixCheckBox.Checked;
        }

        private void namingMethodTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            barcodeFrameButton.Visible = namingMethodTabControl.SelectedIndex == (int)FILENAMINGMETHOD.BARCODE;
        }

        private void barcodeFrameButton_Click(object sender, EventArgs e)
        {
            Log.Write("barcodeFrameButton_Click Start");
            if (owner != null)
                owner.BarcodePreviewHandle();
            Log.Write("barcodeFrameButton_Click End");
        }

        /// <summary>
        /// mainForm may have changed the add-number settings since the last time, so the dialog
        /// always opens on the saved values. It selects the tab while the dialog is hidden, which
        /// under Mono leaves the page on show when the dialog last closed; only the selected page
        /// is shown.
        /// </summary>
        private void MDFileNamingForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                LoadSettings();
                foreach (TabPage page in namingMethodTabControl.TabPages)
                    if (page == namingMethodTabControl.SelectedTab)
                        page.Show();
                    else
                        page.Hide();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A changed start number starts that method's numbering again from it.
            if (seq_StartNumberUpDown.Value != Settings.Default.FILENAMING_SEQ_StartNumber)
                SetMethodCurrentSuffix(FILENAMINGMETHOD.SEQUENTIAL, (long)seq_StartNumberUpDown.Value);
            if (date_StartNumberUpDown.Value != Settings.Default.FILENAMING_DATE_StartNumber)
                SetMethodCurrentSuffix(FILENAMINGMETHOD.DATESUFFIX, (long)date_StartNumberUpDown.Value);
            if (text_StartNumberUpDown.Value != Settings.Default.FILENAMING_TEXT_StartNumber)
                SetMethodCurrentSuffix(FILENAMINGMETHOD.TEXTSUFFIX, (long)text_StartNumberUpDown.Value);

            Settings.Default.FILENAMING_SEQ_Prefix = seq_PrefixTextBox.Text;
            Settings.Default.FILENAMING_SEQ_SeparatorIndex = seq_SeparatorComboBox.SelectedIndex;
            Settings.Default.FILENAMING_SEQ_NumberLength = (int)seq_NumberLengthUpDown.Value;
            Settings.Default.FILENAMING_SEQ_StartNumber = (long)seq_StartNumberUpDown.Value;

            Settings.Default.FILENAMING_DATE_Format = (string)date_FormatComboBox.SelectedItem;
            Settings.Default.FILENAMING_DATE_SeparatorIndex = date_SeparatorComboBox.SelectedIndex;
            Settings.Default.FILENAMING_DATE_bAddSuffix = date_AddSuffixCheckBox.Checked;
            Settings.Default.FILENAMING_DATE_NumberLength = (int)date_NumberLengthUpDown.Value;
            Settings.Default.FILENAMING_DATE_StartNumber = (long)date_StartNumberUpDown.Value;

            Settings.Default.FILENAMING_TEXT_Text = text_TextTextBox.Text;
            Settings.Default.FILENAMING_TEXT_SeparatorIndex = text_SeparatorComboBox.SelectedIndex;
            Settings.Default.FILENAMING_TEXT_bAddSuffix = text_AddSuffixCheckBox.Checked;
            Settings.Default.FILENAMING_TEXT_NumberLength = (int)text_NumberLengthUpDown.Value;
            Settings.Default.FILENAMING_TEXT_StartNumber = (long)text_StartNumberUpDown.Value;

            Settings.Default.FILENAMING_BARCODE_FunctionIndex = barcode_FunctionComboBox.SelectedIndex;
            MDUtilities.barcodeFuncType = (BARCODE_FUNCTION_TYPE)barcode_FunctionComboBox.SelectedIndex;

            Settings.Default.FILENAMING_bSubFolder = subFolderCheckBox.Checked;
            Settings.Default.FILENAMING_bAppendAB = appendABCheckBox.Checked;
            Settings.Default.FILENAMING_bAppendColorType = appendColorTypeCheckBox.Checked;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Cancel and the close box both drop the changes made in the dialog: the public controls
        /// are read for every name, so they must go back to the saved values.
        /// </summary>
        private void MDFileNamingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                LoadSettings();
        }
    }
}
