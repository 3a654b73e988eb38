// Stand-in for WPF imaging (PresentationCore), which Mono lacks: the pixel formats that the
// program hands to BitmapSource.Create. They stay in System.Windows.Media, as in WPF, so that
// they never meet System.Drawing.Imaging.PixelFormat in a file that imports both.
namespace System.Windows.Media
{
    public struct PixelFormat
    {
        private readonly string name;

        internal PixelFormat(string name, int bitsPerPixel)
        {
            this.name = name;
            BitsPerPixel = bitsPerPixel;
        }

        public int BitsPerPixel { get; }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// The two gray formats the program uses: one byte per pixel, or eight pixels per byte with
    /// the leftmost pixel in the high bit. In both, 0 is black.
    /// </summary>
    public static class PixelFormats
    {
        public static PixelFormat Gray8 { get; } = new PixelFormat("Gray8", 8);

        public static PixelFormat BlackWhite { get; } = new PixelFormat("BlackWhite", 1);
    }
}
