using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GartaVan
{
    public partial class MDTTSForm : Form
    {
        /// <summary>
        /// The form is built with the default selection already made. The stored choice is applied
        /// later, when the form is shown.
        /// </summary>
        public MDTTSForm()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because LanguagesComboBox does not exist until
            // then.
            InitControls();
        }

        /// <summary>
        /// Fills the language list in a fixed order. The list position is what gets stored in
        /// settings, not the enum value, so inserting, removing or reordering entries here changes
        /// which language a saved index points to.
        /// </summary>
        private void InitControls()
        {
            // Each pair holds the localized display text as Key and the enum value cast to int as
            // Value. The dialog shows Key and hands Value back through GetLanguage.
            List<KeyValuePair<String, int>> datasource = new List<KeyValuePair<string, int>>();
            // The text comes from MDLocalize at construction time, so the entries follow the UI
            // language active when the form is created.
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Abkhaz"), (int)OCR_LANGUAGES.TesseractAbkhaz));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Adyghe"), (int)OCR_LANGUAGES.TesseractAdyghe));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Afrikaans"), (int)OCR_LANGUAGES.TesseractAfrikaans));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Agul"), (int)OCR_LANGUAGES.TesseractAgul));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Albanian"), (int)OCR_LANGUAGES.TesseractAlbanian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Altaic"), (int)OCR_LANGUAGES.TesseractAltaic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ArmenianEastern"), (int)OCR_LANGUAGES.TesseractArmenianEastern));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ArmenianGrabar"), (int)OCR_LANGUAGES.TesseractArmenianGrabar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ArmenianWestern"), (int)OCR_LANGUAGES.TesseractArmenianWestern));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Awar"), (int)OCR_LANGUAGES.TesseractAwar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Aymara"), (int)OCR_LANGUAGES.TesseractAymara));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_AzeriCyrillic"), (int)OCR_LANGUAGES.TesseractAzeriCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_AzeriLatin"), (int)OCR_LANGUAGES.TesseractAzeriLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bashkir"), (int)OCR_LANGUAGES.TesseractBashkir));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Basic"), (int)OCR_LANGUAGES.TesseractBasic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Basque"), (int)OCR_LANGUAGES.TesseractBasque));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Belarusian"), (int)OCR_LANGUAGES.TesseractBelarusian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bemba"), (int)OCR_LANGUAGES.TesseractBemba));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Blackfoot"), (int)OCR_LANGUAGES.TesseractBlackfoot));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Breton"), (int)OCR_LANGUAGES.TesseractBreton));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bugotu"), (int)OCR_LANGUAGES.TesseractBugotu));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bulgarian"), (int)OCR_LANGUAGES.TesseractBulgarian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Buryat"), (int)OCR_LANGUAGES.TesseractBuryat));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_C_PlusPlus"), (int)OCR_LANGUAGES.TesseractC_PlusPlus));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Catalan"), (int)OCR_LANGUAGES.TesseractCatalan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chamorro"), (int)OCR_LANGUAGES.TesseractChamorro));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chechen"), (int)OCR_LANGUAGES.TesseractChechen));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chemistry"), (int)OCR_LANGUAGES.TesseractChemistry));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ChinesePRC"), (int)OCR_LANGUAGES.TesseractChinesePRC));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ChineseTaiwan"), (int)OCR_LANGUAGES.TesseractChineseTaiwan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chukcha"), (int)OCR_LANGUAGES.TesseractChukcha));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chuvash"), (int)OCR_LANGUAGES.TesseractChuvash));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_CMC7"), (int)OCR_LANGUAGES.TesseractCMC7));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Cobol"), (int)OCR_LANGUAGES.TesseractCobol));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Corsican"), (int)OCR_LANGUAGES.TesseractCorsican));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_CrimeanTatar"), (int)OCR_LANGUAGES.TesseractCrimeanTatar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Croatian"), (int)OCR_LANGUAGES.TesseractCroatian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Crow"), (int)OCR_LANGUAGES.TesseractCrow));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Czech"), (int)OCR_LANGUAGES.TesseractCzech));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Danish"), (int)OCR_LANGUAGES.TesseractDanish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Dargwa"), (int)OCR_LANGUAGES.TesseractDargwa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Digits"), (int)OCR_LANGUAGES.TesseractDigits));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Dungan"), (int)OCR_LANGUAGES.TesseractDungan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Dutch"), (int)OCR_LANGUAGES.TesseractDutch));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_DutchBelgian"), (int)OCR_LANGUAGES.TesseractDutchBelgian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_E13B"), (int)OCR_LANGUAGES.TesseractE13B));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_English"), (int)OCR_LANGUAGES.TesseractEnglish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_EskimoCyrillic"), (int)OCR_LANGUAGES.TesseractEskimoCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_EskimoLatin"), (int)OCR_LANGUAGES.TesseractEskimoLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Esperanto"), (int)OCR_LANGUAGES.TesseractEsperanto));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Estonian"), (int)OCR_LANGUAGES.TesseractEstonian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Even"), (int)OCR_LANGUAGES.TesseractEven));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Evenki"), (int)OCR_LANGUAGES.TesseractEvenki));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Faeroese"), (int)OCR_LANGUAGES.TesseractFaeroese));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Fijian"), (int)OCR_LANGUAGES.TesseractFijian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Finnish"), (int)OCR_LANGUAGES.TesseractFinnish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Fortran"), (int)OCR_LANGUAGES.TesseractFortran));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_French"), (int)OCR_LANGUAGES.TesseractFrench));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Frisian"), (int)OCR_LANGUAGES.TesseractFrisian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Friulian"), (int)OCR_LANGUAGES.TesseractFriulian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_GaelicScottish"), (int)OCR_LANGUAGES.TesseractGaelicScottish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Gagauz"), (int)OCR_LANGUAGES.TesseractGagauz));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Galician"), (int)OCR_LANGUAGES.TesseractGalician));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ganda"), (int)OCR_LANGUAGES.TesseractGanda));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_German"), (int)OCR_LANGUAGES.TesseractGerman));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_GermanLuxembourg"), (int)OCR_LANGUAGES.TesseractGermanLuxembourg));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_GermanNewSpelling"), (int)OCR_LANGUAGES.TesseractGermanNewSpelling));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Greek"), (int)OCR_LANGUAGES.TesseractGreek));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Guarani"), (int)OCR_LANGUAGES.TesseractGuarani));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hani"), (int)OCR_LANGUAGES.TesseractHani));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hausa"), (int)OCR_LANGUAGES.TesseractHausa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hawaiian"), (int)OCR_LANGUAGES.TesseractHawaiian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hungarian"), (int)OCR_LANGUAGES.TesseractHungarian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Icelandic"), (int)OCR_LANGUAGES.TesseractIcelandic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ido"), (int)OCR_LANGUAGES.TesseractIdo));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Indonesian"), (int)OCR_LANGUAGES.TesseractIndonesian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ingush"), (int)OCR_LANGUAGES.TesseractIngush));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Interlingua"), (int)OCR_LANGUAGES.TesseractInterlingua));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Irish"), (int)OCR_LANGUAGES.TesseractIrish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Italian"), (int)OCR_LANGUAGES.TesseractItalian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Japanese"), (int)OCR_LANGUAGES.TesseractJapanese));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Java"), (int)OCR_LANGUAGES.TesseractJava));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kabardian"), (int)OCR_LANGUAGES.TesseractKabardian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kalmyk"), (int)OCR_LANGUAGES.TesseractKalmyk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_KarachayBalkar"), (int)OCR_LANGUAGES.TesseractKarachayBalkar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Karakalpak"), (int)OCR_LANGUAGES.TesseractKarakalpak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kasub"), (int)OCR_LANGUAGES.TesseractKasub));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kawa"), (int)OCR_LANGUAGES.TesseractKawa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kazakh"), (int)OCR_LANGUAGES.TesseractKazakh));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Khakas"), (int)OCR_LANGUAGES.TesseractKhakas));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Khanty"), (int)OCR_LANGUAGES.TesseractKhanty));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kikuyu"), (int)OCR_LANGUAGES.TesseractKikuyu));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kirgiz"), (int)OCR_LANGUAGES.TesseractKirgiz));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kongo"), (int)OCR_LANGUAGES.TesseractKongo));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Korean"), (int)OCR_LANGUAGES.TesseractKorean));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_KoreanHangul"), (int)OCR_LANGUAGES.TesseractKoreanHangul));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Koryak"), (int)OCR_LANGUAGES.TesseractKoryak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kpelle"), (int)OCR_LANGUAGES.TesseractKpelle));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kumyk"), (int)OCR_LANGUAGES.TesseractKumyk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kurdish"), (int)OCR_LANGUAGES.TesseractKurdish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lak"), (int)OCR_LANGUAGES.TesseractLak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lappish"), (int)OCR_LANGUAGES.TesseractLappish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Latin"), (int)OCR_LANGUAGES.TesseractLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Latvian"), (int)OCR_LANGUAGES.TesseractLatvian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lezgin"), (int)OCR_LANGUAGES.TesseractLezgin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lithuanian"), (int)OCR_LANGUAGES.TesseractLithuanian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Luba"), (int)OCR_LANGUAGES.TesseractLuba));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Macedonian"), (int)OCR_LANGUAGES.TesseractMacedonian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Malagasy"), (int)OCR_LANGUAGES.TesseractMalagasy));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Malay"), (int)OCR_LANGUAGES.TesseractMalay));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Malinke"), (int)OCR_LANGUAGES.TesseractMalinke));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Maltese"), (int)OCR_LANGUAGES.TesseractMaltese));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mansi"), (int)OCR_LANGUAGES.TesseractMansi));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Maori"), (int)OCR_LANGUAGES.TesseractMaori));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mari"), (int)OCR_LANGUAGES.TesseractMari));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Maya"), (int)OCR_LANGUAGES.TesseractMaya));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Miao"), (int)OCR_LANGUAGES.TesseractMiao));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Minankabaw"), (int)OCR_LANGUAGES.TesseractMinankabaw));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mohawk"), (int)OCR_LANGUAGES.TesseractMohawk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mongol"), (int)OCR_LANGUAGES.TesseractMongol));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mordvin"), (int)OCR_LANGUAGES.TesseractMordvin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nahuatl"), (int)OCR_LANGUAGES.TesseractNahuatl));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nenets"), (int)OCR_LANGUAGES.TesseractNenets));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nivkh"), (int)OCR_LANGUAGES.TesseractNivkh));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nogay"), (int)OCR_LANGUAGES.TesseractNogay));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Norwegian"), (int)OCR_LANGUAGES.TesseractNorwegian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_NorwegianBokmal"), (int)OCR_LANGUAGES.TesseractNorwegianBokmal));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_NorwegianNynorsk"), (int)OCR_LANGUAGES.TesseractNorwegianNynorsk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nyanja"), (int)OCR_LANGUAGES.TesseractNyanja));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Occidental"), (int)OCR_LANGUAGES.TesseractOccidental));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ojibway"), (int)OCR_LANGUAGES.TesseractOjibway));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ossetic"), (int)OCR_LANGUAGES.TesseractOssetic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Papiamento"), (int)OCR_LANGUAGES.TesseractPapiamento));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Pascal"), (int)OCR_LANGUAGES.TesseractPascal));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_PidginEnglish"), (int)OCR_LANGUAGES.TesseractPidginEnglish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Polish"), (int)OCR_LANGUAGES.TesseractPolish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_PortugueseStandard"), (int)OCR_LANGUAGES.TesseractPortugueseStandard));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_PortugueseBrazilian"), (int)OCR_LANGUAGES.TesseractPortugueseBrazilian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Provencal"), (int)OCR_LANGUAGES.TesseractProvencal));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Quechua"), (int)OCR_LANGUAGES.TesseractQuechua));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RhaetoRomanic"), (int)OCR_LANGUAGES.TesseractRhaetoRomanic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Romanian"), (int)OCR_LANGUAGES.TesseractRomanian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RomanianMoldavia"), (int)OCR_LANGUAGES.TesseractRomanianMoldavia));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Romany"), (int)OCR_LANGUAGES.TesseractRomany));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ruanda"), (int)OCR_LANGUAGES.TesseractRuanda));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Rundi"), (int)OCR_LANGUAGES.TesseractRundi));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Russian"), (int)OCR_LANGUAGES.TesseractRussian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RussianOldSpelling"), (int)OCR_LANGUAGES.TesseractRussianOldSpelling));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RussianWithAccent"), (int)OCR_LANGUAGES.TesseractRussianWithAccent));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Samoan"), (int)OCR_LANGUAGES.TesseractSamoan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Selkup"), (int)OCR_LANGUAGES.TesseractSelkup));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_SerbianCyrillic"), (int)OCR_LANGUAGES.TesseractSerbianCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_SerbianLatin"), (int)OCR_LANGUAGES.TesseractSerbianLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Shona"), (int)OCR_LANGUAGES.TesseractShona));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sioux"), (int)OCR_LANGUAGES.TesseractSioux));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Slovak"), (int)OCR_LANGUAGES.TesseractSlovak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Slovenian"), (int)OCR_LANGUAGES.TesseractSlovenian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Somali"), (int)OCR_LANGUAGES.TesseractSomali));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sorbian"), (int)OCR_LANGUAGES.TesseractSorbian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sotho"), (int)OCR_LANGUAGES.TesseractSotho));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Spanish"), (int)OCR_LANGUAGES.TesseractSpanish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sunda"), (int)OCR_LANGUAGES.TesseractSunda));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Swahili"), (int)OCR_LANGUAGES.TesseractSwahili));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Swazi"), (int)OCR_LANGUAGES.TesseractSwazi));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Swedish"), (int)OCR_LANGUAGES.TesseractSwedish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tabassaran"), (int)OCR_LANGUAGES.TesseractTabassaran));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tagalog"), (int)OCR_LANGUAGES.TesseractTagalog));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tahitian"), (int)OCR_LANGUAGES.TesseractTahitian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tajik"), (int)OCR_LANGUAGES.TesseractTajik));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tatar"), (int)OCR_LANGUAGES.TesseractTatar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tinpo"), (int)OCR_LANGUAGES.TesseractTinpo));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tongan"), (int)OCR_LANGUAGES.TesseractTongan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tswana"), (int)OCR_LANGUAGES.TesseractTswana));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tun"), (int)OCR_LANGUAGES.TesseractTun));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Turkish"), (int)OCR_LANGUAGES.TesseractTurkish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Turkmen"), (int)OCR_LANGUAGES.TesseractTurkmen));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_TurkmenLatin"), (int)OCR_LANGUAGES.TesseractTurkmenLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tuvin"), (int)OCR_LANGUAGES.TesseractTuvin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Udmurt"), (int)OCR_LANGUAGES.TesseractUdmurt));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UighurCyrillic"), (int)OCR_LANGUAGES.TesseractUighurCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UighurLatin"), (int)OCR_LANGUAGES.TesseractUighurLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ukrainian"), (int)OCR_LANGUAGES.TesseractUkrainian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UzbekCyrillic"), (int)OCR_LANGUAGES.TesseractUzbekCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UzbekLatin"), (int)OCR_LANGUAGES.TesseractUzbekLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Visayan"), (int)OCR_LANGUAGES.TesseractVisayan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Welsh"), (int)OCR_LANGUAGES.TesseractWelsh));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Wolof"), (int)OCR_LANGUAGES.TesseractWolof));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Xhosa"), (int)OCR_LANGUAGES.TesseractXhosa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Yakut"), (int)OCR_LANGUAGES.TesseractYakut));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Zapotec"), (int)OCR_LANGUAGES.TesseractZapotec));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Zulu"), (int)OCR_LANGUAGES.TesseractZulu));


            LanguagesComboBox.DisplayMember = "key";
            LanguagesComboBox.ValueMember = "Value";
            // The data source is assigned after DisplayMember and ValueMember, so the list is
            // bound once with both members in place. Assigning it selects the first entry.
            LanguagesComboBox.DataSource = datasource;
            //English
            LanguagesComboBox.SelectedValue = 47;
        }

        #region Events
        /// <summary>
        /// Shown fires after the constructor has set the default selection. Loading here means the
        /// stored settings replace that default each time the dialog is first displayed.
        /// </summary>
        private void MDTTSForm_Shown(object sender, EventArgs e)
        {
            LoadSettings();
        }

        /// <summary>
        /// Copies the stored auto-speech flag and the stored list position into the controls. Only
        /// the position lookup is guarded, because it is the only value that can fall outside the
        /// list.
        /// </summary>
        private void LoadSettings()
        {
            AutoSpeechCheckBox.Checked = Properties.Settings.Default.TTS_IsAutoSpeech;
            try
            {
                // The stored value is a position in the list built by InitControls. A value of -1
                // clears the selection. A value below -1, or one at or beyond the item count,
                // throws ArgumentOutOfRangeException and lands in the catch below.
                LanguagesComboBox.SelectedIndex = Properties.Settings.Default.TTS_LanguageIndex;
            }
            catch
            {
                // The chained assignment resets the in-memory setting and the selection to 0
                // together, so both point at the first list entry. This changes the setting value
                // only. Nothing here saves it to disk.
                LanguagesComboBox.SelectedIndex = Properties.Settings.Default.TTS_LanguageIndex = 0;
            }
        }

        /// <summary>
        /// Writes the current choices into Properties.Settings.Default. This handler does not call
        /// Save, so persistence depends on whatever saves the settings later.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.TTS_IsAutoSpeech = AutoSpeechCheckBox.Checked;
            // Stores the list position, so it stays meaningful only while InitControls keeps the
            // same order. If nothing is selected, -1 is stored, and LoadSettings later accepts -1
            // as "no selection".
            Properties.Settings.Default.TTS_LanguageIndex = LanguagesComboBox.SelectedIndex;

            // On a dialog opened with ShowDialog, setting DialogResult closes the form and returns
            // OK to the caller. The settings have already been updated by then.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Leaves the settings untouched. Closing a dialog opened with ShowDialog without setting
        /// DialogResult makes ShowDialog return Cancel, so the caller can tell the two outcomes
        /// apart.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns the enum value of the selected entry, read from the Value member rather than the
        /// position. For example, the entry built from OCR_LANGUAGES.TesseractZulu returns that
        /// same member.
        /// </summary>
        public OCR_LANGUAGES GetLanguage()
        {
            // SelectedValue holds the boxed int from the data source. Convert.ToInt16 returns 0
            // for null, which happens when nothing is selected, and throws OverflowException for
            // values above 32767. The enum cast itself does not check that the number is a defined
            // member.
            return (OCR_LANGUAGES)Convert.ToInt16(LanguagesComboBox.SelectedValue);
        }
        #endregion
    }
}
