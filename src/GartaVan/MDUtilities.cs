/*
 * Shared static helpers and settings for the scanning application: install checks read from the
 * registry, thumbnail sizing and drawing, detection of a second running instance, output file
 * naming, decoding of button-scan setting blocks into structs, and discovery of cloud sync
 * folders. The static constructor runs before any member is first used and ends the process when
 * the installation key or its InstallPath folder is missing, so later code can rely on
 * ScanWizardDIInstallPath naming an existing folder. CheckCloudInstalledStatus must run before
 * GetCloudLocationPath for GOOGLEDRIVE and ONEDRIVE, because it stores the paths the latter
 * returns. All fields are public and mutable, so any caller can change sizes and paths that later
 * calls read.
 */
using GartaVan;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Printing;

namespace GartaVan
{
    public static class MDUtilities
    {
        /// <summary>
        /// Field initializers run in textual order before the static constructor body, so this path
        /// is already set when the constructor builds ScanWizardDIButtonScanFolder from it.
        /// </summary>
        public static string DefaultSaveDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Torviza ScanWizard DI (AP)");
        public static string DefaultBackupDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Torviza ScanWizard DI (AP)");

        /// <summary>
        /// Upper bounds in pixels per side: thumbNailSize for the thumbnail branch of
        /// CalculateThumbNailWidthHeight, previewSize for the other branch.
        /// </summary>
        public static int thumbNailSize = 120;
        public static int previewSize = 1000;

        public static string ocrDocumentProfileName = "DocumentConversion_Accuracy";
        public static string ocrBarcodeProfileName = "BarcodeRecognition";

        public static string barcodeFileName = "[BARCODE]";
        public static string barcodeErrorFolderName = "[BARCODEERROR]";

        public static string colorTypePattern = "[COLORTYPE]";
        public static string twainAPName = "Torviza ScanWizard DI (AP)";
        public static string twainDSName = "Torviza ScanWizard DI (TWAIN)";
        public static string ScanWizardDIInstallPath = String.Empty;
        public static string ScanWizardDIButtonScanFolder = String.Empty;
        public static string ScanWizardDIKey = @"Software\Torviza\ScanWizard .Doc";
        public static string OCREngineDeveloperSN = "<OCR_ENGINE_DEVELOPER_SN>";
        public static string OCREnginePath = String.Empty;
        public static Boolean bDIOCRInstalled = false;
        public static string OCREngineKey = @"Software\Torviza\ABBYY FineReader Engine V11 for Torviza";
        /// <summary>
        /// Must equal the registry's Version value exactly; any difference, including a missing
        /// value, ends the process in the engine check below.
        /// </summary>
        public static string OCREngineVersion = "11.10.00";
        /// <summary>
        /// The presence of either key is enough for CheckDotNetFramework4ClientProfile; their
        /// values are not read.
        /// </summary>
        public static string dotNetFramework4Client = @"Software\Microsoft\Net Framework Setup\NDP\v4\Client";
        public static string dotNetFramework4Full = @"Software\Microsoft\Net Framework Setup\NDP\v4\Full";
        public static string dotNetFrameworkDownloadWebsite = "http://go.microsoft.com/fwlink/?LinkId=131000";
        public static string defaultPDFReader = @"MIME\Database\Content Type\application/pdf";
        public static string googleDriveLocationPath = "";
        public static string oneDriveLocationPath = "";
        public static string APLogFilename = "AP_log.txt";

        public static int SettingHeaderSize = 584;
        public static int ScanToSettingSize = 626;
        public static int CopySettingSize = 308;
        public static int EmailSettingSize = 626;
        public static int OCRSettingSize = 630;
        public static int IDCardIdentifySettingSize = 626;
        public static int CardScanSettingSize = 626;
        public static int MultiDataStreamSize = 28;

        public static BARCODE_FUNCTION_TYPE barcodeFuncType = BARCODE_FUNCTION_TYPE.None;
        public static string barcodeString = String.Empty;

        public static BOOK_SCAN_SIDE bookScanSide = BOOK_SCAN_SIDE.LEFT;

        /// <summary>
        /// Extra bytes that CheckHDDAvailableFreeSpace adds to its fixed 100 MiB margin; at 0 only
        /// the margin is required.
        /// </summary>
        public static long fileSizeToCheck = 0;

