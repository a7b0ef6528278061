// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly;
// Word itself is a COM server that is not installed here, so creating the application fails as it does on a machine
// without Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Word
{
    public interface Font
    {
        float Size { get; set; }

        int Bold { get; set; }

        WdColorIndex ColorIndex { get; set; }
    }
}
