namespace GartaVan.Properties {
    /// <summary>
    ///   指定類型的類別，用以查閱當地語系化字串等等的資源。
    /// </summary>
    // 此類別是藉由 StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具自動產生。
    // 若要加入或移除成員，請編輯 .ResX 檔，然後重新執行 ResGen
    // (利用 /str 選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   傳回這個類別所使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GartaVan.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對所有
        ///   使用這個強型別資源類別的資源查閱執行宣告。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap BookScan {
            get {
                object obj = ResourceManager.GetObject("BookScan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap CardScan {
            get {
                object obj = ResourceManager.GetObject("CardScan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Cloud {
            get {
                object obj = ResourceManager.GetObject("Cloud", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap DIAbout {
            get {
                object obj = ResourceManager.GetObject("DIAbout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap DuplexScan {
            get {
                object obj = ResourceManager.GetObject("DuplexScan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Email {
            get {
                object obj = ResourceManager.GetObject("Email", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap FileFormat {
            get {
                object obj = ResourceManager.GetObject("FileFormat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap FileNaming {
            get {
                object obj = ResourceManager.GetObject("FileNaming", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap InvertSelection {
            get {
                object obj = ResourceManager.GetObject("InvertSelection", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap LargeImage {
            get {
                object obj = ResourceManager.GetObject("LargeImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap left_hand01 {
            get {
                object obj = ResourceManager.GetObject("left_hand01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap left_hand02 {
            get {
                object obj = ResourceManager.GetObject("left_hand02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap left_hand03 {
            get {
                object obj = ResourceManager.GetObject("left_hand03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap NormalScan {
            get {
                object obj = ResourceManager.GetObject("NormalScan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap OCR {
            get {
                object obj = ResourceManager.GetObject("OCR", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap OpenFolder {
            get {
                object obj = ResourceManager.GetObject("OpenFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Print {
            get {
                object obj = ResourceManager.GetObject("Print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap right_hand01 {
            get {
                object obj = ResourceManager.GetObject("right_hand01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap right_hand02 {
            get {
                object obj = ResourceManager.GetObject("right_hand02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap right_hand03 {
            get {
                object obj = ResourceManager.GetObject("right_hand03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_left_hand01 {
            get {
                object obj = ResourceManager.GetObject("rightSide_left_hand01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_left_hand02 {
            get {
                object obj = ResourceManager.GetObject("rightSide_left_hand02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_left_hand03 {
            get {
                object obj = ResourceManager.GetObject("rightSide_left_hand03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_right_hand01 {
            get {
                object obj = ResourceManager.GetObject("rightSide_right_hand01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_right_hand02 {
            get {
                object obj = ResourceManager.GetObject("rightSide_right_hand02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_right_hand03 {
            get {
                object obj = ResourceManager.GetObject("rightSide_right_hand03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_upward_open01 {
            get {
                object obj = ResourceManager.GetObject("rightSide_upward_open01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_upward_open02 {
            get {
                object obj = ResourceManager.GetObject("rightSide_upward_open02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap rightSide_upward_open03 {
            get {
                object obj = ResourceManager.GetObject("rightSide_upward_open03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap ScanSetup {
            get {
                object obj = ResourceManager.GetObject("ScanSetup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap SelectAll {
            get {
                object obj = ResourceManager.GetObject("SelectAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap SelectNone {
            get {
                object obj = ResourceManager.GetObject("SelectNone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap SmallImage {
            get {
                object obj = ResourceManager.GetObject("SmallImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap SWDuplexBack {
            get {
                object obj = ResourceManager.GetObject("SWDuplexBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap SWDuplexFront {
            get {
                object obj = ResourceManager.GetObject("SWDuplexFront", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap TTS {
            get {
                object obj = ResourceManager.GetObject("TTS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap upward_open01 {
            get {
                object obj = ResourceManager.GetObject("upward_open01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap upward_open02 {
            get {
                object obj = ResourceManager.GetObject("upward_open02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 的型別 (位元圖) 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap upward_open03 {
            get {
                object obj = ResourceManager.GetObject("upward_open03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
