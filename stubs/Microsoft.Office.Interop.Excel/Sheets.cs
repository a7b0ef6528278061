// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Excel
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a workbook's cells through the
// ExcelDataReader package, keeps what the callers write into them, and shows them in a window of its own when made visible;
// it renders nothing (no PDF export) and saves nothing.
namespace Microsoft.Office.Interop.Excel
{
    public interface Sheets
    {
        /// <summary>1-based sheet index or sheet name.</summary>
        object this[object Index] { get; }

        int Count { get; }
    }
}
