// Stand-in for the OCR engine's export: writes the recognised pages as PDF (PDFsharp: page images,
// hidden or visible text, picture compression, password), DOCX/XLSX/XLS (NPOI), and PPTX, RTF, TXT
// and XML in their plainest valid form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;

namespace FREngine
{
    internal static class DocumentWriter
    {
        internal static void Write(string path, FileExportFormatEnum format, object exportParams, IList<FRPage> pages)
        {
            switch (format)
            {
                case FileExportFormatEnum.FEF_PDF:
                    WritePdf(path, (PDFExportParams)exportParams, pages);
                    break;
                case FileExportFormatEnum.FEF_TextUnicodeDefaults:
                    WriteText(path, exportParams as TextExportParams ?? new TextExportParams(), pages);
                    break;
                case FileExportFormatEnum.FEF_RTF:
                    WriteRtf(path, pages);
                    break;
                case FileExportFormatEnum.FEF_XML:
                    WriteXml(path, pages);
                    break;
                case FileExportFormatEnum.FEF_DOCX:
                    WriteDocx(path, pages);
                    break;
                case FileExportFormatEnum.FEF_XLS:
                case FileExportFormatEnum.FEF_XLSX:
                    WriteWorkbook(path, format == FileExportFormatEnum.FEF_XLS ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook(), pages);
                    break;
                case FileExportFormatEnum.FEF_PPTX:
                    WritePptx(path, pages);
                    break;
                // Other formats the engine can export, such as HTML, throw NotSupportedException
                // here instead of being written.
                default:
                    throw new NotSupportedException(format.ToString());
            }
        }

        /// <summary>
        /// The recognised text of a page as paragraphs of lines.
        /// </summary>
        private static List<List<string>> Paragraphs(FRPage page)
        {
            return page.Lines.GroupBy(line => line.Paragraph).Select(group => group.Select(line => line.Text).ToList()).ToList();
        }

        private static void WriteText(string path, TextExportParams exportParams, IList<FRPage> pages)
        {
            Encoding encoding = new UTF8Encoding(true);
            if (exportParams.EncodingType == TextEncodingTypeEnum.TET_UTF16)
            {
                encoding = Encoding.Unicode;
            }
            IEnumerable<string> texts = pages.Select(page => string.Join("\r\n\r\n", Paragraphs(page).Select(lines => string.Join("\r\n", lines))));
            File.WriteAllText(path, string.Join("\r\n\f", texts) + "\r\n", encoding);
        }

        private static void WriteRtf(string path, IList<FRPage> pages)
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs22" + "\r\n");
            for (int i = 0; i < pages.Count; i++)
            {
                rtf.Append(i > 0 ? "\\page\r\n" : "");
                foreach (List<string> paragraph in Paragraphs(pages[i]))
                {
                    foreach (char c in string.Join("\n", paragraph))
                    {
                        if (c == '\n')
                        {
                            rtf.Append("\\line ");
                        }
                        else if (c == '\\' || c == '{' || c == '}')
                        {
                            rtf.Append('\\').Append(c);
                        }
                        else
                        {
                            rtf.Append(c < 128 ? c.ToString() : "\\u" + (short)c + "?");
                        }
                    }
                    rtf.Append("\\par\r\n");
                }
            }
            File.WriteAllText(path, rtf.Append("}\r\n").ToString(), Encoding.ASCII);
        }

