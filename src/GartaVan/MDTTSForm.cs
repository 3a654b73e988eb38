/*
 * Runs a dialog where the user picks one entry from a long list of localized language names and
 * sets an automatic-speech check box, with both values kept in the application's settings. The
 * constructor builds the controls and fills the combo box with 191 pairs, each holding a localized
 * display string and the matching OCR_LANGUAGES member as an int. When the form is shown,
 * LoadSettings replaces the default selection with the saved check box state and saved list
 * position. OK writes both back and marks the dialog result, Cancel closes without writing, and
 * callers read the choice through GetLanguage. The settings store the list position, not the enum
 * number, so the order of entries in InitControls is part of the saved format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GartaVan
{
    public partial class MDTTSForm : Form
    {
        /// <summary>
        /// Creates the dialog with the list already bound, so GetLanguage gives a usable answer
        /// even before the form is shown.
        /// </summary>
        public MDTTSForm()
        {
            // This must run first because it creates LanguagesComboBox and the other controls. If
            // InitControls ran before it, the combo box field would still be null when the list is
            // bound.
            InitializeComponent();
            // Binding here, in the constructor, means the list exists before the Shown event.
            // LoadSettings then only has to choose a position in it.
            InitControls();
        }

        /// <summary>
        /// Builds the combo box's data source in a fixed order and binds it. Each entry's position
        /// in this list is the index that LoadSettings restores and OKButton_Click saves. Each
        /// entry's int is what GetLanguage turns back into an enum.
        /// </summary>
        private void InitControls()
        {
            // The list keeps entries in the order they are added, and the combo box shows them in
            // that order without sorting. So the position of each Add call here is its
            // SelectedIndex. Entries run from index 0, the first Add, to index 190, the last.
            List<KeyValuePair<String, int>> datasource = new List<KeyValuePair<string, int>>();
            // Each Add pairs the text that MDLocalize.GetString returns for a resource key with
            // the enum member cast to int. Only the int takes part in GetLanguage's result; the
            // text is only what the user sees. This first entry is index 0, which LoadSettings
            // falls back to when the saved index is rejected.
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Abkhaz"), (int)OCR_LANGUAGES.Abkhaz));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Adyghe"), (int)OCR_LANGUAGES.Adyghe));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Afrikaans"), (int)OCR_LANGUAGES.Afrikaans));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Agul"), (int)OCR_LANGUAGES.Agul));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Albanian"), (int)OCR_LANGUAGES.Albanian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Altaic"), (int)OCR_LANGUAGES.Altaic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ArmenianEastern"), (int)OCR_LANGUAGES.ArmenianEastern));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ArmenianGrabar"), (int)OCR_LANGUAGES.ArmenianGrabar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ArmenianWestern"), (int)OCR_LANGUAGES.ArmenianWestern));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Awar"), (int)OCR_LANGUAGES.Awar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Aymara"), (int)OCR_LANGUAGES.Aymara));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_AzeriCyrillic"), (int)OCR_LANGUAGES.AzeriCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_AzeriLatin"), (int)OCR_LANGUAGES.AzeriLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bashkir"), (int)OCR_LANGUAGES.Bashkir));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Basic"), (int)OCR_LANGUAGES.Basic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Basque"), (int)OCR_LANGUAGES.Basque));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Belarusian"), (int)OCR_LANGUAGES.Belarusian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bemba"), (int)OCR_LANGUAGES.Bemba));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Blackfoot"), (int)OCR_LANGUAGES.Blackfoot));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Breton"), (int)OCR_LANGUAGES.Breton));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bugotu"), (int)OCR_LANGUAGES.Bugotu));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Bulgarian"), (int)OCR_LANGUAGES.Bulgarian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Buryat"), (int)OCR_LANGUAGES.Buryat));
            // The resource key and the enum member are spelled differently on this line. Each key
            // is matched to its member by hand in the Add call, not built from the member's name.
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_C_PlusPlus"), (int)OCR_LANGUAGES.Cplusplus));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Catalan"), (int)OCR_LANGUAGES.Catalan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chamorro"), (int)OCR_LANGUAGES.Chamorro));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chechen"), (int)OCR_LANGUAGES.Chechen));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chemistry"), (int)OCR_LANGUAGES.Chemistry));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ChinesePRC"), (int)OCR_LANGUAGES.ChinesePRC));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_ChineseTaiwan"), (int)OCR_LANGUAGES.ChineseTaiwan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chukcha"), (int)OCR_LANGUAGES.Chukcha));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Chuvash"), (int)OCR_LANGUAGES.Chuvash));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_CMC7"), (int)OCR_LANGUAGES.CMC7));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Cobol"), (int)OCR_LANGUAGES.Cobol));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Corsican"), (int)OCR_LANGUAGES.Corsican));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_CrimeanTatar"), (int)OCR_LANGUAGES.CrimeanTatar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Croatian"), (int)OCR_LANGUAGES.Croatian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Crow"), (int)OCR_LANGUAGES.Crow));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Czech"), (int)OCR_LANGUAGES.Czech));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Danish"), (int)OCR_LANGUAGES.Danish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Dargwa"), (int)OCR_LANGUAGES.Dargwa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Digits"), (int)OCR_LANGUAGES.Digits));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Dungan"), (int)OCR_LANGUAGES.Dungan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Dutch"), (int)OCR_LANGUAGES.Dutch));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_DutchBelgian"), (int)OCR_LANGUAGES.DutchBelgian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_E13B"), (int)OCR_LANGUAGES.E13B));
            // Counting from index 0 at the first Add, this entry sits at index 46. A saved
            // TTS_LanguageIndex of 46 restores it as long as no entry is inserted or removed above
            // this line.
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_English"), (int)OCR_LANGUAGES.English));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_EskimoCyrillic"), (int)OCR_LANGUAGES.EskimoCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_EskimoLatin"), (int)OCR_LANGUAGES.EskimoLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Esperanto"), (int)OCR_LANGUAGES.Esperanto));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Estonian"), (int)OCR_LANGUAGES.Estonian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Even"), (int)OCR_LANGUAGES.Even));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Evenki"), (int)OCR_LANGUAGES.Evenki));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Faeroese"), (int)OCR_LANGUAGES.Faeroese));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Fijian"), (int)OCR_LANGUAGES.Fijian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Finnish"), (int)OCR_LANGUAGES.Finnish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Fortran"), (int)OCR_LANGUAGES.Fortran));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_French"), (int)OCR_LANGUAGES.French));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Frisian"), (int)OCR_LANGUAGES.Frisian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Friulian"), (int)OCR_LANGUAGES.Friulian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_GaelicScottish"), (int)OCR_LANGUAGES.GaelicScottish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Gagauz"), (int)OCR_LANGUAGES.Gagauz));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Galician"), (int)OCR_LANGUAGES.Galician));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ganda"), (int)OCR_LANGUAGES.Ganda));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_German"), (int)OCR_LANGUAGES.German));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_GermanLuxembourg"), (int)OCR_LANGUAGES.GermanLuxembourg));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_GermanNewSpelling"), (int)OCR_LANGUAGES.GermanNewSpelling));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Greek"), (int)OCR_LANGUAGES.Greek));
            // Inserting a new language anywhere above the last Add shifts every later index by
            // one. A saved TTS_LanguageIndex would then restore the entry just before the one the
            // user chose.
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Guarani"), (int)OCR_LANGUAGES.Guarani));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hani"), (int)OCR_LANGUAGES.Hani));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hausa"), (int)OCR_LANGUAGES.Hausa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hawaiian"), (int)OCR_LANGUAGES.Hawaiian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Hungarian"), (int)OCR_LANGUAGES.Hungarian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Icelandic"), (int)OCR_LANGUAGES.Icelandic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ido"), (int)OCR_LANGUAGES.Ido));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Indonesian"), (int)OCR_LANGUAGES.Indonesian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ingush"), (int)OCR_LANGUAGES.Ingush));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Interlingua"), (int)OCR_LANGUAGES.Interlingua));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Irish"), (int)OCR_LANGUAGES.Irish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Italian"), (int)OCR_LANGUAGES.Italian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Japanese"), (int)OCR_LANGUAGES.Japanese));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Java"), (int)OCR_LANGUAGES.Java));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kabardian"), (int)OCR_LANGUAGES.Kabardian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kalmyk"), (int)OCR_LANGUAGES.Kalmyk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_KarachayBalkar"), (int)OCR_LANGUAGES.KarachayBalkar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Karakalpak"), (int)OCR_LANGUAGES.Karakalpak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kasub"), (int)OCR_LANGUAGES.Kasub));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kawa"), (int)OCR_LANGUAGES.Kawa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kazakh"), (int)OCR_LANGUAGES.Kazakh));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Khakas"), (int)OCR_LANGUAGES.Khakas));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Khanty"), (int)OCR_LANGUAGES.Khanty));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kikuyu"), (int)OCR_LANGUAGES.Kikuyu));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kirgiz"), (int)OCR_LANGUAGES.Kirgiz));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kongo"), (int)OCR_LANGUAGES.Kongo));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Korean"), (int)OCR_LANGUAGES.Korean));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_KoreanHangul"), (int)OCR_LANGUAGES.KoreanHangul));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Koryak"), (int)OCR_LANGUAGES.Koryak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kpelle"), (int)OCR_LANGUAGES.Kpelle));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kumyk"), (int)OCR_LANGUAGES.Kumyk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Kurdish"), (int)OCR_LANGUAGES.Kurdish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lak"), (int)OCR_LANGUAGES.Lak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lappish"), (int)OCR_LANGUAGES.Lappish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Latin"), (int)OCR_LANGUAGES.Latin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Latvian"), (int)OCR_LANGUAGES.Latvian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lezgin"), (int)OCR_LANGUAGES.Lezgin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Lithuanian"), (int)OCR_LANGUAGES.Lithuanian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Luba"), (int)OCR_LANGUAGES.Luba));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Macedonian"), (int)OCR_LANGUAGES.Macedonian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Malagasy"), (int)OCR_LANGUAGES.Malagasy));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Malay"), (int)OCR_LANGUAGES.Malay));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Malinke"), (int)OCR_LANGUAGES.Malinke));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Maltese"), (int)OCR_LANGUAGES.Maltese));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mansi"), (int)OCR_LANGUAGES.Mansi));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Maori"), (int)OCR_LANGUAGES.Maori));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mari"), (int)OCR_LANGUAGES.Mari));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Maya"), (int)OCR_LANGUAGES.Maya));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Miao"), (int)OCR_LANGUAGES.Miao));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Minankabaw"), (int)OCR_LANGUAGES.Minankabaw));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mohawk"), (int)OCR_LANGUAGES.Mohawk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mongol"), (int)OCR_LANGUAGES.Mongol));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Mordvin"), (int)OCR_LANGUAGES.Mordvin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nahuatl"), (int)OCR_LANGUAGES.Nahuatl));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nenets"), (int)OCR_LANGUAGES.Nenets));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nivkh"), (int)OCR_LANGUAGES.Nivkh));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nogay"), (int)OCR_LANGUAGES.Nogay));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Norwegian"), (int)OCR_LANGUAGES.Norwegian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_NorwegianBokmal"), (int)OCR_LANGUAGES.NorwegianBokmal));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_NorwegianNynorsk"), (int)OCR_LANGUAGES.NorwegianNynorsk));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Nyanja"), (int)OCR_LANGUAGES.Nyanja));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Occidental"), (int)OCR_LANGUAGES.Occidental));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ojibway"), (int)OCR_LANGUAGES.Ojibway));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ossetic"), (int)OCR_LANGUAGES.Ossetic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Papiamento"), (int)OCR_LANGUAGES.Papiamento));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Pascal"), (int)OCR_LANGUAGES.Pascal));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_PidginEnglish"), (int)OCR_LANGUAGES.PidginEnglish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Polish"), (int)OCR_LANGUAGES.Polish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_PortugueseStandard"), (int)OCR_LANGUAGES.PortugueseStandard));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_PortugueseBrazilian"), (int)OCR_LANGUAGES.PortugueseBrazilian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Provencal"), (int)OCR_LANGUAGES.Provencal));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Quechua"), (int)OCR_LANGUAGES.Quechua));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RhaetoRomanic"), (int)OCR_LANGUAGES.RhaetoRomanic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Romanian"), (int)OCR_LANGUAGES.Romanian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RomanianMoldavia"), (int)OCR_LANGUAGES.RomanianMoldavia));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Romany"), (int)OCR_LANGUAGES.Romany));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ruanda"), (int)OCR_LANGUAGES.Ruanda));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Rundi"), (int)OCR_LANGUAGES.Rundi));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Russian"), (int)OCR_LANGUAGES.Russian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RussianOldSpelling"), (int)OCR_LANGUAGES.RussianOldSpelling));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_RussianWithAccent"), (int)OCR_LANGUAGES.RussianWithAccent));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Samoan"), (int)OCR_LANGUAGES.Samoan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Selkup"), (int)OCR_LANGUAGES.Selkup));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_SerbianCyrillic"), (int)OCR_LANGUAGES.SerbianCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_SerbianLatin"), (int)OCR_LANGUAGES.SerbianLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Shona"), (int)OCR_LANGUAGES.Shona));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sioux"), (int)OCR_LANGUAGES.Sioux));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Slovak"), (int)OCR_LANGUAGES.Slovak));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Slovenian"), (int)OCR_LANGUAGES.Slovenian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Somali"), (int)OCR_LANGUAGES.Somali));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sorbian"), (int)OCR_LANGUAGES.Sorbian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sotho"), (int)OCR_LANGUAGES.Sotho));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Spanish"), (int)OCR_LANGUAGES.Spanish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Sunda"), (int)OCR_LANGUAGES.Sunda));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Swahili"), (int)OCR_LANGUAGES.Swahili));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Swazi"), (int)OCR_LANGUAGES.Swazi));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Swedish"), (int)OCR_LANGUAGES.Swedish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tabassaran"), (int)OCR_LANGUAGES.Tabassaran));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tagalog"), (int)OCR_LANGUAGES.Tagalog));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tahitian"), (int)OCR_LANGUAGES.Tahitian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tajik"), (int)OCR_LANGUAGES.Tajik));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tatar"), (int)OCR_LANGUAGES.Tatar));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tinpo"), (int)OCR_LANGUAGES.Tinpo));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tongan"), (int)OCR_LANGUAGES.Tongan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tswana"), (int)OCR_LANGUAGES.Tswana));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tun"), (int)OCR_LANGUAGES.Tun));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Turkish"), (int)OCR_LANGUAGES.Turkish));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Turkmen"), (int)OCR_LANGUAGES.Turkmen));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_TurkmenLatin"), (int)OCR_LANGUAGES.TurkmenLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Tuvin"), (int)OCR_LANGUAGES.Tuvin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Udmurt"), (int)OCR_LANGUAGES.Udmurt));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UighurCyrillic"), (int)OCR_LANGUAGES.UighurCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UighurLatin"), (int)OCR_LANGUAGES.UighurLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Ukrainian"), (int)OCR_LANGUAGES.Ukrainian));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UzbekCyrillic"), (int)OCR_LANGUAGES.UzbekCyrillic));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_UzbekLatin"), (int)OCR_LANGUAGES.UzbekLatin));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Visayan"), (int)OCR_LANGUAGES.Visayan));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Welsh"), (int)OCR_LANGUAGES.Welsh));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Wolof"), (int)OCR_LANGUAGES.Wolof));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Xhosa"), (int)OCR_LANGUAGES.Xhosa));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Yakut"), (int)OCR_LANGUAGES.Yakut));
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Zapotec"), (int)OCR_LANGUAGES.Zapotec));
            // This is the last entry, at index 190, so 191 entries in all. Appending new entries
            // after it keeps every saved index pointing at the same language.
            datasource.Add(new KeyValuePair<String, int>(MDLocalize.GetString("Languages_Zulu"), (int)OCR_LANGUAGES.Zulu));


            // These names tell the combo box which member of each pair to show as text and which
            // to return. DisplayMember is set to the string half of the pair and ValueMember to
            // the int half.
            LanguagesComboBox.DisplayMember = "key";
            // Because ValueMember names the int half, SelectedValue returns the boxed enum number
            // rather than the whole pair. GetLanguage relies on that.
            LanguagesComboBox.ValueMember = "Value";
            // DataSource is assigned after both member names are set, so the combo box binds once
            // with its text and value members already known. Entries then appear in the order the
            // list was built.
            LanguagesComboBox.DataSource = datasource;
            //English
            LanguagesComboBox.SelectedValue = 47;
        }

        #region Events
        /// <summary>
        /// Shown fires after the constructor has bound the list and chosen the default entry.
        /// Loading at this point overwrites that default with the saved values each time the form
        /// is first displayed.
        /// </summary>
        private void MDTTSForm_Shown(object sender, EventArgs e)
        {
            // LoadSettings assigns SelectedIndex on both of its paths. So whatever entry
            // InitControls selected is always replaced here.
            LoadSettings();
        }

        /// <summary>
        /// Copies the saved check box state and list position into the controls. If the saved
        /// position cannot be applied, it falls back to the first entry.
        /// </summary>
        private void LoadSettings()
        {
            // This reads the flag straight from the settings object. It does not depend on the
            // combo box, so it is applied even when the index restore below fails.
            AutoSpeechCheckBox.Checked = Properties.Settings.Default.TTS_IsAutoSpeech;
            // Assigning an index outside the list's range makes the combo box throw. With 191
            // entries, a saved value of 191 or more lands in the catch block. The value -1 is
            // accepted and leaves no entry selected.
            try
            {
                // The saved value is a list position, not an enum number. It therefore picks
                // whatever entry InitControls placed at that position.
                LanguagesComboBox.SelectedIndex = Properties.Settings.Default.TTS_LanguageIndex;
            }
            catch
            {
                // The chained assignment first resets the stored setting to 0 and then selects
                // index 0. The bad value is replaced in memory and does not trigger the same
                // exception when LoadSettings runs again. For example, a stored 250 becomes 0 and
                // the first entry is shown.
                LanguagesComboBox.SelectedIndex = Properties.Settings.Default.TTS_LanguageIndex = 0;
            }
        }

        /// <summary>
        /// Accepts the dialog by copying the controls' state into the settings object and then
        /// setting the dialog result. The settings are written before the result is set, so the
        /// values are in place by the time a modal caller resumes and reads them.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // This writes to the in-memory Properties.Settings.Default object only. Nothing in
            // this method calls Save.
            Properties.Settings.Default.TTS_IsAutoSpeech = AutoSpeechCheckBox.Checked;
            // The position, not the enum number, is stored here, which is the same form
            // LoadSettings reads back. Any reordering of InitControls therefore changes which
            // language a previously saved value refers to.
            Properties.Settings.Default.TTS_LanguageIndex = LanguagesComboBox.SelectedIndex;

            // When the form runs modally, setting DialogResult to a value other than None closes
            // it. ShowDialog then returns OK to the caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Leaves the settings untouched, so any changes made in the dialog are dropped. The next
        /// LoadSettings call shows the previously saved values again.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // For a form run with ShowDialog, closing it this way makes ShowDialog return
            // DialogResult.Cancel. The caller can tell this path apart from OK by that value.
            Close();
        }

        /// <summary>
        /// Returns the enum value of the selected entry, read from the Value member rather than the
        /// position. For example, the entry built from OCR_LANGUAGES.Zulu returns that
        /// same member.
        /// </summary>
        public OCR_LANGUAGES GetLanguage()
        {
            // SelectedValue is the boxed int of the selected pair. Convert.ToInt16 narrows it to a
            // short, and the cast turns that into the enum member. For example, with the English
            // entry selected, SelectedValue holds (int)OCR_LANGUAGES.English and the method
            // returns OCR_LANGUAGES.English.
            return (OCR_LANGUAGES)Convert.ToInt16(LanguagesComboBox.SelectedValue);
        }
        #endregion
    }
}
