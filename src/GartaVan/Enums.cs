using System;
using System.Runtime.InteropServices;

namespace GartaVan
{
    /// <summary>
    /// The combined format of jpeg2000 jpeg pdf etc .
    /// </summary>
    public enum FILE_FORMAT
    {
        /// <summary>
        /// Members have no explicit values, so each one's number is its position; the setting
        /// records store this as wFileFormat, so new formats go at the end and none may be
        /// reordered.
        /// </summary>
        BMP,
        JPEG,
        JPEG2K,
        PDF,
        PDFMP,
        TIFF,
        TIFFMP,
        /// <summary>
        /// FASTJPEG was added last and so takes the next value after TIFFMP; inserting a format
        /// before it would shift its stored number.
        /// </summary>
        FASTJPEG 
    }

    /// <summary>
    /// Tabs of the file format tab control.
    /// </summary>
    public enum FILEFORMAT_TAB
    {
        /// <summary>
        /// These tab positions line up with only three of the FILE_FORMAT families, so a tab index
        /// cannot be used as a FILE_FORMAT value directly.
        /// </summary>
        JPEG,
        PDF,
        TIFF
    }

    /// <summary>
    /// Buttons status.
    /// </summary>
    public enum BTNSTATUS
    {
        BTNSTATUS_NONE ,
        BTNSTATUS_SHOW,
        BTNSTATUS_SCAN,
        BTNSTATUS_SHOW_FOR_CONTROL_PANEL
    }

    /// <summary>
    /// Scan Mode ( normal , book, CardScan and soft duplex )
    /// </summary>
    public enum SCAN_MODE
    {
        /// <summary>
        /// Values 0 to 3 follow declaration order and are carried in GALROTEC_APScanArgument.nScanMode
        /// as a short.
        /// </summary>
        NORMAL_SCAN,
        BOOK_SCAN,
        CARD_SCAN,
        SOFT_DUPLEX_SCAN
    }

    /// <summary>
    /// Scan source index.
    /// </summary>
    public enum SCAN_SOURCE_INDEX
    {
        /// <summary>
        /// Flatbed is 0, single-sided feeder 1 and double-sided feeder 2; the numbers come from the
        /// order of the members.
        /// </summary>
        ScanSource_Flatbed,
        ScanSource_ADF_SINGLE,
        ScanSource_ADF_DOUBLE
    }

    /// <summary>
    /// Fields of the status block.
    /// </summary>
    public enum STATUSBLOCK
    {
        SCANMODE,
        PROGRESS,
        FILENAME,
        FILEFORMAT
    };

    /// <summary>
    /// The wrapper holds a single 16-bit value, so it has the same size as a plain short when laid
    /// out inside another struct.
    /// </summary>
    public struct TW_INT16
    {
        public short value;
    };

    /// <summary>
    /// The string is a managed reference with no MarshalAs size, so this wrapper does not reserve
    /// 32 characters inline.
    /// </summary>
    public struct TW_STR32
    {
        public string value;
    };

    /// <summary>
    /// The record carries a raw DIB pointer next to a managed Bitmap; the struct itself frees
    /// neither, so whoever fills it must release both.
    /// </summary>
    public struct PostScanThreadParam
    {
        public IntPtr dibImage;
        public System.Drawing.Bitmap image;
        public string saveFilePath;
    }
        
    internal enum FIO_FMT
    {
        /// <summary>
        /// These values are explicit and not in order, so TIF is 0 while BMP is 2; the numbers must
        /// match whatever reads them, not the order of the names.
        /// </summary>
        FIO_FMT_BMP= 0x00000002,
        FIO_FMT_TIF = 0x00000000,
        FIO_FMT_JPG = 0x00000004,
        /// <summary>
        /// The PDF value is not a power of two, unlike the JPG, IPP JPEG2000 and IPP PNG values, so
        /// these codes cannot be combined as flags.
        /// </summary>
        FIO_FMT_PDF = 0x00000075,
        FIO_FMT_IPP_JPG = 0x00000008,
        FIO_FMT_IPP_JPEG2000 = 0x00000010,
        FIO_FMT_IPP_PNG = 0x00000020
    };

