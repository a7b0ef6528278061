// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly; Excel
// itself is a COM server that is not installed here, so creating the application fails as it does on a machine without
// Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    public class ApplicationClass : _Application
    {
        public ApplicationClass()
        {
            throw new COMException("Retrieving the COM class factory for component {00024500-0000-0000-C000-000000000046} failed: class not registered.",
                unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get { return null; } }

        public void Quit()
        {
        }
    }
}
