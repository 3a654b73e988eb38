/*
 * Prints one image file as a single page. The constructor creates a PrintDocument and hooks its
 * page handler, the properties choose the file and orientation, and printing() starts the job. The
 * page handler then loads the bitmap and draws it over the page.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;

namespace GartaVan
{
    class PrintHelper
    {
        #region "変数宣言"

        private string imageFile = "";
        private bool landscape = true;

        #endregion

        #region "プロパティ"

        /// <summary>
        /// イメージファイル（印刷する）
        /// </summary>
        public string ImageFile
        {
            get { return imageFile; }
            set { imageFile = value; }
        }

        /// <summary>
        /// 印刷用紙の向き
        /// </summary>
        public bool Landscape
        {
            get { return landscape; }
            // Also written into the document's default page settings, so the next print job uses
            // this orientation.
            set { landscape = value; printer.DefaultPageSettings.Landscape = value; }
        }

        public PrintDocument printer;

        #endregion

        #region "メソッド"

        #region "パブリック メソッド"

        public PrintHelper()
        {
            init();
        }

        public void printing()
        {
            try
            {
                // Raises PrintPage once; HasMorePages is never set, so each job has one page.
                printer.Print();
            }
            catch (FileNotFoundException e)
            {
                throw e;
            }
        }

        #endregion

        #region "プライベート メソッド"

        private void init()
        {
            //印刷オブジェクト初期化
            printer = new PrintDocument();
            //印刷処理オプション設定
            printer.PrintPage += new PrintPageEventHandler(printer_PrintPage);
        }

        private void printer_PrintPage(object sender, PrintPageEventArgs e)
        {
            // An empty path draws nothing and leaves a blank page.
            if (imageFile != "")
            {
                if (!Path.GetExtension(imageFile).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    Bitmap bmp = (Bitmap)Bitmap.FromFile(imageFile);
                    // Stretching to PageBounds fills the whole sheet, ignoring margins and the
                    // image's aspect ratio.
                    e.Graphics.DrawImage(bmp, e.PageBounds);
                    // Disposing releases the lock that FromFile holds on the image file.
                    bmp.Dispose();
                }
                else 
                {
                }
            }
        }

        #endregion

        #endregion
    }
}
