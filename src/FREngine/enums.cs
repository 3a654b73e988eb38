/*
 * Declares enumerations whose integer values are meant to match those of an external type library.
 * Each enum is tagged with TypeIdentifierAttribute, which lets the runtime treat it as equivalent
 * to a type with the same scope and name. Because values cross that boundary as plain integers,
 * renaming a member is harmless but renumbering one changes what the other side receives.
 */
using System.Runtime.InteropServices;

namespace FREngine
{
  /// <summary>
  /// The first argument is the scope shared by every enum here, and the second is the full type
  /// name. Type equivalence only holds when both arguments match.
  /// </summary>
  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.ImageColorTypeEnum")]
  public enum ImageColorTypeEnum
  {
    /// <summary>
    /// Zero, so a default-initialized value reads as black and white.
    /// </summary>
    ICT_BlackWhite = 0,
    ICT_Gray = 1,
    ICT_Color = 2,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.ImageFileFormatEnum")]
  public enum ImageFileFormatEnum
  {
    /// <summary>
    /// Zero, so an unset format field reads as unknown rather than as a real format.
    /// </summary>
    IFF_UnknownFormat = 0,
    IFF_BmpBwUncompressed = 1,
    IFF_BmpGrayUncompressed = 2,
    IFF_BmpColorUncompressed = 3,
    IFF_DcxBwPackbits = 4,
    IFF_DcxGrayPackbits = 5,
    IFF_DcxColorPackbits = 6,
    IFF_JpegGrayJfif = 7,
    IFF_JpegColorJfif = 8,
    IFF_PcxBwPackbits = 9,
    IFF_PcxGrayPackbits = 10,
    IFF_PcxColorPackbits = 11,
    IFF_PngBwPng = 12,
    IFF_PngGrayPng = 13,
    IFF_PngColorPng = 14,
    IFF_TiffBwUncompressed = 15,
    IFF_TiffBwCcittGroup3 = 16,
    IFF_TiffBwCcittGroup3Fax = 17,
    IFF_TiffBwCcittGroup4 = 18,
    IFF_TiffBwPackbits = 19,
    IFF_TiffGrayUncompressed = 20,
    IFF_TiffGrayPackbits = 21,
    IFF_TiffGrayJpegJfif = 22,
    IFF_TiffColorUncompressed = 23,
    IFF_TiffColorPackbits = 24,
    IFF_TiffColorJpegJfif = 25,
    IFF_TiffGrayABBYYLossless = 26,
    IFF_TiffColorABBYYLossless = 27,
    IFF_Jpeg2kGray = 28,
    IFF_Jpeg2kColor = 29,
    IFF_PDF = 30,
    IFF_TiffBwLZW = 31,
    IFF_TiffGrayLZW = 32,
    IFF_TiffColorLZW = 33,
    IFF_TiffBwZip = 34,
    IFF_TiffGrayZip = 35,
    IFF_TiffColorZip = 36,
    IFF_GifBwLZW = 37,
    IFF_GifGrayLZW = 38,
    IFF_GifColorLZW = 39,
    IFF_DjVuBw = 40,
    IFF_DjVuGray = 41,
    IFF_DjVuColor = 42,
    IFF_JBIG2 = 43,
    IFF_WdpBw = 44,
    IFF_WdpGray = 45,
    IFF_WdpColor = 46,
    IFF_Wic = 47,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.PDFAComplianceModeEnum")]
  public enum PDFAComplianceModeEnum
  {
    /// <summary>
    /// Zero, so the default value requests no PDF/A compliance.
    /// </summary>
    PCM_None = 0,
    PCM_Pdfa_1a = 1,
    PCM_Pdfa_1b = 2,
    PCM_Pdfa_2a = 3,
    PCM_Pdfa_2u = 4,
    PCM_Pdfa_3a = 5,
    PCM_Pdfa_3u = 6,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.PDFExportModeEnum")]
  public enum PDFExportModeEnum
  {
    PEM_TextWithPictures = 0,
    PEM_TextOnImage = 1,
    PEM_ImageOnText = 2,
    PEM_ImageOnly = 3,
    PEM_TextOnly = 4,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.PDFKeyLengthEnum")]
  public enum PDFKeyLengthEnum
  {
    /// <summary>
    /// Numbering starts at 5, not 0, and each value times 8 gives the bit count in its name. For
    /// example, 5 × 8 = 40 and 16 × 8 = 128. As a result, default(PDFKeyLengthEnum) is 0 and
    /// matches no member.
    /// </summary>
    PDFKL_40Bit = 5,
    PDFKL_48Bit = 6,
    PDFKL_56Bit = 7,
    PDFKL_64Bit = 8,
    PDFKL_72Bit = 9,
    PDFKL_80Bit = 10,
    PDFKL_88Bit = 11,
    PDFKL_96Bit = 12,
    PDFKL_104Bit = 13,
    PDFKL_112Bit = 14,
    PDFKL_120Bit = 15,
    PDFKL_128Bit = 16,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.PDFResolutionTypeEnum")]
  public enum PDFResolutionTypeEnum
  {
    PRT_Desired = 0,
    PRT_Exact = 1,
    PRT_Source = 2,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.RotationTypeEnum")]
  public enum RotationTypeEnum
  {
    /// <summary>
    /// Unknown is -1, so default(RotationTypeEnum) is RT_NoRotation rather than unknown.
    /// </summary>
    RT_UnknownRotation = -1,
    RT_NoRotation = 0,
    RT_Clockwise = 1,
    RT_Counterclockwise = 2,
    RT_Upsidedown = 3,
  }

  [TypeIdentifierAttribute("11000000-0000-1056-976E-008048D53AE3", "FREngine.TextEncodingTypeEnum")]
  public enum TextEncodingTypeEnum
  {
    TET_Simple = 0,
    TET_UTF8 = 1,
    TET_UTF16 = 2,
    TET_Auto = 3,
  }
}
