/*
 * Holds the application's main window state and starts it up. Fields keep the scan-button launch
 * mode, the child setting forms, the scan queues and lists, and the native handles and
 * window-message IDs. P/Invoke declarations reach Win32 and the ZJFIO library. The constructor
 * checks localization, shows the startup form, exits if another instance is running, reads the
 * launch mode from the command line, saves default UI settings to the selected settings file, and
 * only then builds and sizes the controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using Microsoft.Win32;
using System.ComponentModel;
using ImageMagick;
using NTwain;
using NTwain.Data;
using JaiControls;
using GartaVan.Properties;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace GartaVan
{
    public partial class mainForm : Form
    {
        #region field

        /// <summary>
        /// Stays BTNSTATUS_NONE unless the command line sets an action; any other value hides the
        /// window when construction finishes.
        /// </summary>
        public BTNSTATUS btn_Status = BTNSTATUS.BTNSTATUS_NONE;
        /// <summary>
        /// Settings file name that SaveDefaultUISettingsToFile receives when the command line gives
        /// none.
        /// </summary>
        string btnArgs2 = "BtnSettingF1_602B_0002.dat";
        PrintHelper printHelper = null;
        PrintDialog printDialog = null;

        private IContainer components = null;

        private MDOCRSettingForm OCRSettingsForm = null;
        private MDFileNamingForm FileNamingForm = null;
        private MDFileFormatForm FileFormatForm = null;
        private MDCloudForm CloudForm = null;
        private MDTTSForm TTSForm = null;

        public IntPtr ZJFIO = IntPtr.Zero;

        private int selectedIndex = 0;
        /// <summary>
        /// SortedList keeps its entries ordered by the string key, not by the order they were
        /// added.
        /// </summary>
        public SortedList<string, long> sortFileList = new SortedList<string, long>();

        public Boolean bScanSetup = false;


        private bool isEscapePress = false;

        private MDStartupForm StartupForm = null;

        private ushort wPreviousPageBlank = 0;
        private ushort wPreviousPageBlankCount = 0;
        private bool isModifyDateAddSuffix = false;
        private bool isModifyTextAddSuffix = false;
        private string firstPageFileName = string.Empty;
        private int maxiconNumOfListView = 500;
        /// <summary>
        /// RegisterWindowMessage returns the same ID for the same string in every process, so other
        /// programs that register "CallTimer" or "ScannerButtonPressed" can post these messages to
        /// this window. Field initializers run before the constructor body, so both IDs exist
        /// before any window is created.
        /// </summary>
        private uint WM_CALLTIMER = RegisterWindowMessage("CallTimer");
        private uint SCANNER_BUTTON_PRESSED = RegisterWindowMessage("ScannerButtonPressed");

        /// <summary>
        /// Standard Win32 values: WM_SYSCOMMAND is the system-menu command message, and
        /// MF_BYPOSITION makes InsertMenu treat the position as an index rather than a command ID.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int MF_BYPOSITION = 0x0400;
        /// <summary>
        /// Command IDs for the two extra system-menu items. A WM_SYSCOMMAND handler tells them
        /// apart by these numbers.
        /// </summary>
        private const int HelpSysMenuID = 1000;
        private const int AboutSysMenuID = 1001;

        public SD_ButtonSetting gButtonSetting;
        private UtilityForm utilitySettingForm = null;
        private bool _stopScan = false;
        private bool isScanDone = true;
        private bool isFront = true;
        private bool isOddPage = true;
        public bool isRepeatOrAutoScanCompleted = false;
        public Queue imagesQueue = new Queue();
        public Bitmap multipagesBitmap = null;
        private BackgroundWorker mWorker;
        private int numberOfSelectedPages = 0;
        private int numberOfListViewTotalPages = 0;
        private int numberOfTotalPages = 0;
        private List<string> fileList = new List<string>();
        private List<string> previewFileList = new List<string>();
        private List<Bitmap> thumbnailList = new List<Bitmap>();
        private ImageCodecInfo imageCodecInfo = null;
        private string fileExtension = ".jpg";

        /// <summary>
        /// GetPrivateProfileInt returns nDefault when the section or key is not found in the INI
        /// file.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
        [DllImport("user32", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);
        [DllImport("user32", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32", CharSet = CharSet.Unicode)]
        private static extern bool InsertMenu(IntPtr hMenu, int wPosition, int wFlags, int wIDNewItem, string lpNewItem);
        [DllImport("ZJFIO.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FIOCreate(int format, IntPtr reserved);
        [DllImport("ZJFIO.dll", CharSet = CharSet.Unicode)]
        private static extern int FIOBeginWrite(IntPtr handle, string path);
        [DllImport("ZJFIO.dll", CharSet = CharSet.Unicode)]
        private static extern int FIOSetValueInt32(IntPtr handle, int valueType, int value);
        [DllImport("ZJFIO.dll", CharSet = CharSet.Unicode)]
        private static extern int FIODoWrite(IntPtr handle, IntPtr dib);
        [DllImport("ZJFIO.dll", CharSet = CharSet.Unicode)]
        private static extern int FIOEndWrite(IntPtr handle);
        [DllImport("ZJFIO.dll", CharSet = CharSet.Unicode)]
        private static extern int FIORelease(IntPtr handle);
        #endregion

        public mainForm(string[] args)
        {
            try
            {
                Log.Write("MainForm Start");

                // Localization must load before any localized text is used. On failure the message
                // is hard-coded English and the process exits at once.
                if (!MDLocalize.InitUICulture())
                {
                    MessageBox.Show("File Lost! please reinstall your application!");
                    Log.Write("MainForm End (!MDLocalize.InitUICulture())"); Log.EscapeChar("\n");
                    Environment.Exit(0);
                }

                MDUtilities.HandleUserConfigCorrupt();

                if (StartupForm == null)
                    StartupForm = new MDStartupForm();
                StartupForm.Show();
                StartupForm.Update();

                MDUtilities.CheckDotNetFramework4ClientProfile();
                MDUtilities.CheckABBYYFineReaderEngine();
                #region Control Button
                // Another instance is already running. The message is shown only on a plain launch
                // with no arguments; button or control-panel launches exit silently.
                if (MDUtilities.CheckAppRunningStatus())
                {
                    if (args.Length == 0)
                        MessageBox.Show(MDLocalize.GetString("Msg_AppRunning"), MDUtilities.twainAPName);
                    Environment.Exit(0);
                }
                else
                {
                    if (args.Length > 2)
                    {
                        // Launch options are read from args[1] (the action) and args[2] (the
                        // settings file name). args[0] is not used; with fewer than three
                        // arguments no launch option is read.
                        Log.Write(string.Format("MainForm : args[1] = {0}, args[2] = {1}", args[1], args[2]));
                        // The string comparisons are case-sensitive, so "scan" does not match and
                        // falls through to the error branch.
                        if (args[1].Equals("Scan"))
                        {
                            btnArgs2 = args[2];
                            btn_Status = BTNSTATUS.BTNSTATUS_SCAN;
                        }
                        else if (args[1].Equals("ShowUI"))
                        {
                            btnArgs2 = args[2];
                            btn_Status = BTNSTATUS.BTNSTATUS_SHOW;
                        }
                        else if (args[1].Equals("ShowUI_for_Control_Panel"))
                        {
                            btnArgs2 = args[2];
                            btn_Status = BTNSTATUS.BTNSTATUS_SHOW_FOR_CONTROL_PANEL;
                        }
                        else
                        {
                            // For example, arguments {"x", "Print", "a.dat"} show "Error
                            // Printa.dat" and end the process.
                            MessageBox.Show("Error " + args[1] + args[2]);
                            Environment.Exit(0);
                        }

                    }


                }
                #endregion

                // Runs before InitializeComponent and the Settings reload below, so the settings
                // file is written before any control reads settings.
                SaveDefaultUISettingsToFile(btnArgs2);

                InitializeComponent();
                // A form taller than the primary screen's working area is cut to that height, and
                // its width drops to the minimum width. For example, a 900-pixel form on a
                // 728-pixel work area becomes MinimumSize.Width by 728.
                if (Screen.PrimaryScreen.WorkingArea.Height < this.Size.Height)
                    this.Size = new Size(this.MinimumSize.Width, Screen.PrimaryScreen.WorkingArea.Height);

                Settings.Default.Reload();
                InitControls();

                // A window started from a scanner button or the control panel opens fully
                // transparent, so it does not flash before the requested action runs.
                if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
                    this.Opacity = 0.00;

                Log.Write("MainForm End");Log.EscapeChar("\n");
            }
            catch (Exception ex)
            {
                // The exception is logged and shown, but the constructor still returns normally.
                // The form keeps only the steps that finished before the exception was thrown.
                Log.Write(string.Format("MainForm End fail, ex.Message is {0}", ex.Message)); Log.EscapeChar("\n");
                MessageBox.Show(ex.Message, MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