        /// <summary>
        /// Runs once, before the first use of any member. When the install key or its InstallPath
        /// folder is missing it shows a message and exits, so no caller of this class continues on
        /// such a machine.
        /// </summary>
        static MDUtilities()
        {
            GartaVan.Log.Write("MDUtilities Start");
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(ScanWizardDIKey);
            if (regKey != null)
            {
                // A missing value gives null, and Directory.Exists(null) returns false, so that
                // case takes the same exit as a missing folder.
                ScanWizardDIInstallPath = (string)regKey.GetValue("InstallPath");
                ScanWizardDIButtonScanFolder = DefaultSaveDirectory + @"" + "\\Button";

                if (!Directory.Exists(ScanWizardDIInstallPath))
                {
                    GartaVan.Log.Write(String.Format("MDUtilities End fail , ScanWizardDIInstallPath({0}) not exist", ScanWizardDIInstallPath));
                    System.Windows.Forms.MessageBox.Show(MDLocalize.GetString("Msg_DIInstalled"), twainAPName);
                    // Environment.Exit ends the process from inside type initialization; control
                    // never returns to the member access that triggered it.
                    Environment.Exit(0);
                }
            }
            else
            {
                GartaVan.Log.Write(String.Format("MDUtilities End fail (regKey == null, MDUtilities.ScanWizardDIKey = {0})", ScanWizardDIKey));
                System.Windows.Forms.MessageBox.Show(MDLocalize.GetString("Msg_DIInstalled"), twainAPName);
                Environment.Exit(0);
            }
            GartaVan.Log.Write("MDUtilities End");
        }

        /// <summary>
        /// Returns true when the directory already exists or was created, false on any exception;
        /// CreateDirectory also creates missing parent directories.
        /// </summary>
        public static bool CheckAndCreateDirectory(string str)
        {
            try
            {
                //Check if directory exist...
                if (!System.IO.Directory.Exists(str))
                {
                    System.IO.Directory.CreateDirectory(str);
                    return true;
                }
                else { return true; }
            }
            catch
            {
                System.Console.WriteLine("Failed to create " + str + " directory...");
                return false;
            }
        }

        /// <summary>
        /// Clamps each side to the limit, shrinks the shorter side to keep the aspect ratio, then
        /// for thumbnails raises the shorter side to 95 and rescales the other with integer
        /// division. A 3000x2000 thumbnail: 120x120, height becomes 2000/3000*120 = 80; 80 &lt; 95,
        /// so width = 3000*95/2000 = 142 and the result is 142x95, wider than thumbNailSize. The
        /// same image as a preview gives 1000x666. Small images grow: 50x40 becomes 118x95.
        /// </summary>
        public static Point CalculateThumbNailWidthHeight(int imgWidth, int imgHeight, bool isThumbnail)
        {
            int thumbWidth = 0;
            int thumbHeight = 0;

            if (isThumbnail)
            {
                thumbWidth = imgWidth > thumbNailSize ? thumbNailSize : imgWidth;
                thumbHeight = imgHeight > thumbNailSize ? thumbNailSize : imgHeight;
            }
            else
            {
                thumbWidth = imgWidth > previewSize ? previewSize : imgWidth;
                thumbHeight = imgHeight > previewSize ? previewSize : imgHeight;
            }

            int width = thumbWidth;
            int height = thumbHeight;
            if (imgWidth > imgHeight)
                height = (int)(((float)imgHeight / (float)imgWidth) * width);
            else if (imgWidth < imgHeight)
                width = (int)(((float)imgWidth / (float)imgHeight) * height);

            // A zero width or height makes the integer divisions in this branch throw
            // DivideByZeroException; the float steps above do not throw.
            if (isThumbnail)
            {
                if (height < 95)
                {
                    width = imgWidth * 95 / imgHeight;
                    height = 95;
                }

                // Checked after the height step: a wide or square image already has width of at
                // least 95 here, so only tall images change, and a small tall one such as 40x50
                // passes through both steps and ends at 95x118.
                if (width < 95)
                {
                    width = 95;
                    height = imgHeight * 95 / imgWidth;
                }
            }

            return new Point(width, height);
        }

