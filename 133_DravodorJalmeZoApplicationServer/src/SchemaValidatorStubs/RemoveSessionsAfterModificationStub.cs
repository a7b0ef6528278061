/*
 * Implements IRemoveSessionsAfterModification with a RemoveUserSessions that takes both OIDs and
 * does nothing.
 */
namespace Dravodor.JalmeZo.ApplicationServer.SchemaValidatorStubs
{
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment;
    using DS;

    class RemoveSessionsAfterModificationStub : IRemoveSessionsAfterModification
    {
        public void RemoveUserSessions(OID userID, OID connectedUserID)
        {
        }
    }
}
