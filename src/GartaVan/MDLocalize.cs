/*
 * Chooses a user-interface language at startup and serves localized strings in it. InitUICulture
 * looks in the application's startup folder for a culture subfolder that holds the satellite
 * resource file. It sets the calling thread's UI culture to the first match and saves that culture
 * and a ResourceManager in static fields. GetString looks up keys under a lock, first switching
 * whichever thread calls it to the saved culture so that every thread gets the same language.
 * InitUICulture must succeed before GetString is called, because the lookup uses the saved
 * ResourceManager.
 */
using System;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GartaVan
{
    /// <summary>
    /// Localized resources for the TWAIN Application.
    /// </summary>
    internal static class MDLocalize
    {
        public static Boolean InitUICulture() 
        {
            String strLocFileName;
            try
            {
                // This is the satellite file name searched for in each culture folder; a name of
                // "X" gives "X.resources.dll".
                strLocFileName = MDUtilities.twainAPName + ".resources.dll";

                // Folders are tried in this fixed order and the first one that exists wins, so
                // when both "fr" and "de" are present, French is chosen.
                if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "en-US", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "fr", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "de", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "it-IT", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "pl", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "pt", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "es-ES", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "zh-CN", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "zh-TW", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "ja-JP", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                }
                else if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "ko", strLocFileName)))
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko");
                }
                else
                    return false;
                
                oUICulture = Thread.CurrentThread.CurrentUICulture;
                // The base name must match the namespace-qualified name of the resources embedded
                // in this assembly.
                oResMgr = new ResourceManager("GartaVan.Localize.localizeRes", System.Reflection.Assembly.GetExecutingAssembly());

                if(null != oResMgr)
                    return true;
                else
                    return false;
            }
            catch
            {
                // Any exception thrown while checking folders or creating a culture is reported as
                // failure instead of being thrown.
                return false;
            }
        }

        public static String GetString(String str)
        {
            lock(objForLock)
            {
                // ResourceManager.GetString uses the current thread's UI culture, so a thread
                // running under another culture would otherwise get text in a different language.
                if (Thread.CurrentThread.CurrentUICulture != oUICulture)
                    Thread.CurrentThread.CurrentUICulture = oUICulture;

                // Returns null when the key is not found in the chosen culture or its fallbacks.
                return oResMgr.GetString(str);
            }
        }

        private static ResourceManager oResMgr = null;
        private static Object objForLock = new object();
        /// <summary>
        /// Holds the culture chosen by InitUICulture and stays null until a folder matches.
        /// </summary>
        private static CultureInfo oUICulture = null;
    }
}
