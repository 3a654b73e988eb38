// Stand-in for the TWAIN library NTwain (vendor build) and the scanner: the device itself. Its
// settings file, feeder folder and capability store; each page turned into a packed DIB.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using NTwain.Data;

namespace NTwain
{
    /// <summary>
    /// The scanner. Its folder is GARTAVAN_SCANNER_DIR or else the driver's InstallPath
    /// (HKLM\Software\Torviza\ScanWizard .Doc). Pages are the image files of Feeder/ in name
    /// order; they are left in place so the same stack can be scanned again. scanner.ini holds
    /// key=value lines (see Keys); a missing file or key keeps the default.
    /// </summary>
    internal class Scanner
    {
        // The driver's vendor capability: blank pages detected (and removed) in the last pass.
        internal const CapabilityId BlankCountId = (CapabilityId)0x842B;

        static readonly Dictionary<string, ushort[]> Keys = new Dictionary<string, ushort[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Feeder", new ushort[] { 0x1002 } },
            { "Duplex", new ushort[] { 0x1013 } },
            { "BitDepth", new ushort[] { 0x112B } },
            { "Dpi", new ushort[] { 0x1118, 0x1119 } },
            { "BookScan", new ushort[] { 0x8602 } },
            { "PinchBookSide", new ushort[] { 0x8603 } },
            { "CardScan", new ushort[] { 0x8605 } },
            { "SoftDuplex", new ushort[] { 0x8604, 0x8424 } },
            { "AutoSensor", new ushort[] { 0x8429 } },
            { "HallSensor", new ushort[] { 0x845C } },
            { "CoverSensor", new ushort[] { 0x845F } },
            { "FastJpeg", new ushort[] { 0x8600 } },
            { "DataStreamTypes", new ushort[] { 0x8428 } },
            { "CombineImage", new ushort[] { 0x83FA } },
            { "ScanMode", new ushort[] { 0x83FE } },
            { "ColorFree", new ushort[] { 0x843D } }
        };

        static readonly string[] ImageExtensions = { ".bmp", ".png", ".jpg", ".jpeg", ".tif", ".tiff", ".gif" };

        readonly Dictionary<CapabilityId, int> caps = new Dictionary<CapabilityId, int>();
        int flatbedIndex;

        internal Scanner()
        {
            Folder = FindFolder();
            // Capabilities not named in Keys: transfer count (-1 = all pages), automated sensing,
            // scanner-separate detection, fast JPEG on, detected blank pages.
            foreach (ushort id in new ushort[] { 0x1013, 0x8603, 0x8428, 0x83FA, 0x83FE, 0x843D, 0x8425, 0x845D, 0x8601, 0x842B })
                caps[(CapabilityId)id] = 0;
            foreach (ushort id in new ushort[] { 0x1002, 0x8602, 0x8605, 0x8604, 0x8424, 0x8429, 0x845C, 0x845F, 0x8600 })
                caps[(CapabilityId)id] = 1;
            caps[CapabilityId.CapXferCount] = -1;
            caps[CapabilityId.ICapBitDepth] = 24;
            caps[CapabilityId.ICapXResolution] = caps[CapabilityId.ICapYResolution] = 200;
            ApplySettings();
        }

        internal string Folder { get; private set; }
        internal int BlankPageCount { get; private set; }
        internal bool RemoveBlankPages { get; private set; }
        internal ReturnCode TransferError { get; private set; }
        internal int TransferErrorPage { get; private set; }

