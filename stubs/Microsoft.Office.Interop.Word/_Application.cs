// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly;
// Word itself is a COM server that is not installed here, so creating the application fails as it does on a machine
// without Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Word
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("00020970-0000-0000-C000-000000000046")]
    public interface _Application
    {
        string Name { get; }

        bool Visible { get; set; }

        bool ScreenUpdating { get; set; }

        Documents Documents { get; }

        Document ActiveDocument { get; }

        Window ActiveWindow { get; }

        Selection Selection { get; }

        Template NormalTemplate { get; }

        Microsoft.Office.Core.CommandBars CommandBars { get; }

        void Activate();

        Document CompareDocuments(Document OriginalDocument, Document RevisedDocument,
            WdCompareDestination Destination = WdCompareDestination.wdCompareDestinationNew);

        void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }
}