        /// <summary>
        /// Draws bmp centred into a new 64bpp premultiplied-ARGB canvas no larger than the source,
        /// keeping its aspect ratio. Example: a 400x200 bitmap asked for 120x120 gets a 120x120
        /// canvas, drawn 120 wide and 200/400*120 = 60 high at x = 0, y = 60 - 30 = 30.
        /// </summary>
        public static System.Drawing.Image GetThumbNail(Bitmap bmp, int imgWidth, int imgHeight)
        {
            try
            {
                // A null bitmap is replaced by a blank one of the requested size, so the result is
                // then an empty canvas.
                if (bmp == null)
                {
                    bmp = new Bitmap(imgWidth, imgHeight);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // Clamping to the source size means a small bitmap is never scaled up here, unlike in
            // CalculateThumbNailWidthHeight.
            imgWidth = bmp.Width > imgWidth ? imgWidth : bmp.Width;
            imgHeight = bmp.Height > imgHeight ? imgHeight : bmp.Height;

            Bitmap newImg = new Bitmap(imgWidth, imgHeight, PixelFormat.Format64bppPArgb);
            try
            {
                Graphics g = Graphics.FromImage(newImg);
                int width = imgWidth;
                int height = imgHeight;
                if (bmp.Width > bmp.Height)
                    height = (int)(((float)bmp.Height / (float)bmp.Width) * width);
                else if (bmp.Width < bmp.Height)
                    width = (int)(((float)bmp.Width / (float)bmp.Height) * height);

                int x = imgWidth / 2 - (width / 2);
                int y = imgHeight / 2 - (height / 2);


                g.PixelOffsetMode = PixelOffsetMode.None;
                g.InterpolationMode = InterpolationMode.Bilinear;
                g.DrawImage(bmp, x, y, width, height);
                g.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                // The source bitmap is disposed whether or not drawing succeeded, so the caller
                // gives up the bitmap it passed in.
                bmp.Dispose();
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();

            // If drawing threw, this is the canvas as the failed draw left it.
            return newImg;
        }

        /// <summary>
        /// Case-sensitive substring match on process names, so this process itself counts, as does
        /// any process whose name merely contains appName.
        /// </summary>
        public static bool IsProcessOpen(string appName)
        {
            Process tmp;
            Process[] localAll = Process.GetProcesses();
            for (int i = 0; i < localAll.Length; i++)
            {
                tmp = localAll[i];
                if (tmp.ProcessName.Contains(appName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when at least one other copy of this program appears to be running besides
        /// the current one.
        /// </summary>
        public static bool CheckAppRunningStatus()
        {
            Process currentProc = Process.GetCurrentProcess();
            // Under Mono another instance's ProcessName is the runtime's ("mono-sgen"), so the
            // instances are the runtime's processes whose command line names this program.
            if (Type.GetType("Mono.Runtime") != null)
                return Directory.GetDirectories("/proc").Count(d => Path.GetFileName(d).All(char.IsDigit) && File.Exists(d + "/comm")
                    && File.ReadAllText(d + "/comm").StartsWith("mono") && File.ReadAllText(d + "/cmdline").Contains(MDUtilities.twainAPName + ".exe")) > 1;
            // Off Mono the name check only gates the count; the count uses the exact name of this
            // process, so two processes with that name, this one included, give true and one gives
            // false.
            if (IsProcessOpen(MDUtilities.twainAPName))
            {
                if (Process.GetProcessesByName(currentProc.ProcessName).Length > 1)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Tries the path, then the same directory and base name with (1), (2) and so on before the
        /// extension, always built from the original name: if out\scan.pdf and out\scan(1).pdf
        /// exist, the result is out\scan(2).pdf. A free path is returned unchanged; the separator
        /// is a literal backslash.
        /// </summary>
        public static string AutoAddIndexToFileName(string exportFilePath)
        {
            string newFilePath = exportFilePath;
            int checkIndex = 1;
            while (File.Exists(newFilePath))
            {
                newFilePath = Path.GetDirectoryName(exportFilePath) + @"\" + Path.GetFileNameWithoutExtension(exportFilePath) + "(" + checkIndex + ")" + Path.GetExtension(exportFilePath);
                checkIndex++;
            }
            return newFilePath;
        }

        /// <summary>
        /// Reads the OCR engine's install path and version from the registry and ends the process
        /// when the key, the folder or the exact version is missing. bDIOCRInstalled becomes true
        /// only when all three pass; every failing branch exits, so a return always means the
        /// checks passed.
        /// </summary>
        public static void CheckABBYYFineReaderEngine()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(OCREngineKey);
            if (regKey != null)
            {
                OCREnginePath = (string)regKey.GetValue("InstallPath");
                if (Directory.Exists(OCREnginePath))
                {
                    // CompareTo returns non-zero for a null Version value as well as for a
                    // different one, so both lead to the exit.
                    if (OCREngineVersion.CompareTo((string)regKey.GetValue("Version")) != 0)
                    {
                        string str = String.Format(MDLocalize.GetString("Msg_OCREngineVersionNotMatch"), OCREngineVersion);
                        System.Windows.Forms.MessageBox.Show(str, twainAPName);
                        Environment.Exit(0);
                    }
                    bDIOCRInstalled = true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(MDLocalize.GetString("Msg_OCREngineNotFound"), twainAPName);
                    GartaVan.Log.Write(String.Format("CheckABBYYFineReaderEngine End fail ('{0}' Not Exist)", OCREnginePath));
                    Environment.Exit(0);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(MDLocalize.GetString("Msg_OCREngineNotFound"), twainAPName);
                GartaVan.Log.Write("CheckABBYYFineReaderEngine End fail (regKey == null)");
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Acts only when neither registry key exists: it shows a small dialog and then ends the
        /// process, whichever way the dialog is left.
        /// </summary>
        public static void CheckDotNetFramework4ClientProfile()
        {
            RegistryKey regKeyClient = Registry.LocalMachine.OpenSubKey(dotNetFramework4Client);
            RegistryKey regKeyFull = Registry.LocalMachine.OpenSubKey(dotNetFramework4Full);
            if (regKeyClient == null && regKeyFull == null)
            {
                System.Windows.Forms.Form promptForm = new System.Windows.Forms.Form();
                promptForm.Text = twainAPName;
                promptForm.MinimizeBox = false;
                promptForm.MaximizeBox = false;
                promptForm.AutoSize = true;
                promptForm.StartPosition = FormStartPosition.CenterScreen;
                promptForm.FormBorderStyle = FormBorderStyle.FixedDialog;

                Label promptLabel = new Label();
                promptLabel.Location = new Point(12, 12);
                promptLabel.AutoSize = true;
                promptLabel.Text = MDLocalize.GetString("Msg_DotNetFrameworkNotInstall");
                promptForm.Controls.Add(promptLabel);

                LinkLabel.Link link = new LinkLabel.Link();
                link.LinkData = dotNetFrameworkDownloadWebsite;
                LinkLabel downloadLink = new LinkLabel();
                downloadLink.AutoSize = true;
                downloadLink.Text = MDLocalize.GetString("Msg_MSDLWebsite");
                downloadLink.Links.Add(link);
                // The layout stacks vertically from the label's auto-sized height: label at 12,12,
                // link 24 pixels below it, OK button centred 24 below the link, form bottom 24
                // below the button.
                downloadLink.Location = new Point(24, promptLabel.Height + 24);
                // Both click handlers exit the process themselves; closing the dialog any other
                // way returns from ShowDialog and reaches the exit after it.
                downloadLink.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
                promptForm.Controls.Add(downloadLink);

                promptForm.Width = promptLabel.Width + 24;
                Button okButton = new Button();
                okButton.Text = MDLocalize.GetString("Utilities_OK");
                okButton.Location = new Point(promptForm.Width / 2 - okButton.Width / 2, downloadLink.Bottom + 24);
                okButton.Click += new EventHandler(okButton_Click);
                promptForm.Controls.Add(okButton);
                promptForm.Height = okButton.Bottom + 24;

                promptForm.ShowDialog();
                GartaVan.Log.Write("CheckDotNetFramework4ClientProfile End fail");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Opens the link's stored data, set to dotNetFrameworkDownloadWebsite above, through the
        /// shell, then exits.
        /// </summary>
        static void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(e.Link.LinkData as string);
            Environment.Exit(0);
        }

        static void okButton_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Reads sizeOfBytes bytes from br, advancing it, copies them to unmanaged memory and
        /// marshals them into the setting struct chosen by type. The bytes must cover that struct's
        /// marshalled size, since PtrToStructure reads that many from the buffer. PtrToStructure
        /// returns a new managed copy, so the buffer is freed before the boxed struct is returned.
        /// </summary>
        public static object GetButtonScanFunctionStruct(System.IO.BinaryReader br, int sizeOfBytes, FunctionTypes type)
        {
            // ReadBytes returns fewer bytes near the end of the stream, and the buffer is sized
            // from what was actually read.
            byte[] bytes = br.ReadBytes(sizeOfBytes);
            IntPtr buf = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, buf, bytes.Length);

            // Stays null for a FunctionTypes value not listed in the switch.
            object returnValue = null;
            switch (type)
            {
                case FunctionTypes.ScanTo:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_ScanToSetting));
                    break;
                case FunctionTypes.Copy:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_CopySetting));
                    break;
                case FunctionTypes.Email:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_EmailSetting));
                    break;
                case FunctionTypes.OCR:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_OCRSetting));
                    break;
                case FunctionTypes.IDCardIdentify:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_IDCardIdentifySetting));
                    break;
                case FunctionTypes.CardScan:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_CardScanSetting));
                    break;
                case FunctionTypes.MultiDataStream:
                    returnValue = Marshal.PtrToStructure(buf, typeof(SD_MultiDataStream));
                    break;
            }
            Marshal.FreeHGlobal(buf);
            return returnValue;
        }

