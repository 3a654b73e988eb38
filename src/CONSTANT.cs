/*
 * Declares two enums with explicit integer values: timer commands and scan source choices.
 */
using System.Windows.Forms;
using NTwain;
using NTwain.Data;


public enum Timer_Action
{
    START = 0,
    STOP = 1,
    RESET = 2
}

public enum SCAN_SOURCE_INDEX
{
    ScanSource_Flatbed = 0,
    ScanSource_ADF_SINGLE = 1,
    ScanSource_ADF_DOUBLE = 2
};
