/*
 * Two kick entry points for a session: one takes the acting user's OID, the other a server-side
 * reason.
 */
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession
{
    internal interface IKickable
    {
        void KickByUser(OID userOID);
        void KickByServer(DS.Events.UserKickByServerReason reason);
    }
}
