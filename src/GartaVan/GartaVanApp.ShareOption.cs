namespace GartaVan
{
    // 保存先の状態
    public enum SAVE_LOCATION_TYPE
    {
        /// <summary> ローカル </summary>
        LOCAL,
        /// <summary> ドロップボックス </summary>
        DROPBOX,
        /// <summary> グーグルドライブ </summary>
        GOOGLEDRIVE,
        /// <summary> マイクロソフトドライブ </summary>
        ONEDRIVE,

    }


}
