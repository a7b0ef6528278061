// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly;
// Word itself is a COM server that is not installed here, so creating the application fails as it does on a machine
// without Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>Events of the Word application (the interop assembly's source interface).</summary>
    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;

        event ApplicationEvents4_QuitEventHandler Quit;
    }
}