        /// <summary>
        /// Appends the extension without removing an existing one: scan.jpg with PDF gives
        /// scan.jpg.pdf. Values not listed fall back to .docx.
        /// </summary>
        public static string combineSaveFilenameAndFileExtension(string sourceImagePath, OCR_FILEFORMAT extension)
        {
            switch (extension)
            {
                case OCR_FILEFORMAT.DOCX:
                    return (sourceImagePath + ".docx");
                case OCR_FILEFORMAT.PDF:
                    return (sourceImagePath + ".pdf");
                case OCR_FILEFORMAT.PPTX:
                    return (sourceImagePath + ".pptx");
                case OCR_FILEFORMAT.RTF:
                    return (sourceImagePath + ".rtf");
                case OCR_FILEFORMAT.TXT:
                    return (sourceImagePath + ".txt");
                case OCR_FILEFORMAT.XLS:
                    return (sourceImagePath + ".xls");
                case OCR_FILEFORMAT.XLSX:
                    return (sourceImagePath + ".xlsx");
                case OCR_FILEFORMAT.XML:
                    return (sourceImagePath + ".xml");
                default:
                    return (sourceImagePath + ".docx");
            }
        }

        /// <summary>
        /// Tests writability by creating a randomly named file with a one-byte buffer and
        /// DeleteOnClose; disposing it removes the file. A missing directory or denied access lands
        /// in the catch, returning false or, with throwIfFails, rethrowing the original exception.
        /// </summary>
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                using (var fs = File.Create(
                    Path.Combine(
                        dirPath,
                        Path.GetRandomFileName()
                    ),
                    1,
                    FileOptions.DeleteOnClose)
                )
                { }
                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }

        /// <summary>
        /// Only the existence of the class key for the PDF content type is checked; no value under
        /// it is read.
        /// </summary>
        public static bool CheckPdfReaderAvailable()
        {
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(defaultPDFReader);
            if (regKey == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Decides per CLOUD_TYPE whether the sync client is present and, for GOOGLEDRIVE and
        /// ONEDRIVE, stores the folder found in googleDriveLocationPath or oneDriveLocationPath for
        /// GetCloudLocationPath. Types not listed take the ONEDRIVE branch.
        /// </summary>
        public static bool CheckCloudInstalledStatus(CLOUD_TYPE type)
        {
            GartaVan.Log.Write("CheckCloudInstalledStatus Start");
            RegistryKey regKey = null;
            string personalAccountKeystring = "Software\\Microsoft\\SkyDrive";
            string businessAccountkeyString = "Software\\Microsoft\\Windows\\CurrentVersion\\SkyDrive";
            const string OneDriveKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\SyncRootManager";

            string dbPath = null;
            bool isInstalled = false;
            switch (type)
            {
                case CLOUD_TYPE.DROPBOX:
                    // DROPBOX counts as installed when host.db exists in roaming AppData or,
                    // failing that, in local AppData.
                    dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dropbox\\host.db");
                    if (!File.Exists(dbPath))
                        dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dropbox\\host.db");

                    isInstalled = File.Exists(dbPath);

                    GartaVan.Log.Write(String.Format("CheckCloudInstalledStatus : DROPBOX - dbPath = {0}", dbPath));
                    GartaVan.Log.Write(String.Format("CheckCloudInstalledStatus : DROPBOX - isInstalled = {0}", isInstalled));
                    break;
                case CLOUD_TYPE.GOOGLEDRIVE:
                    // GetGoogleDriveDirectory returns an empty string on any failure, which leaves
                    // isInstalled false; the field is overwritten either way.
                    googleDriveLocationPath = GetGoogleDriveDirectory();
                    if(!string.IsNullOrEmpty(googleDriveLocationPath))
                        isInstalled = true;

                    GartaVan.Log.Write(String.Format("CheckCloudInstalledStatus : GOOGLEDRIVE - googleDriveLocationPath = {0}", googleDriveLocationPath));
                    GartaVan.Log.Write(String.Format("CheckCloudInstalledStatus : GOOGLEDRIVE - isInstalled = {0}", isInstalled));
                    break;
                case CLOUD_TYPE.ONEDRIVE:
                default:
                    // ONEDRIVE tries, in order, the personal key's UserFolder, the business key's
                    // UserFolder, and the sync-root registry entries. The last is reached only
                    // when the business key is absent; a business key without UserFolder ends the
                    // search. oneDriveLocationPath changes only on success, so an earlier value
                    // survives a failed check.
                    regKey = Registry.CurrentUser.OpenSubKey(personalAccountKeystring);
                    if (regKey != null)
                    {
                        object obj = regKey.GetValue("UserFolder");
                        if (obj != null)
                        {
                            oneDriveLocationPath = regKey.GetValue("UserFolder").ToString();
                            if (!string.IsNullOrEmpty(oneDriveLocationPath))
                                isInstalled = true;
                        }
                        else
                        {
                            regKey = Registry.CurrentUser.OpenSubKey(businessAccountkeyString);           
                            if (regKey != null)
                            {
                                obj = regKey.GetValue("UserFolder");
                                if (obj != null)
                                {
                                    oneDriveLocationPath = regKey.GetValue("UserFolder").ToString();
                                    if (!string.IsNullOrEmpty(oneDriveLocationPath))
                                        isInstalled = true;
                                }
                            }
                            else
                            {
                                using (var key =
                                RegistryKey.OpenBaseKey(
                                    RegistryHive.LocalMachine,
                                    (Environment.Is64BitOperatingSystem) ? RegistryView.Registry64 : RegistryView.Registry32)
                                )
                                {
                                    regKey = key.OpenSubKey(OneDriveKeyName);
                                    const string VendorUniqueId = "OneDrive";
                                    if (regKey != null)
                                    {
                                        // Sync-root subkeys are matched by OneDrive! followed by
                                        // the current user's SID string, and the UserSyncRoots
                                        // value is named by that same SID.
                                        string userId = WindowsIdentity.GetCurrent().User.ToString();
                                        string accountId = VendorUniqueId + "!" + userId;

                                        string[] vendorList = regKey.GetSubKeyNames();
                                        foreach (string vendor in vendorList)
                                        {
                                            if (vendor.Contains(accountId))
                                            {
                                                regKey = key.OpenSubKey(OneDriveKeyName + "\\" + vendor + "\\UserSyncRoots");
                                                if (regKey != null)
                                                {
                                                    obj = regKey.GetValue(userId);
                                                    if (obj != null)
                                                    {
                                                        oneDriveLocationPath = obj.ToString();
                                                        if (!string.IsNullOrEmpty(oneDriveLocationPath))
                                                            isInstalled = true;
                                                    }
                                                }
                                                // Only the first matching subkey is tried; the loop
                                                // stops there whether or not a path was found.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same business-key lookup and sync-root fallback as when the personal key
                        // exists without UserFolder.
                        regKey = Registry.CurrentUser.OpenSubKey(businessAccountkeyString);
                        if (regKey != null)
                        {
                            object obj = regKey.GetValue("UserFolder");
                            if (obj != null)
                            {
                                oneDriveLocationPath = regKey.GetValue("UserFolder").ToString();
                                if (!string.IsNullOrEmpty(oneDriveLocationPath))
                                    isInstalled = true;
                            }
                        }
                        else
                        {
                            using (var key =
                                RegistryKey.OpenBaseKey(
                                    RegistryHive.LocalMachine,
                                    (Environment.Is64BitOperatingSystem) ? RegistryView.Registry64 : RegistryView.Registry32)
                                )
                            {
                                regKey = key.OpenSubKey(OneDriveKeyName);
                                const string VendorUniqueId = "OneDrive";
                                if (regKey != null)
                                {
                                    string userId = WindowsIdentity.GetCurrent().User.ToString();
                                    string accountId = VendorUniqueId + "!" + userId;

                                    string[] vendorList = regKey.GetSubKeyNames();
                                    foreach (string vendor in vendorList)
                                    {
                                        if (vendor.Contains(accountId))
                                        {
                                            regKey = key.OpenSubKey(OneDriveKeyName + "\\" + vendor + "\\UserSyncRoots");
                                            if (regKey != null)
                                            {
                                                object obj = regKey.GetValue(userId);
                                                if (obj != null)
                                                {
                                                    oneDriveLocationPath = obj.ToString();
                                                    if (!string.IsNullOrEmpty(oneDriveLocationPath))
                                                        isInstalled = true;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    GartaVan.Log.Write(String.Format("CheckCloudInstalledStatus : ONEDRIVE - oneDriveLocationPath = {0}", oneDriveLocationPath));
                    GartaVan.Log.Write(String.Format("CheckCloudInstalledStatus : ONEDRIVE - isInstalled = {0}", isInstalled));
                    break;
            }
            GartaVan.Log.Write("CheckCloudInstalledStatus End");
            return isInstalled;
        }

        /// <summary>
        /// Returns the cloud folder for the type stored in settings. DROPBOX is read fresh from the
        /// second line of host.db, Base64-decoded as UTF-8; a missing file, fewer than two lines or
        /// invalid Base64 throws out of this method. GOOGLEDRIVE and ONEDRIVE return what
        /// CheckCloudInstalledStatus last stored, or the field's initial value if it never stored
        /// one.
        /// </summary>
        public static string GetCloudLocationPath()
        {
            GartaVan.Log.Write("GetCloudLocationPath Start");

            string dbPath = null;
            string locationPath = null;

            switch ((CLOUD_TYPE)GartaVan.Properties.Settings.Default.MAIN_CloudTypeIndex)
            {
                case CLOUD_TYPE.DROPBOX:
                    dbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dropbox\\host.db");
                    if (!File.Exists(dbPath))
                        dbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dropbox\\host.db");

                    string[] lines = System.IO.File.ReadAllLines(dbPath);
                    byte[] base64EncodedBytes = System.Convert.FromBase64String(lines[1]);
                    locationPath = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);                    
                    break;
                case CLOUD_TYPE.GOOGLEDRIVE:
                    locationPath = googleDriveLocationPath;
                    break;
                case CLOUD_TYPE.ONEDRIVE:
                default:
                    locationPath = oneDriveLocationPath;
                    break;
            }

            GartaVan.Log.Write(String.Format("GetCloudLocationPath : locationPath = {0}", locationPath));
            GartaVan.Log.Write("GetCloudLocationPath End");
            return locationPath;
        }

        /// <summary>
        /// Takes the first non-empty sync_config.db of the two candidate locations under local
        /// AppData and reads data_value from the row whose entry_key is local_sync_root_path. Every
        /// failure, including no database, no row or a blank value, becomes string.Empty through
        /// the catch.
        /// </summary>
        public static string GetGoogleDriveDirectory()
        {
            try
            {
                var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var sqliteFilename = @"sync_config.db";
                var possibleLocations = new[] { @"Google\Drive\" + sqliteFilename, @"Google\Drive\user_default\" + sqliteFilename };
                var sqliteDbPath = possibleLocations.Where(p => File.Exists(Path.Combine(appDataPath, p)) && new FileInfo(Path.Combine(appDataPath, p)).Length > 0)
                    .Select(p => Path.Combine(appDataPath, p)).FirstOrDefault();

                if (sqliteDbPath == null)
                    throw new FileNotFoundException("Cannot find Google Drive sync database", sqliteFilename);

                // The builder quotes the path, so that spaces, semicolons and quotes in it don't
                // break the connection string.
                SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder(@"Version=3;New=False;Compress=True;");
                builder.DataSource = sqliteDbPath;
                string cs = builder.ConnectionString;

                using (var dbconn = new SQLiteConnection(cs))
                using (var cmd = new SQLiteCommand(@"select * from data where entry_key='local_sync_root_path'", dbconn))
                {
                    dbconn.Open();
                    var reader = cmd.ExecuteReader();
                    // The result of Read is not checked; with no row the indexer throws, which the
                    // catch turns into an empty string.
                    reader.Read();
                    var localRootPath = reader["data_value"].ToString();
                    if (String.IsNullOrWhiteSpace(localRootPath))
                        throw new InvalidDataException("Cannot read 'local_sync_root_path' from Google Drive configuration db");

                    // Remove junk from resulting path
                    if (localRootPath.StartsWith(@"\\?\"))
                        localRootPath = localRootPath.Substring(@"\\?\".Length);

                    // For example, \\?\D:\Sync is returned as D:\Sync.
                    return localRootPath;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes one entry: a line break and "Log Entry :" with local time then date, the message
        /// after "  :", and a dashed separator. The writer is neither flushed nor closed; the
        /// caller owns it.
        /// </summary>
        public static void Log(String logMessage, TextWriter w) 
        { 
            w.Write("\r\nLog Entry : "); 
            w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString()); 
            w.WriteLine("  :{0}", logMessage); 
            w.WriteLine("-------------------------------"); 
        }

        /// <summary>
        /// Echoes every remaining line of r to the console until ReadLine returns null; r stays
        /// open.
        /// </summary>
        public static void DumpLog(StreamReader r) 
        { 
            String line; 
            while ((line = r.ReadLine()) != null) 
            { 
                Console.WriteLine(line); 
            } 
        } 

        /// <summary>
        /// Compares each drive's Name with the path's root, ignoring case, so C:\scans\a.jpg
        /// matches drive C:\. A relative path, whose root is empty, or a UNC share matches no drive
        /// and returns false.
        /// </summary>
        public static bool CheckHDDAvailableFreeSpace(string filePath)
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.Name.Equals(Path.GetPathRoot(filePath), StringComparison.OrdinalIgnoreCase))
                {
                    //Check if the free space is larger than the preset value of 100MB + one image file size
                    if (drive.AvailableFreeSpace > (fileSizeToCheck + 100 * 1024 * 1024))
                    {
                        // Free space must exceed the margin strictly: with fileSizeToCheck at 5
                        // MiB, exactly 110,100,480 free bytes still fail.
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loading the settings parses the user's settings file. If parsing fails, the user is told,
        /// the file is deleted, and the settings load again, with their defaults. The settings
        /// themselves load here because under Mono OpenExeConfiguration(PerUserRoamingAndLocal)
        /// opens another file than the one the settings are kept in.
        /// </summary>
        public static void HandleUserConfigCorrupt()
        {
            try
            {
                // Only ConfigurationErrorsException is caught; any other error while loading
                // propagates to the caller.
                GartaVan.Properties.Settings.Default.Reload();
                // Mono parses the file only when a setting is first read.
                int scanModeIndex = GartaVan.Properties.Settings.Default.MAIN_ScanModeIndex;
            }
            catch (ConfigurationErrorsException ex)
            {
                // The exception names the file that failed to parse; if it names none or that file
                // is gone, nothing is deleted and the error is dropped.
                string ConfigFilePath = ex.Filename;

                if (File.Exists(ConfigFilePath))
                {
                    string msg = string.Format(MDLocalize.GetString("Msg_DeleteUserConfig"), twainAPName, twainAPName);
                    System.Windows.Forms.MessageBox.Show(msg, twainAPName);
                    File.Delete(ConfigFilePath);
                    // This second Reload is outside the try, so if it fails the exception reaches
                    // the caller.
                    GartaVan.Properties.Settings.Default.Reload();
                }
                else
                {
                    //If this code is reached, there is some odd issue with config file permissions.
                }
            }
        }

        /// <summary>
        /// Removes the directory only when it holds no files and no subdirectories. Returns true
        /// whether it deleted it, left a non-empty one in place or found none; false only when an
        /// exception is caught, for example when deletion is refused.
        /// </summary>
        public static bool CheckAndDeleteDirectory(string str)
        {
            try
            {
                //Check if directory exist...
                if (System.IO.Directory.Exists(str))
                {
                    if (System.IO.Directory.GetFiles(str).Length == 0 && System.IO.Directory.GetDirectories(str).Length == 0)
                        System.IO.Directory.Delete(str);
                    return true;
                }
                else { return true; }
            }
            catch
            {
                System.Console.WriteLine("Failed to Delete " + str + " directory...");
                return false;
            }
        }
    }
}
