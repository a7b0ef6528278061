// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly; Excel
// itself is a COM server that is not installed here, so creating the application fails as it does on a machine without
// Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Excel
{
    public interface Range
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }

        object Value { get; set; }

        object NumberFormat { get; set; }
    }
}