        private static void WriteXml(string path, IList<FRPage> pages)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xml = XmlWriter.Create(path, settings))
            {
                xml.WriteStartElement("document");
                xml.WriteAttributeString("pages", pages.Count.ToString(CultureInfo.InvariantCulture));
                foreach (FRPage page in pages)
                {
                    xml.WriteStartElement("page");
                    xml.WriteAttributeString("width", page.Bitmap.Width.ToString(CultureInfo.InvariantCulture));
                    xml.WriteAttributeString("height", page.Bitmap.Height.ToString(CultureInfo.InvariantCulture));
                    xml.WriteAttributeString("resolution", Math.Round(page.Bitmap.HorizontalResolution).ToString(CultureInfo.InvariantCulture));
                    foreach (IGrouping<string, TextLine> block in page.Lines.GroupBy(line => line.Paragraph))
                    {
                        xml.WriteStartElement("block");
                        xml.WriteAttributeString("type", "text");
                        foreach (TextLine line in block)
                        {
                            Rectangle box = line.Words.Select(word => word.Box).Aggregate(Rectangle.Union);
                            xml.WriteStartElement("line");
                            xml.WriteAttributeString("l", box.Left.ToString(CultureInfo.InvariantCulture));
                            xml.WriteAttributeString("t", box.Top.ToString(CultureInfo.InvariantCulture));
                            xml.WriteAttributeString("r", box.Right.ToString(CultureInfo.InvariantCulture));
                            xml.WriteAttributeString("b", box.Bottom.ToString(CultureInfo.InvariantCulture));
                            xml.WriteString(line.Text);
                            xml.WriteEndElement();
                        }
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        /// <summary>
        /// One paragraph per recognised line; each later page starts on a new page.
        /// </summary>
        private static void WriteDocx(string path, IList<FRPage> pages)
        {
            XWPFDocument document = new XWPFDocument();
            for (int i = 0; i < pages.Count; i++)
            {
                List<string> lines = pages[i].Lines.Select(line => line.Text).DefaultIfEmpty("").ToList();
                for (int j = 0; j < lines.Count; j++)
                {
                    XWPFParagraph paragraph = document.CreateParagraph();
                    paragraph.IsPageBreak = i > 0 && j == 0;
                    paragraph.CreateRun().SetText(lines[j]);
                }
            }
            using (FileStream stream = File.Create(path))
            {
                document.Write(stream);
            }
        }

        /// <summary>
        /// One sheet per page, one row per recognised line.
        /// </summary>
        private static void WriteWorkbook(string path, IWorkbook workbook, IList<FRPage> pages)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                ISheet sheet = workbook.CreateSheet("Page " + (i + 1));
                for (int j = 0; j < pages[i].Lines.Count; j++)
                {
                    sheet.CreateRow(j).CreateCell(0).SetCellValue(pages[i].Lines[j].Text);
                }
            }
            using (FileStream stream = File.Create(path))
            {
                workbook.Write(stream, false);
            }
        }

        private const string Ns = " xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";

        private const string EmptyTree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";

        /// <summary>
        /// One slide per page holding a text box with the page's lines, on a blank layout, master
        /// and theme.
        /// </summary>
        private static void WritePptx(string path, IList<FRPage> pages)
        {
            string officeType = "application/vnd.openxmlformats-officedocument.";
            string relType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            string colors = string.Concat(new[] { "dk1:000000", "lt1:FFFFFF", "dk2:1F497D", "lt2:EEECE1", "accent1:4F81BD", "accent2:C0504D", "accent3:9BBB59", "accent4:8064A2", "accent5:4BACC6", "accent6:F79646", "hlink:0000FF", "folHlink:800080" }
                .Select(pair => pair.Split(':')).Select(pair => "<a:" + pair[0] + "><a:srgbClr val=\"" + pair[1] + "\"/></a:" + pair[0] + ">"));
            string font = "<a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";
            string fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            Dictionary<string, string> parts = new Dictionary<string, string>();
            parts["[Content_Types].xml"] = "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + "<Override PartName=\"/ppt/presentation.xml\" ContentType=\"" + officeType + "presentationml.presentation.main+xml\"/>"
                + "<Override PartName=\"/ppt/slideMasters/slideMaster1.xml\" ContentType=\"" + officeType + "presentationml.slideMaster+xml\"/>"
                + "<Override PartName=\"/ppt/slideLayouts/slideLayout1.xml\" ContentType=\"" + officeType + "presentationml.slideLayout+xml\"/>"
                + "<Override PartName=\"/ppt/theme/theme1.xml\" ContentType=\"" + officeType + "theme+xml\"/>"
                + string.Concat(pages.Select((page, i) => "<Override PartName=\"/ppt/slides/slide" + (i + 1) + ".xml\" ContentType=\"" + officeType + "presentationml.slide+xml\"/>")) + "</Types>";
            parts["_rels/.rels"] = Relationships(relType + "officeDocument", "ppt/presentation.xml");
            parts["ppt/presentation.xml"] = "<p:presentation" + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst><p:sldIdLst>"
                + string.Concat(pages.Select((page, i) => "<p:sldId id=\"" + (256 + i) + "\" r:id=\"rId" + (i + 3) + "\"/>"))
                + "</p:sldIdLst><p:sldSz cx=\"9144000\" cy=\"6858000\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>";
            parts["ppt/_rels/presentation.xml.rels"] = Relationships(new[] { relType + "slideMaster", "slideMasters/slideMaster1.xml", relType + "theme", "theme/theme1.xml" }
                .Concat(pages.SelectMany((page, i) => new[] { relType + "slide", "slides/slide" + (i + 1) + ".xml" })).ToArray());
            parts["ppt/slideMasters/slideMaster1.xml"] = "<p:sldMaster" + Ns + "><p:cSld><p:spTree>" + EmptyTree + "</p:spTree></p:cSld>"
                + "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>"
                + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>";
            parts["ppt/slideMasters/_rels/slideMaster1.xml.rels"] = Relationships(relType + "slideLayout", "../slideLayouts/slideLayout1.xml", relType + "theme", "../theme/theme1.xml");
            parts["ppt/slideLayouts/slideLayout1.xml"] = "<p:sldLayout" + Ns + " type=\"blank\"><p:cSld name=\"Blank\"><p:spTree>" + EmptyTree + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>";
            parts["ppt/slideLayouts/_rels/slideLayout1.xml.rels"] = Relationships(relType + "slideMaster", "../slideMasters/slideMaster1.xml");
            parts["ppt/theme/theme1.xml"] = "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office\"><a:themeElements>"
                + "<a:clrScheme name=\"Office\">" + colors + "</a:clrScheme><a:fontScheme name=\"Office\"><a:majorFont>" + font + "</a:majorFont><a:minorFont>" + font + "</a:minorFont></a:fontScheme>"
                + "<a:fmtScheme name=\"Office\"><a:fillStyleLst>" + fill + fill + fill + "</a:fillStyleLst><a:lnStyleLst>" + string.Concat(Enumerable.Repeat("<a:ln w=\"9525\">" + fill + "</a:ln>", 3))
                + "</a:lnStyleLst><a:effectStyleLst>" + string.Concat(Enumerable.Repeat("<a:effectStyle><a:effectLst/></a:effectStyle>", 3)) + "</a:effectStyleLst><a:bgFillStyleLst>" + fill + fill + fill
                + "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>";
            for (int i = 0; i < pages.Count; i++)
            {
                parts["ppt/slides/slide" + (i + 1) + ".xml"] = "<p:sld" + Ns + "><p:cSld><p:spTree>" + EmptyTree
                    + "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"Text 1\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"457200\" y=\"457200\"/><a:ext cx=\"8229600\" cy=\"5943600\"/></a:xfrm>"
                    + "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr><p:txBody><a:bodyPr wrap=\"square\"><a:normAutofit/></a:bodyPr><a:lstStyle/>"
                    + string.Concat(pages[i].Lines.Select(line => "<a:p><a:r><a:rPr lang=\"en-US\" sz=\"1200\"/><a:t>" + SecurityElement.Escape(line.Text) + "</a:t></a:r></a:p>").DefaultIfEmpty("<a:p/>"))
                    + "</p:txBody></p:sp></p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>";
                parts["ppt/slides/_rels/slide" + (i + 1) + ".xml.rels"] = Relationships(relType + "slideLayout", "../slideLayouts/slideLayout1.xml");
            }
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(path)))
            {
                zip.UseZip64 = UseZip64.Off;
                foreach (KeyValuePair<string, string> part in parts)
                {
                    byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n" + part.Value);
                    zip.PutNextEntry(new ZipEntry(part.Key));
                    zip.Write(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// A relationships part from (type, target) pairs, numbered rId1, rId2, ...
        /// </summary>
        private static string Relationships(params string[] typesAndTargets)
        {
            return "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + string.Concat(Enumerable.Range(0, typesAndTargets.Length / 2).Select(i => "<Relationship Id=\"rId" + (i + 1) + "\" Type=\"" + typesAndTargets[2 * i] + "\" Target=\"" + typesAndTargets[2 * i + 1] + "\"/>"))
                + "</Relationships>";
        }

        /// <summary>
        /// Each page is its image at the source resolution and/or its text: ImageOnly is the image,
        /// TextOnly the visible text, the other modes the text hidden under the
        /// image (searchable).
        /// </summary>
        private static void WritePdf(string path, PDFExportParams exportParams, IList<FRPage> pages)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FileFontResolver();
            }
            PDFExportModeEnum mode = exportParams.TextExportMode;
            bool image = mode != PDFExportModeEnum.PEM_TextOnly;
            PdfDocument document = new PdfDocument();
            foreach (FRPage page in pages)
            {
                double scaleX = 72.0 / page.Bitmap.HorizontalResolution, scaleY = 72.0 / page.Bitmap.VerticalResolution;
                PdfPage pdfPage = document.AddPage();
                pdfPage.Width = XUnit.FromPoint(page.Bitmap.Width * scaleX);
                pdfPage.Height = XUnit.FromPoint(page.Bitmap.Height * scaleY);
                using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                {
                    if (mode != PDFExportModeEnum.PEM_ImageOnly)
                    {
                        DrawText(graphics, page, scaleX, scaleY);
                    }
                    if (image)
                    {
                        using (XImage picture = Picture(page, exportParams.PictureCompressionParams))
                        {
                            graphics.DrawImage(picture, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
                        }
                    }
                }
            }
            PDFEncryptionInfo encryption = exportParams.PDFFeatures.EncryptionInfo;
            if (encryption.IsEncryptionRequested)
            {
                document.SecuritySettings.UserPassword = encryption.UserPassword;
                // The owner password is set to the user password because this stub's
                // PDFEncryptionInfo has no OwnerPassword property of its own, unlike the engine's,
                // where the two passwords are set separately.
                document.SecuritySettings.OwnerPassword = encryption.UserPassword;
                document.SecurityHandler.SetEncryption(encryption.KeyLength <= PDFKeyLengthEnum.PDFKL_40Bit ? PdfDefaultEncryption.V2With40Bits : PdfDefaultEncryption.V2With128Bits);
            }
            else if (exportParams.PDFAComplianceMode != PDFAComplianceModeEnum.PCM_None)
            {
                document.SetPdfA();
            }
            document.Save(path);
        }

        /// <summary>
        /// Each word at its place, as tall as its line and stretched to its width.
        /// </summary>
        private static void DrawText(XGraphics graphics, FRPage page, double scaleX, double scaleY)
        {
            foreach (TextLine line in page.Lines)
            {
                Rectangle box = line.Words.Select(word => word.Box).Aggregate(Rectangle.Union);
                XFont font = new XFont("DejaVu Sans", Math.Max(1.0, box.Height * scaleY * 0.8));
                foreach (TextWord word in line.Words)
                {
                    double width = graphics.MeasureString(word.Text, font).Width;
                    XGraphicsState state = graphics.Save();
                    graphics.TranslateTransform(word.Box.Left * scaleX, box.Top * scaleY);
                    graphics.ScaleTransform(width > 0 ? word.Box.Width * scaleX / width : 1, 1);
                    graphics.DrawString(word.Text, font, XBrushes.Black, 0, 0, XStringFormats.TopLeft);
                    graphics.Restore(state);
                }
            }
        }

        /// <summary>
        /// The page image in the asked picture format: JPEG (also for JPEG 2000 and Auto) at the
        /// asked quality for colour and gray, otherwise lossless (Flate), 1-bit for black and white.
        /// </summary>
        private static XImage Picture(FRPage page, PDFPictureCompressionParams compression)
        {
            int format = page.ColorType == ImageColorTypeEnum.ICT_Gray ? compression.GrayPictureFormats : compression.ColorPictureFormats;
            MemoryStream stream = new MemoryStream();
            // CPF_J2K is encoded as plain JPEG here, whereas the engine writes that choice as JPEG
            // 2000.
            if (page.ColorType != ImageColorTypeEnum.ICT_BlackWhite && (format == (int)ColorPictureFormatsEnum.CPF_Jpeg || format == (int)ColorPictureFormatsEnum.CPF_J2K || format == (int)ColorPictureFormatsEnum.CPF_Auto))
            {
                EncoderParameters quality = new EncoderParameters(1);
                quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Min(100, Math.Max(1, compression.JpegQuality)));
                page.Bitmap.Save(stream, ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid), quality);
            }
            else if (page.ColorType == ImageColorTypeEnum.ICT_Color)
            {
                page.Bitmap.Save(stream, ImageFormat.Png);
            }
            else
            {
                using (Bitmap indexed = Indexed(page.Bitmap, page.ColorType == ImageColorTypeEnum.ICT_BlackWhite))
                {
                    indexed.Save(stream, ImageFormat.Png);
                }
            }
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        /// <summary>
        /// A 1-bit (threshold at mid-gray) or 8-bit gray copy of a 24-bit bitmap.
        /// </summary>
        internal static Bitmap Indexed(Bitmap source, bool blackWhite)
        {
            int width = source.Width, height = source.Height;
            Bitmap target = new Bitmap(width, height, blackWhite ? PixelFormat.Format1bppIndexed : PixelFormat.Format8bppIndexed);
            target.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            ColorPalette palette = target.Palette;
            for (int i = 0; i < palette.Entries.Length; i++)
            {
                int level = blackWhite ? i * 255 : i;
                palette.Entries[i] = Color.FromArgb(level, level, level);
            }
            target.Palette = palette;
            BitmapData from = source.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData to = target.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, target.PixelFormat);
            byte[] rgb = new byte[width * 3];
            byte[] row = new byte[to.Stride];
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(from.Scan0 + y * from.Stride, rgb, 0, rgb.Length);
                Array.Clear(row, 0, row.Length);
                for (int x = 0; x < width; x++)
                {
                    int gray = (rgb[3 * x] * 114 + rgb[3 * x + 1] * 587 + rgb[3 * x + 2] * 299) / 1000;
                    if (!blackWhite)
                    {
                        row[x] = (byte)gray;
                    }
                    else if (gray >= 128)
                    {
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                Marshal.Copy(row, 0, to.Scan0 + y * to.Stride, row.Length);
            }
            source.UnlockBits(from);
            target.UnlockBits(to);
            return target;
        }

        /// <summary>
        /// Every font asked for is DejaVu Sans (Debian's fonts-dejavu-core).
        /// </summary>
        private class FileFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo("DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
            }
        }
    }
}