    internal enum FIO_ATTR
    {
        /// <summary>
        /// Each attribute is picked by its number, and 0 selects the file format itself.
        /// </summary>
        FIO_ATTR_FILE_FMT = 0x00000000,
        FIO_ATTR_JPEG_COMPRESS_QUANT = 0x00000001,
        FIO_ATTR_TIFF_COMPRESS_FMT = 0x00000002,
        FIO_ATTR_TIFF_FRAMESCOUNT = 0x00000003,
        FIO_ATTR_JPEG_MODE = 0x00000004,      // Indicate JPEG baseline or progressive output
        FIO_ATTR_JPEG2K_COMPRESS_MODE = 0x00000005,
        FIO_ATTR_JPEG2K_COMPRESS_QUANT = 0x00000006
    };

    internal enum FIO_COMPRESSION
    {
        /// <summary>
        /// The values run 0 to 12 in steps of one and select a single scheme; they are not flags.
        /// </summary>
        FIO_COMPRESSION_NONE = 0x00000000,
        FIO_COMPRESSION_PACKBITS = 0x00000001,
        FIO_COMPRESSION_GROUP31D = 0x00000002,
        FIO_COMPRESSION_GROUP31DEOL = 0x00000003,
        FIO_COMPRESSION_GROUP32D = 0x00000004,
        FIO_COMPRESSION_GROUP4 = 0x00000005,
        FIO_COMPRESSION_JPEG = 0x00000006,
        FIO_COMPRESSION_LZW = 0x00000007,
        FIO_COMPRESSION_JBIG = 0x00000008,
        FIO_COMPRESSION_PNG = 0x00000009,
        FIO_COMPRESSION_RLE4 = 0x0000000A,
        FIO_COMPRESSION_RLE8 = 0x0000000B,
        FIO_COMPRESSION_BITFIELDS = 0x0000000C
    };

    /// <summary>
    /// Scan arguments passed to the application.
    /// </summary>
    [Serializable]
    public struct GALROTEC_APScanArgument
    {
        /// <summary>
        /// Every field is a fixed-size short or a fixed-length array, which keeps the record a
        /// fixed size when marshalled.
        /// </summary>
        public short nScanMode;
        public short nAutoScanMode;
        public short nFileFormat;
        public short nBtnScanStatus;

        /// <summary>
        /// Setting path.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] sBtnScanSetting;

        /// <summary>
        /// Flag to record barcode
        /// </summary>
        public short bGetBarCodeFrame;

        /// <summary>
        /// This field still takes up two bytes, so it has to stay in place to keep nSuffix and the
        /// fields after it at their offsets.
        /// </summary>
        public short notavailable;


        public short nSuffix;

        public short bScanIsMultiPage;

        /// <summary>
        /// Changing this reserved length changes the size of the whole record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 47)]
        public short[] nReserved;
    }

    /// <summary>
    /// (only for control panel)
    /// </summary>
    internal struct GALROTEC_MultiDataStream {
        /// <summary>
        /// This field holds one MULTIDATASTREAM value, even though that enum is built from separate
        /// bit flags.
        /// </summary>
        public MULTIDATASTREAM wSelectedScanTypeofMultiDataStream;
        /// <summary>
        /// The field is private and has no access modifier, so no code outside this struct can read
        /// or write it.
        /// </summary>
        TW_INT16 nNumofMultiDataStream; 
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
        public short[] nReserved;
    }

    /// <summary>
    /// Data stream flags.
    /// </summary>
    public enum MULTIDATASTREAM
    {
        /// <summary>
        /// Each value is a separate bit, so front and back sides in colour, grey and
        /// black-and-white can be combined; the low three bits are front and the next three are
        /// back.
        /// </summary>
        COLOR_FRONT = 0x0001,
        GRAY_FRONT = 0x0002,
        BW_FRONT = 0x0004,
        COLOR_BACK = 0x0008,
        GRAY_BACK = 0x0010,
        /// <summary>
        /// All six flags together give 0x003F, and that result fits in the ushort field
        /// SD_MultiDataStream.wAllSelectedScanType.
        /// </summary>
        BW_BACK = 0x0020
    }

    #region DI enum

    /// <summary>
    /// Onetouch Scan user interface button function.
    /// </summary>
    public enum FunctionTypes
    {
        /// <summary>
        /// Members take values 0 to 6 in order, and the button setting records keep this value as
        /// wFunction.
        /// </summary>
        ScanTo,
        Copy,
        Email,
        OCR,
        IDCardIdentify,
        CardScan,
        /// <summary>
        /// SD_ButtonSetting keeps one sub-record per function; MultiDataStream uses
        /// stMultiDataStream.
        /// </summary>
        MultiDataStream
    }

