using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Resources;
using Microsoft.Win32;

/// <summary>
/// OCRエンジン 設定関係
/// </summary>
internal class FreConfig
{
    /// <summary>
    /// Returns the OCR engine's library folder under GartaVan.MDUtilities.OCREnginePath; both the
    /// 64-bit and 32-bit branches give the same folder.
    /// </summary>
    public static string GetDllFolder()
    {
        if (is64BitConfiguration())
        {
            return GartaVan.MDUtilities.OCREnginePath + "\\ABBYY bin";
        }
        else
        {
            return GartaVan.MDUtilities.OCREnginePath + "\\ABBYY bin";
        }
    }

    // Gets FRE developer serial number from environment
    public static string GetDeveloperSN()
    {
        return GartaVan.MDUtilities.OCREngineDeveloperSN;
    }

    /// <summary>
    /// The sample folder is a fixed absolute path and does not depend on OCREnginePath.
    /// </summary>
    public static string GetSamplesFolder()
    {
        return "C:\\Documents and Settings\\All Users\\Application Data\\ABBYY\\SDK\\11\\FineReader Engine\\Samples";
    }

    // Checks if this App is launched in 64-bit configuration
    private static bool is64BitConfiguration()
    {
        // A pointer is 8 bytes only in a 64-bit process, so this reflects how the process runs,
        // not the operating system.
        return IntPtr.Size == 8;
    }
}
