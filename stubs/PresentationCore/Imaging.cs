// Stand-in for WPF imaging (PresentationCore), which Mono lacks: BitmapSource.Create, frames,
// palettes and the TIFF and JPEG encoders, for gray pixel buffers. TIFF pages are written here
// uncompressed and compressed by Debian's tiffcp (libtiff-tools); libgdiplus writes no 1-bit or
// 8-bit TIFF and ignores TIFF compression. JPEG goes through System.Drawing.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace System.Windows.Media.Imaging
{
    /// <summary>WPF's values; the program stores them in its settings as integers.</summary>
    public enum TiffCompressOption
    {
        Default = 0,
        None = 1,
        Ccitt3 = 2,
        Ccitt4 = 3,
        Lzw = 4,
        Rle = 5,
        Zip = 6
    }

    /// <summary>A palette of gray levels: entry i is the level of pixel value i.</summary>
    public sealed class BitmapPalette
    {
        internal BitmapPalette(byte[] levels)
        {
            Levels = levels;
        }

        internal byte[] Levels { get; }
    }

    public static class BitmapPalettes
    {
        public static BitmapPalette BlackAndWhite { get; } = new BitmapPalette(new byte[] { 0, 255 });

        public static BitmapPalette Gray256 { get; } = new BitmapPalette(Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
    }

    /// <summary>
    /// A frozen bitmap: its size, resolution, format, and its pixels as one gray byte per pixel
    /// read through the palette (or through the format's own levels when there is none).
    /// </summary>
    public class BitmapSource
    {
        internal BitmapSource(int width, int height, double dpiX, double dpiY, PixelFormat format, byte[] gray)
        {
            PixelWidth = width;
            PixelHeight = height;
            DpiX = dpiX > 0 ? dpiX : 96;
            DpiY = dpiY > 0 ? dpiY : 96;
            Format = format;
            Gray = gray;
        }

        internal int PixelWidth { get; }
        internal int PixelHeight { get; }
        internal double DpiX { get; }
        internal double DpiY { get; }
        internal PixelFormat Format { get; }
        internal byte[] Gray { get; }

        public static BitmapSource Create(int pixelWidth, int pixelHeight, double dpiX, double dpiY,
            PixelFormat pixelFormat, BitmapPalette palette, Array pixels, int stride)
        {
            if (pixels == null)
                throw new ArgumentNullException(nameof(pixels));
            int bits = pixelFormat.BitsPerPixel;
            // Only 1-bit and 8-bit formats are accepted here, and anything else throws; WPF's
            // Create also takes other formats, such as Bgr32 or Gray16.
            if (pixelWidth <= 0 || pixelHeight <= 0 || (bits != 1 && bits != 8))
                throw new ArgumentException("Unsupported size or pixel format " + pixelFormat);
            int rowBytes = (pixelWidth * bits + 7) / 8;
            // Only a byte array is read here, and any other array type throws
            // InvalidCastException; WPF's Create also takes arrays of other primitive element
            // types.
            byte[] data = (byte[])pixels;
            if (stride < rowBytes || data.Length < (long)stride * (pixelHeight - 1) + rowBytes)
                throw new ArgumentException("The buffer is too small for the stride and size.", nameof(pixels));

            // The palette is dereferenced for every format, so a null palette throws
            // NullReferenceException here. Each pixel value, even with Gray8 or BlackWhite, is
            // then mapped through it. WPF needs a palette only for indexed formats: it takes null
            // with Gray8 or BlackWhite and reads those pixels without one.
            byte[] levels = palette.Levels;
            byte[] gray = new byte[pixelWidth * pixelHeight];
            for (int y = 0; y < pixelHeight; y++)
            {
                int row = y * stride;
                for (int x = 0; x < pixelWidth; x++)
                {
                    int value = bits == 8 ? data[row + x] : (data[row + (x >> 3)] >> (7 - (x & 7))) & 1;
                    gray[y * pixelWidth + x] = value < levels.Length ? levels[value] : (byte)0;
                }
            }
            return new BitmapSource(pixelWidth, pixelHeight, dpiX, dpiY, pixelFormat, gray);
        }
    }

    public sealed class BitmapFrame : BitmapSource
    {
        private BitmapFrame(BitmapSource source)
            : base(source.PixelWidth, source.PixelHeight, source.DpiX, source.DpiY, source.Format, source.Gray)
        {
        }

        public static BitmapFrame Create(BitmapSource source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            return new BitmapFrame(source);
        }
    }

    public abstract class BitmapEncoder
    {
        public IList<BitmapFrame> Frames { get; set; } = new List<BitmapFrame>();

        public void Save(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            if (Frames == null || Frames.Count == 0)
                throw new InvalidOperationException("The encoder has no frames to save.");
            Write(stream);
        }

        internal abstract void Write(Stream stream);
    }

    /// <summary>Writes every frame as one page of a TIFF with the chosen compression.</summary>
    public sealed class TiffBitmapEncoder : BitmapEncoder
    {
        public TiffCompressOption Compression { get; set; } = TiffCompressOption.Default;

        internal override void Write(Stream stream)
        {
            // CCITT codes only black and white, so those pages are made 1-bit first; Rle is PackBits.
            bool bilevel = Compression == TiffCompressOption.Ccitt3 || Compression == TiffCompressOption.Ccitt4;
            string scheme;
            switch (Compression)
            {
                case TiffCompressOption.Ccitt3:
                    scheme = "g3";
                    break;
                case TiffCompressOption.Ccitt4:
                    scheme = "g4";
                    break;
                case TiffCompressOption.Lzw:
                    scheme = "lzw";
                    break;
                case TiffCompressOption.Rle:
                    scheme = "packbits";
                    break;
                // None, Default and Zip all end here and write uncompressed pages. In WPF, Zip
                // writes Deflate-compressed pages and Default lets the encoder pick a compression.
                default:
                    scheme = null;
                    break;
            }
            byte[] plain = Uncompressed(bilevel);
            if (scheme == null)
            {
                stream.Write(plain, 0, plain.Length);
                return;
            }

            string input = Path.GetTempFileName();
            string output = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(input, plain);
                ProcessStartInfo start = new ProcessStartInfo("tiffcp", "-c " + scheme + " \"" + input + "\" \"" + output + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                using (Process tiffcp = Process.Start(start))
                {
                    string error = tiffcp.StandardError.ReadToEnd();
                    tiffcp.WaitForExit();
                    if (tiffcp.ExitCode != 0)
                        throw new IOException("tiffcp -c " + scheme + " failed: " + error);
                }
                using (FileStream compressed = File.OpenRead(output))
                    compressed.CopyTo(stream);
            }
            finally
            {
                File.Delete(input);
                File.Delete(output);
            }
        }

        // A baseline little-endian TIFF: per page one strip of gray pixels (0 is black), the
        // resolution in dots per inch, and the IFD.
        private byte[] Uncompressed(bool bilevel)
        {
            MemoryStream file = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(file);
            writer.Write((ushort)0x4949);
            writer.Write((ushort)42);
            long link = file.Position;
            writer.Write(0u);
            foreach (BitmapFrame frame in Frames)
            {
                int bits = bilevel || frame.Format.BitsPerPixel == 1 ? 1 : 8;
                int rowBytes = (frame.PixelWidth * bits + 7) / 8;
                byte[] strip = new byte[rowBytes * frame.PixelHeight];
                for (int y = 0; y < frame.PixelHeight; y++)
                    for (int x = 0; x < frame.PixelWidth; x++)
                    {
                        byte level = frame.Gray[y * frame.PixelWidth + x];
                        if (bits == 8)
                            strip[y * rowBytes + x] = level;
                        else if (level >= 128)
                            strip[y * rowBytes + (x >> 3)] |= (byte)(0x80 >> (x & 7));
                    }
                uint stripOffset = (uint)file.Position;
                writer.Write(strip);
                if ((file.Position & 1) != 0)
                    writer.Write((byte)0);
                uint resolution = (uint)file.Position;
                writer.Write((uint)Math.Round(frame.DpiX * 100));
                writer.Write(100u);
                writer.Write((uint)Math.Round(frame.DpiY * 100));
                writer.Write(100u);

                uint ifd = (uint)file.Position;
                file.Position = link;
                writer.Write(ifd);
                file.Position = ifd;
                writer.Write((ushort)12);
                Entry(writer, 256, 4, (uint)frame.PixelWidth);
                Entry(writer, 257, 4, (uint)frame.PixelHeight);
                Entry(writer, 258, 3, (uint)bits);
                Entry(writer, 259, 3, 1);
                Entry(writer, 262, 3, 1);
                Entry(writer, 273, 4, stripOffset);
                Entry(writer, 277, 3, 1);
                Entry(writer, 278, 4, (uint)frame.PixelHeight);
                Entry(writer, 279, 4, (uint)strip.Length);
                Entry(writer, 282, 5, resolution);
                Entry(writer, 283, 5, resolution + 8);
                Entry(writer, 296, 3, 2);
                link = file.Position;
                writer.Write(0u);
            }
            writer.Flush();
            return file.ToArray();
        }

        // One IFD entry of count 1: type 3 is SHORT, 4 LONG, 5 RATIONAL (value = its offset).
        private static void Entry(BinaryWriter writer, ushort tag, ushort type, uint value)
        {
            writer.Write(tag);
            writer.Write(type);
            writer.Write(1u);
            if (type == 3)
            {
                writer.Write((ushort)value);
                writer.Write((ushort)0);
            }
            else
                writer.Write(value);
        }
    }

    /// <summary>Writes the first frame as a JPEG of the gray levels, through System.Drawing.</summary>
    public sealed class JpegBitmapEncoder : BitmapEncoder
    {
        private int qualityLevel = 75;

        /// <summary>1 to 100, as in WPF; anything else throws.</summary>
        public int QualityLevel
        {
            get { return qualityLevel; }
            set
            {
                if (value < 1 || value > 100)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "QualityLevel must be 1 to 100.");
                qualityLevel = value;
            }
        }

        internal override void Write(Stream stream)
        {
            BitmapFrame frame = Frames[0];
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(frame.PixelWidth, frame.PixelHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                bitmap.SetResolution((float)frame.DpiX, (float)frame.DpiY);
                System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, frame.PixelWidth, frame.PixelHeight),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                byte[] row = new byte[data.Stride];
                for (int y = 0; y < frame.PixelHeight; y++)
                {
                    for (int x = 0; x < frame.PixelWidth; x++)
                        row[3 * x] = row[3 * x + 1] = row[3 * x + 2] = frame.Gray[y * frame.PixelWidth + x];
                    System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                }
                bitmap.UnlockBits(data);

                System.Drawing.Imaging.ImageCodecInfo jpeg = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders()
                    .First(codec => codec.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
                System.Drawing.Imaging.EncoderParameters parameters = new System.Drawing.Imaging.EncoderParameters(1);
                parameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)qualityLevel);
                MemoryStream file = new MemoryStream();
                bitmap.Save(file, jpeg, parameters);
                byte[] bytes = file.ToArray();
                // libgdiplus leaves the JFIF density at 1:1; the frame's dots per inch go there.
                if (bytes.Length > 18 && bytes[3] == 0xE0 && bytes[6] == (byte)'J' && bytes[9] == (byte)'F')
                {
                    int dpiX = (int)Math.Min(Math.Round(frame.DpiX), ushort.MaxValue);
                    int dpiY = (int)Math.Min(Math.Round(frame.DpiY), ushort.MaxValue);
                    bytes[13] = 1;
                    bytes[14] = (byte)(dpiX >> 8);
                    bytes[15] = (byte)dpiX;
                    bytes[16] = (byte)(dpiY >> 8);
                    bytes[17] = (byte)dpiY;
                }
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
