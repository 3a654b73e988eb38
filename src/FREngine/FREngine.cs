/*
 * Declares the managed view of the OCR engine's COM type library: value enums for picture
 * compression and export formats, and the interfaces through which engine objects are called.
 * Every type carries TypeIdentifier, so the runtime treats it as equivalent to the library type
 * with the same scope GUID and name, or the same interface GUID, without a separate interop
 * assembly. IEngine creates parameter and document objects, IFRDocument takes images, processes
 * them and exports the result, and IImageSource hands out IFileAdapter entries one at a time.
 * These ComImport methods are not PreserveSig, so a failing HRESULT surfaces as an exception and
 * the declared return value is the method's retval.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each value is a distinct power of two (1, 2, 4, 8), so each occupies its own bit; the
    /// numbers must stay equal to the type library's, since an enum crosses COM as its integer
    /// value.
    /// </summary>
    [TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.BwPictureFormatsEnum")]
    public enum BwPictureFormatsEnum
    {
        BWPF_CCITT4 = 1,
        BWPF_JBIG2 = 2,
        BWPF_JBIG2Lossless = 4,
        BWPF_Auto = 8
    }

    /// <summary>
    /// Same bit layout as the gray formats: 1, 2, 4, 8, then 0x10 = 16 and 0x20 = 32, one bit per
    /// value.
    /// </summary>
    [TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.ColorPictureFormatsEnum")]
    public enum ColorPictureFormatsEnum
    {
        CPF_Jpeg = 1,
        CPF_Zip = 2,
        CPF_LZW = 4,
        CPF_J2K = 8,
        CPF_Png = 0x10,
        CPF_Auto = 0x20
    }

    /// <summary>
    /// Sequential codes 0 through 15, passed as the Format argument of Export and ExportPages;
    /// renumbering a member changes which format the engine is asked for.
    /// </summary>
    [TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.FileExportFormatEnum")]
    public enum FileExportFormatEnum
    {
        FEF_RTF = 0,
        FEF_HTMLVersion10Defaults = 1,
        FEF_HTMLUnicodeDefaults = 2,
        FEF_XLS = 3,
        FEF_PDF = 4,
        FEF_TextVersion10Defaults = 5,
        FEF_TextUnicodeDefaults = 6,
        FEF_XML = 7,
        FEF_DOCX = 8,
        FEF_XLSX = 9,
        FEF_PPTX = 10,
        FEF_ALTO = 11,
        FEF_EPUB = 12,
        FEF_FB2 = 13,
        FEF_ODT = 14,
        FEF_XPS = 15
    }

    [TypeIdentifier("11000000-0000-1056-976E-008048D53AE3", "FREngine.GrayPictureFormatsEnum")]
    public enum GrayPictureFormatsEnum
    {
        GPF_Jpeg = 1,
        GPF_Zip = 2,
        GPF_LZW = 4,
        GPF_J2K = 8,
        GPF_Png = 0x10,
        GPF_Auto = 0x20
    }

    /// <summary>
    /// The DispId values identify each member when it is called through IDispatch; the returned
    /// engine objects arrive as COM interface pointers wrapped in runtime callable wrappers.
    /// </summary>
    [ComImport, Guid("11001000-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IEngine
    {
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DocumentProcessingParams CreateDocumentProcessingParams();
        [DispId(0x16)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PrepareImageMode CreatePrepareImageMode();
        [DispId(0x20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        StringsCollection CreateStringsCollection();
        [DispId(0x25)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PDFExportParams CreatePDFExportParams();
        [DispId(0x27)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TextExportParams CreateTextExportParams();
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LanguageDatabase CreateLanguageDatabase();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x34)]
        FRDocument CreateFRDocument();
        [DispId(0x43)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ImageDocument OpenImageFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.Interface)] PrepareImageMode PrepareMode, [In, MarshalAs(UnmanagedType.Interface)] IImagePasswordCallback PasswordCallback, [MarshalAs(UnmanagedType.Interface), In] DocumentInfo DocumentInfo);
        [DispId(0x61)]
        void LoadPredefinedProfile([MarshalAs(UnmanagedType.BStr), In] string ProfileName);
    }

    /// <summary>
    /// Current is marshalled as a VARIANT (UnmanagedType.Struct on an object) and arrives as a
    /// boxed managed value; MoveNext and Current are separate COM calls.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("110010FF-0000-1056-976E-008048D53AE3")]
    public interface IEnumerator
    {
        object Current
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(2)]
        bool MoveNext();
    }

    [TypeIdentifier, Guid("11001080-0000-1056-976E-008048D53AE3"), ComImport]
    public interface IFRDocument
    {
        [DispId(2)]
        void Process([MarshalAs(UnmanagedType.Interface), In, Optional] DocumentProcessingParams DocumentProcessingParams);
        [DispId(12)]
        void Export([MarshalAs(UnmanagedType.BStr), In] string ExportFileName, [In] FileExportFormatEnum Format, [MarshalAs(UnmanagedType.IUnknown), In] object ExportParams);
        /// <summary>
        /// Besides writing the export, ExportPages hands back two string collections through out
        /// parameters; PageIndices may be omitted.
        /// </summary>
        [DispId(13)]
        void ExportPages([MarshalAs(UnmanagedType.BStr), In] string ExportFileName, [In] FileExportFormatEnum Format, [MarshalAs(UnmanagedType.IUnknown), In] object ExportParams, [MarshalAs(UnmanagedType.Interface), In, Optional] IntsCollection PageIndices, [MarshalAs(UnmanagedType.Interface), Optional] out StringsCollection AdditionalFiles, [Optional, MarshalAs(UnmanagedType.Interface)] out StringsCollection AdditionalDirectories);
        [DispId(14)]
        void AddImageFile([MarshalAs(UnmanagedType.BStr), In] string ImageFileName, [MarshalAs(UnmanagedType.Interface), In, Optional] PrepareImageMode PrepareMode, [Optional, MarshalAs(UnmanagedType.Interface), In] IntsCollection PageIndices);
        [DispId(17)]
        void AddImageDocument([MarshalAs(UnmanagedType.Interface), In] ImageDocument ImageDocument);
        FRPages Pages
        {
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0x1b)]
        void Close();
    }

    /// <summary>
    /// Declared IUnknown-only, so calls go through the vtable in declaration order; reordering
    /// these methods would make each call reach a different native method.
    /// </summary>
    [ComImport, Guid("110010E3-0000-1056-976E-008048D53AE3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface IFileAdapter
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPassword();
        [return: MarshalAs(UnmanagedType.Interface)]
        IntsCollection GetPagesToProcess();
    }

    [TypeIdentifier, Guid("11001024-0000-1056-976E-008048D53AE3"), ComImport]
    public interface IImage
    {
        [DispId(10)]
        void WriteToFile([MarshalAs(UnmanagedType.BStr), In] string FileName, [In] ImageFileFormatEnum Format, [MarshalAs(UnmanagedType.Interface), Optional, In] ImageModification Modification, [MarshalAs(UnmanagedType.IUnknown), Optional, In] object ExtendedParams);
    }

    /// <summary>
    /// Also IUnknown-only, so the order GetNextImageFile then IsEmpty fixes their vtable slots.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("110010E2-0000-1056-976E-008048D53AE3"), TypeIdentifier, ComImport]
    public interface IImageSource
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IFileAdapter GetNextImageFile();
        bool IsEmpty();
    }
}