    /// <summary>
    /// Barcode function type.
    /// </summary>
    public enum BARCODE_FUNCTION_TYPE
    {
        None,
        SaveAsFileName,
        /// <summary>
        /// The member name is spelled this way in code and has to be matched exactly wherever it is
        /// used.
        /// </summary>
        SaveAsFileNameAndMulitipages,
        SaveAsDirectory
    }

    /// <summary>
    /// Save filename format.
    /// </summary>
    public enum FILENAMINGMETHOD
    {
        /// <summary>
        /// SEQUENTIAL is 0, which makes it the value an all-zero setting falls back to.
        /// </summary>
        SEQUENTIAL,
        DATESUFFIX,
        TEXTSUFFIX,
        BARCODE
    }

    /// <summary>
    /// File name seperator.
    /// </summary>
    public enum FILENAMINGSEPARATOR
    {
        DASH,
        PERIOD,
        SPACE,
        UNDERSCORE,
        /// <summary>
        /// NOTHING is the last member and so takes value 4.
        /// </summary>
        NOTHING,
    }

    /// <summary>
    /// hardware chip.
    /// </summary>
    public enum CHIP_TYPE
    {
        /// <summary>
        /// The values are given explicitly, so adding a chip will not renumber the existing ones.
        /// </summary>
        ScannerChipUnknown = 0,
        ScannerChipGL3466 = 1,
    }

    /// <summary>
    /// Scan type.
    /// </summary>
    public enum SCAN_TYPE
    {
        /// <summary>
        /// NONE is 0; the MPTO forms come after the plain, repeat, auto and book forms, so
        /// reordering any of them changes stored numbers.
        /// </summary>
        NONE,
        REPEAT,
        AUTO,
        BOOK_MANUAL,
        BOOK_REPEAT,
        BOOK_AUTO,
        NORMAL_MPTO,
        SWDUPLEX_MPTO,
        CARD_MPTO,
        SWDUPLEX,
        NORMAL,
    };

    /// <summary>
    /// Book scan mode.
    /// </summary>
    public enum BOOK_SCAN_MODE
    {
        LEFT_HAND,
        RIGHT_HAND,
        UPWARD
    }

    /// <summary>
    /// Booksacn side.
    /// </summary>
    public enum BOOK_SCAN_SIDE
    {
        /// <summary>
        /// NOT is 0 and comes before LEFT and RIGHT.
        /// </summary>
        NOT,
        LEFT,
        RIGHT
    }

    public enum OCR_FILEFORMAT
    {
        /// <summary>
        /// These values follow declaration order and are separate from FILE_FORMAT; OCR PDF and
        /// image PDF have different numbers.
        /// </summary>
        DOCX,
        PDF,
        PPTX,
        RTF,
        TXT,
        XLS,
        XLSX,
        XML
    }

    public enum OCR_LANGUAGES
    {
        /// <summary>
        /// Members are numbered in declaration order from 0, and SD_OCRSetting.nLanguage stores
        /// that number as an int. Insert or remove a member and every stored language index shifts.
        /// </summary>
        Abkhaz,

        Adyghe,

        Afrikaans,

        Agul,

        Albanian,

        Altaic,

        Arabic,

        ArmenianEastern,

        ArmenianGrabar,

        ArmenianWestern,

        Awar,

        Aymara,

        AzeriCyrillic,

        AzeriLatin,

        Bashkir,

        /// <summary>
        /// Non-language entries such as programming languages, Digits, CMC7 and E13B share this
        /// numbering, so they count as index positions too.
        /// </summary>
        Basic,

        Basque,

        Belarusian,

        Bemba,

        Blackfoot,

        Breton,

        Bugotu,

        Bulgarian,

        Buryat,

        Cplusplus,

        Catalan,

        Chamorro,

        Chechen,

        Chemistry,

        ChinesePRC,

        ChineseTaiwan,

        Chukcha,

        Chuvash,

        CMC7,

        Cobol,

        Corsican,

        CrimeanTatar,

        Croatian,

        Crow,

        Czech,

        Danish,

        Dargwa,

        Digits,

        Dungan,

        Dutch,

        DutchBelgian,

        E13B,

        English,

        EskimoCyrillic,

        EskimoLatin,

        Esperanto,

        Estonian,

        Even,

        Evenki,

        Faeroese,

        Fijian,

        Finnish,

        Fortran,

        French,