        static string FindFolder()
        {
            string dir = Environment.GetEnvironmentVariable("GARTAVAN_SCANNER_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Torviza\ScanWizard .Doc"))
                        dir = key == null ? null : key.GetValue("InstallPath") as string;
                }
                catch (Exception)
                {
                    dir = null;
                }
            }
            return string.IsNullOrEmpty(dir) ? null : dir;
        }

        /// <summary>
        /// Reads scanner.ini (the stand-in for the driver's own dialog). A capability key missing
        /// from the file keeps its value; the test behaviours (blank pages, transfer error) reset.
        /// </summary>
        internal void ApplySettings()
        {
            BlankPageCount = 0;
            RemoveBlankPages = false;
            TransferError = ReturnCode.Success;
            TransferErrorPage = 1;
            string path = Folder == null ? null : Path.Combine(Folder, "scanner.ini");
            if (path == null || !File.Exists(path))
                return;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.StartsWith("#") || line.StartsWith(";") || line.StartsWith("["))
                    continue;
                string key = line.Substring(0, eq).Trim();
                string text = line.Substring(eq + 1).Trim();
                if (key.Equals("TransferError", StringComparison.OrdinalIgnoreCase))
                {
                    TransferError = text.Equals("cancel", StringComparison.OrdinalIgnoreCase) ? ReturnCode.Cancel
                        : text.Equals("failure", StringComparison.OrdinalIgnoreCase) ? ReturnCode.Failure : ReturnCode.Success;
                    continue;
                }
                int value;
                if (!int.TryParse(text, out value))
                    continue;
                if (key.Equals("BlankPageCount", StringComparison.OrdinalIgnoreCase))
                    BlankPageCount = Math.Max(0, value);
                else if (key.Equals("RemoveBlankPages", StringComparison.OrdinalIgnoreCase))
                    RemoveBlankPages = value != 0;
                else if (key.Equals("TransferErrorPage", StringComparison.OrdinalIgnoreCase))
                    TransferErrorPage = value;
                else if (Keys.ContainsKey(key) && Valid((CapabilityId)Keys[key][0], value))
                    foreach (ushort id in Keys[key])
                        caps[(CapabilityId)id] = value;
            }
        }

        static bool Valid(CapabilityId id, int value)
        {
            if (id == CapabilityId.ICapBitDepth)
                return value == 1 || value == 8 || value == 24;
            if (id == CapabilityId.ICapXResolution || id == CapabilityId.ICapYResolution)
                return value >= 50 && value <= 1200;
            return true;
        }

        internal bool TryGet(CapabilityId id, out int value)
        {
            return caps.TryGetValue(id, out value);
        }

        internal ReturnCode Set(CapabilityId id, int value)
        {
            if (!caps.ContainsKey(id) || !Valid(id, value))
                return ReturnCode.Failure;
            caps[id] = value;
            return ReturnCode.Success;
        }

        internal void Report(CapabilityId id, int value)
        {
            caps[id] = value;
        }

        /// <summary>
        /// The pages of one pass: with the feeder, every image of Feeder/ (duplex: two images a
        /// sheet, an odd last sheet gets a blank back, shown as null); without it (flatbed), the
        /// next single image in turn. Null when the folder itself is missing.
        /// </summary>
        internal List<string> LoadPages()
        {
            string feeder = Folder == null ? null : Path.Combine(Folder, "Feeder");
            if (feeder == null || !Directory.Exists(feeder))
                return null;
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(feeder))
                if (Array.IndexOf(ImageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    files.Add(file);
            files.Sort(StringComparer.OrdinalIgnoreCase);
            if (files.Count > 0 && caps[CapabilityId.CapFeederEnabled] == 0)
                return new List<string> { files[flatbedIndex++ % files.Count] };
            if (files.Count % 2 == 1 && caps[CapabilityId.CapDuplexEnabled] != 0)
                files.Add(null);
            return files;
        }

        /// <summary>
        /// Scans one page: the image (or a white page of blankSize for null) drawn at the given
        /// resolution, from the file's own resolution, and packed as a bottom-up DIB of 1, 8 or 24
        /// bits. isBlank tells whether hardly any pixel is dark.
        /// </summary>
        internal static byte[] ScanPage(string file, int bitDepth, int xdpi, int ydpi, ref Size blankSize, out bool isBlank)
        {
            Bitmap page;
            if (file == null)
            {
                page = new Bitmap(Math.Max(1, blankSize.Width), Math.Max(1, blankSize.Height), PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(page))
                    g.Clear(Color.White);
            }
            else
            {
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(file)))
                using (Image source = Image.FromStream(stream))
                {
                    // A file without a scan resolution (none, or a screen's 72/96 dpi) is taken
                    // as a page 8.5 inches wide.
                    float sx = source.HorizontalResolution, sy = source.VerticalResolution;
                    if (sx < 100 || sy < 100)
                        sx = sy = source.Width / 8.5f;
                    int w = Math.Max(1, (int)Math.Round(source.Width * xdpi / sx));
                    int h = Math.Max(1, (int)Math.Round(source.Height * ydpi / sy));
                    page = new Bitmap(w, h, PixelFormat.Format24bppRgb);
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(source, 0, 0, w, h);
                    }
                }
            }
            using (page)
            {
                blankSize = page.Size;
                return PackDib(page, bitDepth, xdpi, ydpi, out isBlank);
            }
        }

        static byte[] PackDib(Bitmap page, int bitDepth, int xdpi, int ydpi, out bool isBlank)
        {
            int w = page.Width, h = page.Height;
            int stride = (w * bitDepth + 31) / 32 * 4;
            int colors = bitDepth == 24 ? 0 : 1 << bitDepth;
            int bitsAt = 40 + colors * 4;
            byte[] dib = new byte[bitsAt + stride * h];
            Put(dib, 0, 40);
            Put(dib, 4, w);
            Put(dib, 8, h);
            Put(dib, 12, 1 | (bitDepth << 16));
            Put(dib, 20, stride * h);
            Put(dib, 24, (int)Math.Round(xdpi / 0.0254));
            Put(dib, 28, (int)Math.Round(ydpi / 0.0254));
            Put(dib, 32, colors);
            for (int i = 0; i < colors; i++)
                dib[40 + i * 4] = dib[41 + i * 4] = dib[42 + i * 4] = (byte)(i * 255 / (colors - 1));

            BitmapData data = page.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[Math.Abs(data.Stride)];
            long dark = 0;
            try
            {
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
                    int to = bitsAt + (h - 1 - y) * stride;
                    for (int x = 0; x < w; x++)
                    {
                        byte b = row[x * 3], g = row[x * 3 + 1], r = row[x * 3 + 2];
                        int gray = (r * 299 + g * 587 + b * 114) / 1000;
                        if (gray < 160)
                            dark++;
                        if (bitDepth == 24)
                        {
                            dib[to + x * 3] = b;
                            dib[to + x * 3 + 1] = g;
                            dib[to + x * 3 + 2] = r;
                        }
                        else if (bitDepth == 8)
                            dib[to + x] = (byte)gray;
                        else if (gray >= 128)
                            dib[to + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
            }
            finally
            {
                page.UnlockBits(data);
            }
            isBlank = dark * 200 < (long)w * h;
            return dib;
        }

        /// <summary>The same image as a BMP file: BITMAPFILEHEADER in front of the DIB.</summary>
        internal static byte[] ToBmp(byte[] dib)
        {
            byte[] bmp = new byte[14 + dib.Length];
            bmp[0] = (byte)'B';
            bmp[1] = (byte)'M';
            Put(bmp, 2, bmp.Length);
            Put(bmp, 10, 14 + 40 + BitConverter.ToInt32(dib, 32) * 4);
            Buffer.BlockCopy(dib, 0, bmp, 14, dib.Length);
            return bmp;
        }

        static void Put(byte[] buffer, int offset, int value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, 4);
        }
    }
}
