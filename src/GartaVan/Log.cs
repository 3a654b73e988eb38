/*
 * Writes an optional text log for the process. The static constructor reads an integer key "write"
 * in the "log" section of DocUI.ini in the startup folder. When it is nonzero, the constructor
 * opens a numbered .Log file in a temp folder on the desktop's drive root and keeps that writer
 * open. Write and EscapeChar append a line and flush, and both return at once when logging was not
 * switched on.
 */
using System;
using System.IO;

using System.Windows.Forms;

namespace GartaVan
{
    public class Log
    {
        /// <summary>
        /// Shared writer opened once by the static constructor and not closed anywhere in this
        /// class.
        /// </summary>
        private static StreamWriter file = null;
        private static bool islog = false;
        private static string logDirectoryName = "";

        /// <summary>
        /// Runs once, before the first use of any member, so a change to the ini setting takes
        /// effect only on the next process start.
        /// </summary>
        static Log()
        {
            string iniDir = Path.Combine(Application.StartupPath, "DocUI.ini");
            if (0 == mainForm.GetPrivateProfileInt("log", "write", 0, iniDir))
                return;

            islog = true;

            string fileName = "";
            string logDirectory = "c:\\";
            // For example, a desktop under C:\Users\name\Desktop gives the root C:\ and then
            // C:\temp. This overwrites the earlier "c:\\" value.
            logDirectory = System.IO.Path.GetPathRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));
            logDirectory = Path.Combine(logDirectory, "temp");

            DirectoryInfo dir = Directory.CreateDirectory(logDirectory);
            if (!dir.Exists)
            {
                MessageBox.Show(null, string.Format("can not create {0}.", logDirectory), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // If no file matches, iLogMax stays 0 and the file name becomes GartaVan0000.Log.
            int iLogIndex = 0;
            int iLogMax = 0;
            bool IsExist = false;
            string sLogIndex = "";

            string[] files = Directory.GetFiles(logDirectory);
            foreach (string name in files)
            {
                // Only names of the form GartaVanNNNN.Log count, and the extension match is
                // case-sensitive.
                if (Path.GetExtension(name).CompareTo(".Log") == 0)
                {
                    sLogIndex = Path.GetFileNameWithoutExtension(name);
                    if (sLogIndex.Length == 14)
                    {
                        if (sLogIndex.Substring(0, 10).CompareTo("GartaVan") == 0)
                        {
                            iLogIndex = int.Parse(sLogIndex.Substring(10, 4));
                            iLogMax = iLogMax < iLogIndex ? iLogIndex : iLogMax;
                            IsExist = true;
                        }
                    }
                }
            }

            // For example, existing indexes 3 and 7 give a new index of 8.
            if (IsExist)
                iLogMax += 1;
            // Past 9999 the index returns to 0000, and that older file is then deleted below.
            if (iLogMax > 9999)
                iLogMax = 0;

            fileName = logDirectory + @"\GartaVan" + iLogMax.ToString("D4") + ".Log";

            // Deleting the file first means a reused index starts with an empty log.
            if (File.Exists(fileName))
                File.Delete(fileName);
            file = File.AppendText(fileName);

            logDirectoryName = Path.GetDirectoryName(fileName);
        }

        public static bool Islog
        {
            get { return islog; }
        }

        public static string LogDirectoryName
        {
            get { return logDirectoryName; }
        }

        /// <summary>
        /// Writes the message exactly as given, without the timestamp prefix that Write adds.
        /// </summary>
        public static void EscapeChar(string logMessage)
        {
            if (!islog)
                return;

            file.WriteLine(logMessage);
            file.Flush();
        }

        public static void Write(string logMessage)
        {
            if (!islog)
                return;

            // The line is the short date in the current culture, then the zero-padded time with
            // milliseconds, then the message.
            file.WriteLine("{0} , {1:00}:{2:00}:{3:00}.{4:000} : {5}", DateTime.Now.ToShortDateString(),
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond, logMessage);
            // Flushing after every line keeps earlier lines on disk even if the process ends
            // abruptly.
            file.Flush();
        }
    }
}
