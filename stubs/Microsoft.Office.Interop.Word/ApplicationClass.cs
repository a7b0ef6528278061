// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly;
// Word itself is a COM server that is not installed here, so creating the application fails as it does on a machine
// without Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Word
{
    using System.Runtime.InteropServices;

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            throw new COMException("Retrieving the COM class factory for component {000209FF-0000-0000-C000-000000000046} failed: class not registered.",
                unchecked((int)0x80040154));
        }

        public string Name { get { return null; } }

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;

        event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit
        {
            add { }
            remove { }
        }

        public bool Visible { get; set; }

        public bool ScreenUpdating { get; set; }

        public Documents Documents { get { return null; } }

        public Document ActiveDocument { get { return null; } }

        public Window ActiveWindow { get { return null; } }

        public Selection Selection { get { return null; } }

        public Template NormalTemplate { get { return null; } }

        public Microsoft.Office.Core.CommandBars CommandBars { get { return null; } }

        public void Activate()
        {
        }

        public Document CompareDocuments(Document OriginalDocument, Document RevisedDocument,
            WdCompareDestination Destination = WdCompareDestination.wdCompareDestinationNew)
        {
            return null;
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }

        /// <summary>Quit with the arguments by value, as the interop class takes them.</summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
        }
    }
}