        Frisian,

        Friulian,

        GaelicScottish,

        Gagauz,

        Galician,

        Ganda,

        German,

        GermanNewSpelling,

        GermanLuxembourg,

        Greek,

        Guarani,

        Hani,

        Hausa,

        Hawaiian,

        Hebrew,

        Hungarian,

        Icelandic,

        Ido,

        Indonesian,

        Ingush,

        Interlingua,

        Irish,

        Italian,

        Japanese,

        Java,

        Kabardian,

        Kalmyk,

        KarachayBalkar,

        Karakalpak,

        Kasub,

        Kawa,

        Kazakh,

        Khakas,

        Khanty,

        Kikuyu,

        Kirgiz,

        Kongo,

        Korean,

        KoreanHangul,

        Koryak,

        Kpelle,

        Kumyk,

        Kurdish,

        Lak,

        Lappish,

        Latin,

        Latvian,

        LatvianGothic,

        Lezgin,

        Lithuanian,

        Luba,

        Macedonian,

        Malagasy,

        Malay,

        Malinke,

        Maltese,

        Mansi,

        Maori,

        Mari,

        Maya,

        Miao,

        Minankabaw,

        Mohawk,

        Mongol,

        Mordvin,

        Nahuatl,

        Nenets,

        Nivkh,

        Nogay,

        Norwegian,

        NorwegianBokmal,

        NorwegianNynorsk,

        Nyanja,

        Occidental,

        Ojibway,

        OldEnglish,

        OldFrench,

        OldGerman,

        OldItalian,

        OldSlavonic,

        OldSpanish,

        Ossetic,

        Papiamento,

        Pascal,

        PidginEnglish,

        Polish,

        PortugueseBrazilian,

        PortugueseStandard,

        Provencal,

        Quechua,

        RhaetoRomanic,

        Romanian,

        RomanianMoldavia,

        Romany,

        Ruanda,

        Rundi,

        RussianOldSpelling,

        /// <summary>
        /// Russian comes after RussianOldSpelling rather than ahead of it, so the order is not
        /// strictly alphabetical; keep it as it is.
        /// </summary>
        Russian,

        RussianWithAccent,

        Samoan,

        Selkup,

        SerbianCyrillic,

        SerbianLatin,

        Shona,

        Sioux,

        Slovak,

        Slovenian,

        Somali,

        Sorbian,

        Sotho,

        Spanish,

        Sunda,

        Swahili,

        Swazi,

        Swedish,

        Tabassaran,

        Tagalog,

        Tahitian,

        Tajik,

        Tatar,

        Thai,

        Tinpo,

        Tongan,

        Tswana,

        Tun,

        Turkish,

        Turkmen,

        TurkmenLatin,

        Tuvin,

        Udmurt,

        UighurCyrillic,

        UighurLatin,

        Ukrainian,

        UzbekCyrillic,

        UzbekLatin,

        Vietnamese,

        Visayan,

        Welsh,

        Wolof,

        Xhosa,

        Yakut,

        Yiddish,

        Zapotec,

        Zulu
    }

    public enum OCR_PROFILE_TYPE
    {
        /// <summary>
        /// DOCUMENT is 0 and BARCODE is 1.
        /// </summary>
        DOCUMENT,
        BARCODE
    }

    /// <summary>
    /// File type for cloud.ENUM don't same with FILEFORMAT_TAB 
    /// </summary>
    public enum CLOUD_TYPE
    {
        /// <summary>
        /// These values follow declaration order and do not line up with FILEFORMAT_TAB even where
        /// the counts match.
        /// </summary>
        DROPBOX,
        GOOGLEDRIVE,
        ONEDRIVE
    }

