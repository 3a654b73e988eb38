using System.Runtime.InteropServices;

namespace FREngine
{
/// <summary>
/// <para>List of picture formats available for saving bi-tonal image blocks</para>
/// <para>Прямое закодированное имя: 'BwPictureFormatsEnum'</para>
/// </summary>
[TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.BwPictureFormatsEnum")]
public enum BwPictureFormatsEnum
{
/// <summary>
/// <para>Прямое закодированное имя: 'BWPF_CCITT4'</para>
/// </summary>
BWPF_CCITT4 = 1,
/// <summary>
/// <para>Прямое закодированное имя: 'BWPF_JBIG2'</para>
/// </summary>
BWPF_JBIG2 = 2,
/// <summary>
/// <para>Прямое закодированное имя: 'BWPF_JBIG2Lossless'</para>
/// </summary>
BWPF_JBIG2Lossless = 4,
/// <summary>
/// <para>Прямое закодированное имя: 'BWPF_Auto'</para>
/// </summary>
BWPF_Auto = 8,
} // enum BwPictureFormatsEnum
/// <summary>
/// <para>List of picture formats available for saving color image blocks</para>
/// <para>Прямое закодированное имя: 'ColorPictureFormatsEnum'</para>
/// </summary>
[TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.ColorPictureFormatsEnum")]
public enum ColorPictureFormatsEnum
{
/// <summary>
/// <para>Прямое закодированное имя: 'CPF_Jpeg'</para>
/// </summary>
CPF_Jpeg = 1,
/// <summary>
/// <para>Прямое закодированное имя: 'CPF_Zip'</para>
/// </summary>
CPF_Zip = 2,
/// <summary>
/// <para>Прямое закодированное имя: 'CPF_LZW'</para>
/// </summary>
CPF_LZW = 4,
/// <summary>
/// <para>Прямое закодированное имя: 'CPF_J2K'</para>
/// </summary>
CPF_J2K = 8,
/// <summary>
/// <para>Прямое закодированное имя: 'CPF_Png'</para>
/// </summary>
CPF_Png = 16,
/// <summary>
/// <para>Прямое закодированное имя: 'CPF_Auto'</para>
/// </summary>
CPF_Auto = 32,
} // enum ColorPictureFormatsEnum
/// <summary>
/// <para>List of output format export options in FileExport method</para>
/// <para>Прямое закодированное имя: 'FileExportFormatEnum'</para>
/// </summary>
[TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.FileExportFormatEnum")]
public enum FileExportFormatEnum
{
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_RTF'</para>
/// </summary>
FEF_RTF = 0,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_HTMLVersion10Defaults'</para>
/// </summary>
FEF_HTMLVersion10Defaults = 1,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_HTMLUnicodeDefaults'</para>
/// </summary>
FEF_HTMLUnicodeDefaults = 2,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_XLS'</para>
/// </summary>
FEF_XLS = 3,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_PDF'</para>
/// </summary>
FEF_PDF = 4,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_TextVersion10Defaults'</para>
/// </summary>
FEF_TextVersion10Defaults = 5,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_TextUnicodeDefaults'</para>
/// </summary>
FEF_TextUnicodeDefaults = 6,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_XML'</para>
/// </summary>
FEF_XML = 7,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_DOCX'</para>
/// </summary>
FEF_DOCX = 8,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_XLSX'</para>
/// </summary>
FEF_XLSX = 9,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_PPTX'</para>
/// </summary>
FEF_PPTX = 10,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_ALTO'</para>
/// </summary>
FEF_ALTO = 11,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_EPUB'</para>
/// </summary>
FEF_EPUB = 12,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_FB2'</para>
/// </summary>
FEF_FB2 = 13,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_ODT'</para>
/// </summary>
FEF_ODT = 14,
/// <summary>
/// <para>Прямое закодированное имя: 'FEF_XPS'</para>
/// </summary>
FEF_XPS = 15,
} // enum FileExportFormatEnum
/// <summary>
/// <para>List of picture formats available for saving grayscale image blocks</para>
/// <para>Прямое закодированное имя: 'GrayPictureFormatsEnum'</para>
/// </summary>
[TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.GrayPictureFormatsEnum")]
public enum GrayPictureFormatsEnum
{
/// <summary>
/// <para>Прямое закодированное имя: 'GPF_Jpeg'</para>
/// </summary>
GPF_Jpeg = 1,
/// <summary>
/// <para>Прямое закодированное имя: 'GPF_Zip'</para>
/// </summary>
GPF_Zip = 2,
/// <summary>
/// <para>Прямое закодированное имя: 'GPF_LZW'</para>
/// </summary>
GPF_LZW = 4,
/// <summary>
/// <para>Прямое закодированное имя: 'GPF_J2K'</para>
/// </summary>
GPF_J2K = 8,
/// <summary>
/// <para>Прямое закодированное имя: 'GPF_Png'</para>
/// </summary>
GPF_Png = 16,
/// <summary>
/// <para>Прямое закодированное имя: 'GPF_Auto'</para>
/// </summary>
GPF_Auto = 32,
} // enum GrayPictureFormatsEnum
} // FREngine
