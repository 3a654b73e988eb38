// Stand-in for the OCR engine (COM, namespace FREngine) and its loader ABBYY.EngineLoader: the engine
// objects the program calls, as managed classes compiled into the program beside src/FREngine.
// Recognition is handed to Debian's tesseract, barcodes to ZXing.Net; no licence or serial is asked
// for or checked.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace ABBYY
{
    public class EngineLoader : IDisposable
    {
        public EngineLoader()
        {
            Engine = new FREngine.Engine();
        }

        public FREngine.Engine Engine { get; private set; }

        /// <summary>
        /// Nothing native is held, so this may be called any number of times.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace FREngine
{
    public class Engine : IEngine
    {
        internal const string BarcodeProfile = "BarcodeRecognition";

        internal string Profile { get; private set; }

        public void LoadPredefinedProfile(string ProfileName)
        {
            // Only the name is stored and no processing setting changes, whereas loading a
            // predefined profile in the engine sets many recognition and export parameters at
            // once.
            Profile = ProfileName;
        }

        public DocumentProcessingParams CreateDocumentProcessingParams()
        {
            return new DocumentProcessingParams();
        }

        public PrepareImageMode CreatePrepareImageMode()
        {
            return new PrepareImageMode();
        }

        public StringsCollection CreateStringsCollection()
        {
            return new StringsCollection();
        }

        public PDFExportParams CreatePDFExportParams()
        {
            return new PDFExportParams();
        }

        public TextExportParams CreateTextExportParams()
        {
            return new TextExportParams();
        }

        public LanguageDatabase CreateLanguageDatabase()
        {
            return new LanguageDatabase();
        }

        public FRDocument CreateFRDocument()
        {
            return new FRDocument(this);
        }

        /// <summary>
        /// The image document is the first page of the file, read into memory at once.
        /// </summary>
        public ImageDocument OpenImageFile(string FileName, PrepareImageMode PrepareMode = null, IImagePasswordCallback PasswordCallback = null, DocumentInfo DocumentInfo = null)
        {
            // PasswordCallback and DocumentInfo are ignored here, so a password-protected file
            // cannot be opened through the callback as it can with the engine.
            return new ImageDocument(FRPage.Load(FileName, PrepareMode)[0]);
        }

        /// <summary>
        /// Runs a program and returns what it wrote; a non-zero exit becomes an exception with its
        /// error output.
        /// </summary>
        internal static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.StandardOutputEncoding = Encoding.UTF8;
            using (Process process = Process.Start(info))
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + ": " + error.Result.Trim());
                }
                return output;
            }
        }
    }

    public class DocumentProcessingParams
    {
        public DocumentProcessingParams()
        {
            PageProcessingParams = new PageProcessingParams();
        }

        public PageProcessingParams PageProcessingParams { get; private set; }
    }

    public class PageProcessingParams
    {
        public PageProcessingParams()
        {
            RecognizerParams = new RecognizerParams();
        }

        public RecognizerParams RecognizerParams { get; private set; }
    }

    public class RecognizerParams
    {
        public TextLanguage TextLanguage { get; set; }
    }

    public class PrepareImageMode
    {
        public bool CorrectSkew { get; set; }

        public RotationTypeEnum Rotation { get; set; }
    }

    public class TextExportParams
    {
        public TextExportParams()
        {
            EncodingType = TextEncodingTypeEnum.TET_Auto;
        }

        public TextEncodingTypeEnum EncodingType { get; set; }
    }

    public class PDFExportParams
    {
        public PDFExportParams()
        {
            PictureCompressionParams = new PDFPictureCompressionParams();
            PDFFeatures = new PDFFeatures();
        }

        /// <summary>
        /// WritePdf never reads ResolutionType, so each PDF page image keeps its bitmap's own
        /// resolution whatever value is set here.
        /// </summary>
        public PDFResolutionTypeEnum ResolutionType { get; set; }

        public PDFExportModeEnum TextExportMode { get; set; }

        public PDFAComplianceModeEnum PDFAComplianceMode { get; set; }

        public PDFPictureCompressionParams PictureCompressionParams { get; private set; }

        public PDFFeatures PDFFeatures { get; private set; }
    }

    /// <summary>
    /// The formats are the bit values of Color/Gray/BwPictureFormatsEnum, held as int because the
    /// program assigns its short settings to them.
    /// </summary>
    public class PDFPictureCompressionParams
    {
        public PDFPictureCompressionParams()
        {
            ColorPictureFormats = (int)ColorPictureFormatsEnum.CPF_Auto;
            GrayPictureFormats = (int)GrayPictureFormatsEnum.GPF_Auto;
            BwPictureFormats = (int)BwPictureFormatsEnum.BWPF_Auto;
            JpegQuality = 75;
        }

        public int ColorPictureFormats { get; set; }

        public int GrayPictureFormats { get; set; }

        /// <summary>
        /// DocumentWriter never reads this value, so a black-and-white page is always written as
        /// lossless 1-bit PNG, unlike the engine, which honours the chosen black-and-white format.
        /// </summary>
        public int BwPictureFormats { get; set; }

        public int JpegQuality { get; set; }
    }

    public class PDFFeatures
    {
        public PDFFeatures()
        {
            EncryptionInfo = new PDFEncryptionInfo();
        }

        public PDFEncryptionInfo EncryptionInfo { get; private set; }
    }

    public class PDFEncryptionInfo
    {
        public PDFKeyLengthEnum KeyLength { get; set; }

        public bool IsEncryptionRequested { get; set; }

        public string UserPassword { get; set; }
    }

    public class StringsCollection : List<string>
    {
    }

    public class IntsCollection : List<int>
    {
    }

    public interface IImagePasswordCallback
    {
    }

    public class DocumentInfo
    {
    }

    public class ImageModification
    {
    }

    /// <summary>
    /// The tesseract languages of one recognition, e.g. "chi_sim+eng".
    /// </summary>
    public class TextLanguage
    {
        internal TextLanguage(string codes)
        {
            Codes = codes;
        }

        internal string Codes { get; private set; }
    }

    public class LanguageDatabase
    {
        // The program's language names (OCR_LANGUAGES) that tesseract has a model for; any other
        // name, and any model that is not installed, is read as English.
        private const string Map = "Afrikaans:afr Albanian:sqi Arabic:ara ArmenianEastern:hye ArmenianGrabar:hye "
            + "ArmenianWestern:hye AzeriCyrillic:aze_cyrl AzeriLatin:aze Basque:eus Belarusian:bel Breton:bre "
            + "Bulgarian:bul Catalan:cat ChinesePRC:chi_sim ChineseTaiwan:chi_tra Corsican:cos Croatian:hrv "
            + "Czech:ces Danish:dan Dutch:nld DutchBelgian:nld English:eng Esperanto:epo Estonian:est "
            + "Faeroese:fao Finnish:fin French:fra Frisian:fry GaelicScottish:gla Galician:glg German:deu "
            + "GermanNewSpelling:deu GermanLuxembourg:ltz Greek:ell Hebrew:heb Hungarian:hun Icelandic:isl "
            + "Indonesian:ind Irish:gle Italian:ita Japanese:jpn Kazakh:kaz Kirgiz:kir Korean:kor "
            + "KoreanHangul:kor Kurdish:kmr Latin:lat Latvian:lav Lithuanian:lit Macedonian:mkd Malay:msa "
            + "Maltese:mlt Maori:mri Mongol:mon Norwegian:nor NorwegianBokmal:nor NorwegianNynorsk:nor "
            + "OldEnglish:enm OldFrench:frm OldItalian:ita_old OldSpanish:spa_old Polish:pol "
            + "PortugueseBrazilian:por PortugueseStandard:por Provencal:oci Quechua:que Romanian:ron "
            + "RomanianMoldavia:ron Russian:rus RussianOldSpelling:rus RussianWithAccent:rus "
            + "SerbianCyrillic:srp SerbianLatin:srp_latn Slovak:slk Slovenian:slv Spanish:spa Sunda:sun "
            + "Swahili:swa Swedish:swe Tagalog:tgl Tajik:tgk Tatar:tat Thai:tha Tongan:ton Turkish:tur "
            + "UighurCyrillic:uig Ukrainian:ukr UzbekCyrillic:uzb_cyrl UzbekLatin:uzb Vietnamese:vie "
            + "Visayan:ceb Welsh:cym Yiddish:yid";

        private static HashSet<string> installed;

        /// <summary>
        /// Takes comma-separated language names.
        /// </summary>
        public TextLanguage CreateCompoundTextLanguage(string languageNames)
        {
            Dictionary<string, string> map = Map.Split(' ').Select(pair => pair.Split(':'))
                .ToDictionary(pair => pair[0], pair => pair[1]);
            List<string> codes = new List<string>();
            foreach (string name in languageNames.Split(','))
            {
                string code;
                if (!map.TryGetValue(name, out code) || !InstalledLanguages().Contains(code))
                {
                    code = "eng";
                }
                if (!codes.Contains(code))
                {
                    codes.Add(code);
                }
            }
            return new TextLanguage(string.Join("+", codes));
        }

        private static HashSet<string> InstalledLanguages()
        {
            if (installed == null)
            {
                try
                {
                    installed = new HashSet<string>(Engine.Run("tesseract", "--list-langs")
                        .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(1));
                }
                catch (Exception)
                {
                    installed = new HashSet<string>();
                }
            }
            return installed;
        }
    }
}
