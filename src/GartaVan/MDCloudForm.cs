/*
 * A dialog where the user picks one of three cloud storage services. The constructor enables a
 * radio button only for each service that MDUtilities reports as installed, and it sets
 * IsSupportCloud to whether any service is enabled. It then checks the button for the saved
 * MAIN_CloudTypeIndex, or falls back to another enabled one. OK stores the choice as index 0, 1 or
 * 2 and reads the location path. Cancel restores the saved choice and closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace GartaVan
{
    public partial class MDCloudForm : Form
    {
        private bool bIsSupportCloud;
        private string saveLocationPath;

        public bool IsSupportCloud
        {
            get { return bIsSupportCloud; }
            set { bIsSupportCloud = value; }
        }

        public string SaveLocationPath
        {
            get { return saveLocationPath; }
            set { saveLocationPath = value; }
        }

        public MDCloudForm()
        {
            InitializeComponent();
            // Order matters here, because LoadSettings chooses a button by its Enabled state,
            // which InitControls sets.
            InitControls();
            LoadSettings();
        }

        private void InitControls()
        {
            dropBoxRadioButton.Enabled = MDUtilities.CheckCloudInstalledStatus(CLOUD_TYPE.DROPBOX);
            googleDriveRadioButton.Enabled = MDUtilities.CheckCloudInstalledStatus(CLOUD_TYPE.GOOGLEDRIVE);
            oneDriveRadioButton.Enabled = MDUtilities.CheckCloudInstalledStatus(CLOUD_TYPE.ONEDRIVE);

            if (!dropBoxRadioButton.Enabled && !googleDriveRadioButton.Enabled && !oneDriveRadioButton.Enabled)
                IsSupportCloud = false;
            else
                IsSupportCloud = true;
        }

        private void LoadSettings()
        {
            // The saved integer is cast to CLOUD_TYPE, and any unmatched value takes the default
            // branch, which behaves like ONEDRIVE. If no button is enabled, the final else checks
            // a disabled button.
            switch ((CLOUD_TYPE)GartaVan.Properties.Settings.Default.MAIN_CloudTypeIndex)
            {
                case CLOUD_TYPE.DROPBOX:
                    if (dropBoxRadioButton.Enabled)
                        dropBoxRadioButton.Checked = true;
                    else if (googleDriveRadioButton.Enabled)
                        googleDriveRadioButton.Checked = true;
                    else
                        oneDriveRadioButton.Checked = true;
                    break;
                case CLOUD_TYPE.GOOGLEDRIVE:
                    if (googleDriveRadioButton.Enabled)
                        googleDriveRadioButton.Checked = true;
                    else if (dropBoxRadioButton.Enabled)
                        dropBoxRadioButton.Checked = true;
                    else
                        oneDriveRadioButton.Checked = true;
                    break;
                case CLOUD_TYPE.ONEDRIVE:
                default:
                    if (oneDriveRadioButton.Enabled)
                        oneDriveRadioButton.Checked = true;
                    else if (dropBoxRadioButton.Enabled)
                        dropBoxRadioButton.Checked = true;
                    else
                        googleDriveRadioButton.Checked = true;
                    break;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Writing 0, 1 and 2 round-trips through the cast in LoadSettings only if DROPBOX,
            // GOOGLEDRIVE and ONEDRIVE have those values. No Save call is made here.
            if (dropBoxRadioButton.Checked)
                GartaVan.Properties.Settings.Default.MAIN_CloudTypeIndex = 0;
            else if (googleDriveRadioButton.Checked)
                GartaVan.Properties.Settings.Default.MAIN_CloudTypeIndex = 1;
            else
                GartaVan.Properties.Settings.Default.MAIN_CloudTypeIndex = 2;

            // This runs after the index is updated. Setting DialogResult closes a modally shown
            // dialog.
            SaveLocationPath = MDUtilities.GetCloudLocationPath();
            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Restores the saved selection, since Cancel never changes the setting.
            LoadSettings();
            Close();
        }
    }
}
