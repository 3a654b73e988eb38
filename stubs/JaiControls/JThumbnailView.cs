// Stand-in for the thumbnail list control library JaiControls: a ListView of the scanned pages,
// each shown by its thumbnail with a check box, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace JaiControls
{
    /// <summary>
    /// Item i is the page files[i]: its Tag is the path, its text the file name, and it shows
    /// image i + 1 of both image lists. Image 0 is a blank slot kept in front.
    /// </summary>
    public class JThumbnailView : ListView
    {
        public JThumbnailView()
        {
            CheckBoxes = true;
            View = View.LargeIcon;
            LargeImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(120, 120) };
            SmallImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(32, 32) };
            AddImages(null);
        }

        /// <summary>ReLoadItems does nothing until the owner has set this.</summary>
        public bool CanLoad { get; set; }

        /// <summary>Replaces all items: one per file, showing the thumbnail at the same index.</summary>
        public void ReLoadItems(string[] files, List<Bitmap> thumbnails)
        {
            if (!CanLoad)
                return;
            BeginUpdate();
            Items.Clear();
            LargeImageList.Images.Clear();
            SmallImageList.Images.Clear();
            AddImages(null);
            for (int i = 0; i < files.Length; i++)
            {
                AddImages(i < thumbnails.Count ? thumbnails[i] : null);
                Items.Add(new ListViewItem(Path.GetFileName(files[i]), i + 1) { Tag = files[i] });
            }
            EndUpdate();
        }

        /// <summary>Removes item index and its images; the items after it move up one image.</summary>
        public void deleteItem(int index)
        {
            BeginUpdate();
            Items.RemoveAt(index);
            LargeImageList.Images.RemoveAt(index + 1);
            SmallImageList.Images.RemoveAt(index + 1);
            for (int i = index; i < Items.Count; i++)
                Items[i].ImageIndex = i + 1;
            EndUpdate();
        }

        private void AddImages(Image thumbnail)
        {
            LargeImageList.Images.Add(Fit(thumbnail, LargeImageList.ImageSize));
            SmallImageList.Images.Add(Fit(thumbnail, SmallImageList.ImageSize));
        }

        // The thumbnail scaled to fit the slot, centred with a thin frame; empty without one.
        private static Bitmap Fit(Image thumbnail, Size size)
        {
            Bitmap slot = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            if (thumbnail == null)
                return slot;
            float scale = Math.Min((float)(size.Width - 2) / thumbnail.Width, (float)(size.Height - 2) / thumbnail.Height);
            int width = Math.Max(1, (int)(thumbnail.Width * scale));
            int height = Math.Max(1, (int)(thumbnail.Height * scale));
            Rectangle place = new Rectangle((size.Width - width) / 2, (size.Height - height) / 2, width, height);
            using (Graphics graphics = Graphics.FromImage(slot))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(thumbnail, place);
                graphics.DrawRectangle(Pens.Gray, place.X - 1, place.Y - 1, width + 1, height + 1);
            }
            return slot;
        }
    }
}