    /// <summary>
    /// Settings for Scan to,Copy,Email,OCR and ID card
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack=2)]
    public struct SD_ButtonSetting
    {

        /// <summary>
        /// The layout begins with a 16-bit button number and then a 128-byte label.
        /// </summary>
        public ushort wButton;

        /// <summary>
        /// Label for the software key
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szLabel;

        /// <summary>
        /// Function name.
        /// </summary>
        public ushort wFunction;

        public SD_ScanToSetting stScantoSetting;
        public SD_CopySetting stCopySetting;
        public SD_EmailSetting stEmailSetting;
        public SD_OCRSetting stOCRSetting;
        public SD_IDCardIdentifySetting stIDCardIdentifySetting;
        public SD_CardScanSetting stCardScanSetting;
        /// <summary>
        /// This 32-bit field sits between the card and multi-stream records; moving it shifts
        /// stMultiDataStream.
        /// </summary>
        public uint dwModeCode;
        public SD_MultiDataStream stMultiDataStream;

    };

    /// <summary>
    /// No CharSet is set, so the char[] arrays marshal under the default ANSI setting, and each
    /// ByValArray size counts characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential , Pack=2)]
    public struct SD_CardScanSetting
    {

        /// <summary>
        /// File save path.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;

        /// <summary>
        /// Prefix name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;

        /// <summary>
        /// Enable auto file suffix.
        /// </summary>
        public bool bAutoFileSuffix;

        /// <summary>
        /// file start number (Suffix number).
        /// </summary>
        public int nStartNumber;

        /// <summary>
        /// File format
        /// </summary>
        public ushort wFileFormat;

        /// <summary>
        /// Save file mode, One file (true) / per pages (false).
        /// </summary>
        public bool bSaveasOneFile;

        /// <summary>
        /// Enable sending file to application.
        /// </summary>
        public bool bSendtoApplication;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;

        public bool bCombineImg;
        /// <summary>
        /// The ushort here follows a four-byte bool, and Pack=2 leaves no padding between them.
        /// </summary>
        public ushort wCombineDirection;
        public bool bRetainEvenPages;

        /// <summary>
        /// This reserved tail is shorter than the 26 bytes in the Copy, Email and ScanTo records
        /// because bRetainEvenPages comes before it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public byte[] cReserved;
    }

    [StructLayout(LayoutKind.Sequential , Pack=2)]
    public struct SD_CopySetting
    {

        /// <summary>
        /// Printer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szPrinterPortName;

        /// <summary>
        /// Print copies.
        /// </summary>
        public ushort wCopies;

        /// <summary>
        /// Print resume ratio.
        /// </summary>
        public ushort wScaling;

        /// <summary>
        /// Fit to page.
        /// </summary>
        public bool bFittoPage;

        /// <summary>
        /// Center Horizontal.
        /// </summary>
        public bool bCenterH;

        /// <summary>
        /// Center Vertical.
        /// </summary>
        public bool bCenterV;

        /// <summary>
        /// Display printer dialog when scaning ends.
        /// </summary>
        public bool bShowPrinterDlg;

        /// <summary>
        /// These two fields come before the reserved tail; new fields have to use reserved bytes to
        /// keep the record size the same.
        /// </summary>
        public bool bCombineImg;
        public ushort wCombineDirection;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] cReserved;

    };


    [StructLayout(LayoutKind.Sequential , Pack=2)]
    public struct SD_EmailSetting
    {

        /// <summary>
        /// File save path.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;

        /// <summary>
        /// Prefix name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;

        /// <summary>
        /// Enable auto file suffix.
        /// </summary>
        public bool bAutoFileSuffix;

        /// <summary>
        /// file start number (Suffix number).
        /// </summary>
        public int nStartNumber;

        /// <summary>
        /// File format.
        /// </summary>
        public ushort wFileFormat;

        /// <summary>
        /// Save file mode, One file (true) / per pages (false).
        /// </summary>
        public bool bSaveasOneFile;

        /// <summary>
        /// Enable sending file to application.
        /// </summary>
        public bool bSendtoApplication;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;

        public bool bCombineImg;
        public ushort wCombineDirection;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] cReserved;
    };


    [StructLayout(LayoutKind.Sequential,Pack=2)]
    public struct SD_IDCardIdentifySetting
    {

        /// <summary>
        /// File save path.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;

        /// <summary>
        /// Prefix name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;

        /// <summary>
        /// Enable auto file suffix.
        /// </summary>
        public bool bAutoFileSuffix;

        /// <summary>
        /// file start number (Suffix number).
        /// </summary>
        public int nStartNumber;

        /// <summary>
        /// File format.
        /// </summary>
        public ushort wFileFormat;

        /// <summary>
        /// Save file mode, One file (true) / per pages (false).
        /// </summary>
        public bool bSaveasOneFile;

        /// <summary>
        /// Enable sending file to application.
        /// </summary>
        public bool bSendtoApplication;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;

        /// <summary>
        /// This record reserves sixteen ushorts rather than a byte tail, because it has no combine
        /// fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] wReserved;

    };


    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_MultiDataStream
    {
        /// <summary>
        /// With no MarshalAs, this bool marshals as four bytes, and the one-byte field after it is
        /// followed by a ushort on a two-byte boundary.
        /// </summary>
        public bool bIsMultiDataStream;  
        public byte cCurrScanTypeOfMultiDataStream;
        public ushort wAllSelectedScanType;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public ushort[] nReserved;
    }

    [StructLayout(LayoutKind.Sequential , Pack=2)]
    public struct SD_OCRSetting
    {

        /// <summary>
        /// File save path.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;

        /// <summary>
        /// Prefix name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;

        /// <summary>
        /// Enable auto file suffix.
        /// </summary>
        public bool bAutoFileSuffix;

        /// <summary>
        /// file start number (Suffix number).
        /// </summary>
        public int nStartNumber;

        /// <summary>
        /// File format.
        /// </summary>
        public ushort wFileFormat;

        /// <summary>
        /// Recognize language.
        /// </summary>
        public int nLanguage;

        /// <summary>
        /// Save file mode, One file (true) / per pages (false).
        /// </summary>
        public bool bSaveasOneFile;

        /// <summary>
        /// Enable sending file to application.
        /// </summary>
        public bool bSendtoApplication;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;

        /// <summary>
        /// Use Unicode
        /// </summary>
        public bool bUnicode;

        /// <summary>
        /// Enable PDF single text.
        /// </summary>
        public bool bPDFSingle;

        /// <summary>
        /// Enable Auto rotation for text.
        /// </summary>
        public bool bAutoOrientation;

        /// <summary>
        /// Save scanner image.
        /// </summary>
        public bool bSaveOCRImage;

        /// <summary>
        /// The extension buffer holds four characters with no room kept for a terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] cOCRImgExt;

        /// <summary>
        /// This field takes a PDF export mode value as a ushort; PDFExportModeEnum values 0 to 4
        /// fit in it.
        /// </summary>
        public ushort wPDFExportMode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ushort[] wReserved;
    };


    [StructLayout(LayoutKind.Sequential,Pack=2)]
    public struct SD_ScanToSetting
    {

        /// <summary>
        /// File save path.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;

        /// <summary>
        /// Prefix name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;

        /// <summary>
        /// Enable auto file suffix.
        /// </summary>
        public bool bAutoFileSuffix;

        /// <summary>
        /// file start number (Suffix number).
        /// </summary>
        public int nStartNumber;

        /// <summary>
        /// File format.
        /// </summary>
        public ushort wFileFormat;

        /// <summary>
        /// Save file mode, One file (true) / per pages (false).
        /// </summary>
        public bool bSaveasOneFile;

        /// <summary>
        /// Enable sending file to application.
        /// </summary>
        public bool bSendtoApplication;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;

        public bool bCombineImg;
        public ushort wCombineDirection;

        /// <summary>
        /// This tail is named nReserved but is a byte array of the same 26-byte length used in Copy
        /// and Email.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] nReserved;
    };

    [StructLayout(LayoutKind.Sequential,Pack=2)]
    public struct SD_SettingHeader
    {
      /// <summary>
      /// The header is packed to two bytes: 64 characters, a 16-bit version, 512 characters, then
      /// three reserved ushorts.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
      public char[] szCompany;
      public ushort wVersion;

      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
      public char[] szDescription;

      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
      public ushort[] wReserved;
    };

    /// <summary>
    /// Advanced scan option.
    /// </summary>
    public enum SCANADVANCED
    {
            /// <summary>
            /// Values are explicit, from 0 to 4.
            /// </summary>
            NONE = 0,
            AUTOPAPERDETECTION = 1,
            REPEAT = 2,
            HALLSENSORDETECTION = 3,
            AUTOCOVERDETECTION = 4
    }

    /// <summary>
    /// Repeat scan interval: INDEX_1 is 1 sec, then 2, 3, 4, 5, 10, 15, 20 and 30 sec.
    /// </summary>
    public enum REPEATSCAN
    {
        INDEX_1 = 0,
        INDEX_2 = 1,
        INDEX_3 = 2,
        INDEX_4 = 3,
        INDEX_5 = 4,
        INDEX_10 = 5,
        INDEX_15 = 6,
        INDEX_20 = 7,
        INDEX_30 = 8
    }

    /// <summary>
    /// Timer action.Start,Stop or Reset.
    /// </summary>
    public enum Timer_Action
    {
        START,
        STOP,
        RESET
    }

    #endregion
}
