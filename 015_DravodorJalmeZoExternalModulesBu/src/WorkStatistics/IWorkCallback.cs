/*
 * Callback pair for the start and end of work. OnEndWork takes only the user and document.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics
{
    public interface IWorkCallback
    {
        void OnBeginWork(UserIdentity user, OID parentOID, OID documentOID, OID categoryOID);
        void OnEndWork(UserIdentity user, OID documentOID);
    }
}
