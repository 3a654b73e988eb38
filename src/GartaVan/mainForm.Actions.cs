using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GartaVan.Properties;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region Selection
        private void selectAllButton_Click(object sender, EventArgs e)
        {
            setThumbnailsChecked(item => true);
        }

        private void selectNoneButton_Click(object sender, EventArgs e)
        {
            setThumbnailsChecked(item => false);
        }

        private void invertSelectButton_Click(object sender, EventArgs e)
        {
            setThumbnailsChecked(item => !item.Checked);
        }

        private void setThumbnailsChecked(Func<ListViewItem, bool> state)
        {
            foreach (ListViewItem item in jThumbnailView.Items)
                item.Checked = state(item);
            updateNumberOfSelectedPages();
            updateNumberOfSelectedAndTotalPages();
        }

        private void jThumbnailView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            updateNumberOfSelectedPages();
            updateNumberOfSelectedAndTotalPages();
        }

        /// <summary>
        /// Shows the preview of the selected page. The preview is read into memory, so its file
        /// stays free for rotate and delete.
        /// </summary>
        private void jThumbnailView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (jThumbnailView.SelectedItems.Count == 0)
                return;
            ListViewItem item = jThumbnailView.SelectedItems[0];
            selectedIndex = item.Index;
            Image preview = null;
            if (item.ImageIndex > 0 && item.ImageIndex <= previewFileList.Count && File.Exists(previewFileList[item.ImageIndex - 1]))
                preview = new Bitmap(new MemoryStream(File.ReadAllBytes(previewFileList[item.ImageIndex - 1])));
            imageViewPictureBox.Image = preview;
        }
        #endregion

        #region Views
        private void largeImageViewButton_Click(object sender, EventArgs e)
        {
            setThumbnailView(View.LargeIcon);
        }

        private void smallImageViewButton_Click(object sender, EventArgs e)
        {
            setThumbnailView(View.SmallIcon);
        }

        // Index 0 is the large view and 1 the small one, as LoadSettings reads them.
        private void setThumbnailView(View view)
        {
            jThumbnailView.View = view;
            largeImageViewButton.Checked = view == View.LargeIcon;
            smallImageViewButton.Checked = view != View.LargeIcon;
            Settings.Default.MAIN_ImageIconSizeIndex = view == View.LargeIcon ? 0 : 1;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes the checked pages from the list after the remove dialog: only their thumbnails,
        /// or their files too (the choice is kept in MAIN_IsRemoveThumbnailAndFile).
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            Log.Write("deleteButton_Click Start");
            bool removeFile;
            using (UtilityForm removeForm = new UtilityForm(this, SCAN_TYPE.NONE))
            {
                if (removeForm.ShowDialog(this) != DialogResult.OK)
                {
                    Log.Write("deleteButton_Click End (cancelled)");
                    return;
                }
                removeFile = removeForm.isRemoveAll;
            }

            List<string> paths = new List<string>();
            foreach (ListViewItem item in jThumbnailView.CheckedItems)
                paths.Add(item.Tag.ToString());
            foreach (string path in paths)
            {
                removeFileFromThumbnailView(path);
                try
                {
                    if (removeFile)
                        File.Delete(path);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            updateNumberOfSelectedPages();
            updateNumberOfSelectedAndTotalPages();
            Log.Write("deleteButton_Click End");
        }
        #endregion

        #region File format settings
        /// <summary>
        /// The dialog stores its choices in the settings on OK; the next saved page reads them
        /// through FileFormatForm.
        /// </summary>
        private void fileFormatSettingsMenuItem_Click(object sender, EventArgs e)
        {
            Log.Write("fileFormatSettingsMenuItem_Click Start");
            if (FileFormatForm.ShowDialog(this) == DialogResult.OK)
                UpdateStatus(STATUSBLOCK.FILEFORMAT);
            Log.Write("fileFormatSettingsMenuItem_Click End");
        }
        #endregion

        #region Closing
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Log.Write("mainForm_FormClosing Start");
            SaveMainSettings();
            if (ntwain != null)
                CleanupTwain();
            if (ZJFIO != IntPtr.Zero)
            {
                FIORelease(ZJFIO);
                ZJFIO = IntPtr.Zero;
            }
            Log.Write("mainForm_FormClosing End");
        }

        /// <summary>
        /// Keeps the user's folders (the combo entries between the default folder and Browse/Clear)
        /// and writes every setting to the user's settings file. Each setting is set to its own
        /// value first: Mono writes a setting never set since the start as an empty value, which
        /// the next start would read instead of the default.
        /// </summary>
        private void SaveMainSettings()
        {
            StringCollection locations = new StringCollection();
            for (int i = 1; i < locationComboBox.Items.Count - 2; i++)
                locations.Add(locationComboBox.Items[i].ToString());
            Settings.Default.MAIN_ImageLocations = locations;
            foreach (System.Configuration.SettingsPropertyValue value in Settings.Default.PropertyValues)
                value.PropertyValue = value.PropertyValue;
            Settings.Default.Save();
        }
        #endregion
    }
}
