using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using System;

namespace Dravodor.JalmeZo.Client
{
    /// <summary>
    /// Remoting singleton that a later launch calls over the per-user IPC channel to hand its work
    /// to the instance already running.
    /// </summary>
    public class JalmeZoClientRemoteManager : MarshalByRefObject, IJalmeZoClientRemoteManager
    {
        public void Run(string[] arguments)
        {
            //Remote invocation of properties (ex. Program.ApplicationMainForm) return Cross-App-Domain (EXE->DLL), so to say, copies, and not 
            //actual values. This causes problems with objects like Forms, who expect to be called on separate UI thread. 
            //Hence we use two separate programming paths

            if (Program.ApplicationMainForm != null && Program.ApplicationMainForm.InvokeRequired)
            {
                // Moves the call onto the form's UI thread, where Run re-enters and InvokeRequired
                // is false.
                SynchronizeInvoker.Invoke(Program.ApplicationMainForm, () => Run(arguments));
            }
            else
            {
                //Open main form!
                Program.Main(arguments);
            }
        }

        public void OpenDocument(string documentOIDStr)
        {
            // The id is parsed before the tray check, so a malformed string throws back to the
            // caller even when nothing would open.
            var docID = OID.FromString(documentOIDStr);
            var trayMngr = Program._NotificatorTrayManager;

            // Without a tray manager there is nowhere to open the document, so the request is
            // dropped silently.
            if (trayMngr == null)
                return;

            if (Program.ApplicationMainForm != null && Program.ApplicationMainForm.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(Program.ApplicationMainForm, () => openDoc(trayMngr, docID));
            }
            else
            {
                openDoc(trayMngr, docID);
            }
        }

        private static void openDoc(NotificatorTrayManager trayMngr, DS.OID docID)
        {
            // The holder can still be null after ShowBrowserForm, which is why it is tested again
            // below.
            if (trayMngr.TrayManagerBrowserFormHolder == null)
                trayMngr.ShowBrowserForm();

            // The check is made for a one-element array, so index 0 is the answer for this
            // document; without read access nothing opens.
            if (trayMngr.TrayManagerBrowserFormHolder != null &&
                trayMngr.TrayManagerBrowserFormHolder.JalmeZoSession.ObjectDataManager.AccessControlManager.CanIReadObjects(new DS.OID[] { docID })[0])
            {
                trayMngr.TrayManagerBrowserFormHolder.OpenForm(docID, null);
            }
        }
    }
}
