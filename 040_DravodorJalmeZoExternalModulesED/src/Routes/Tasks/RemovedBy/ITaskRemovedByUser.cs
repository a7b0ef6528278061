/*
 * Two sends for a closed task, split by whether its executor or someone else closed it; both take
 * the task, session and operating user.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.RemovedBy
{
    internal interface ITaskRemovedByUser
    {
        void SendTaskClosedByExecutor(TaskPointEx2 task, ISession userSession, OID operationUserID);
        void SendTaskClosedByOtherPerson(TaskPointEx2 task, ISession userSession, OID operationUserID);
    }
}
