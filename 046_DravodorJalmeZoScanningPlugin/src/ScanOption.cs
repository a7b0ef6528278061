/*
 * Lists the three output choices for a scan: JPG, PDF or OCR.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Scanning.Plugin
{
    public enum ScanOption
    {
        InJPG = 0,
        InPDF = 1,
        InOCR = 2
    }
}
