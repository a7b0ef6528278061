/*
 * Internal delivery operations for a task, each taking the task OID plus one recipient, department
 * or routing target.
 */
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal interface ITaskDeliveryInternal
    {
        void DeliverNotification(DS.OID taskID, DS.OID executorID);
        void DeliverToDepartmentOnly(DS.OID taskID, DS.OID departmentID);
        /// <summary>
        /// The only overload that takes the whole TaskPointEx2, together with category and linked
        /// document OIDs.
        /// </summary>
        void Deliver(DS.OID taskID, TaskPointEx2 taskPoint, DS.OID pointCategoryID, DS.OID linkedDocumentID);
        void DeliverToExecutorOnly(DS.OID taskID, DS.OID executorID);
        void DeliverToAcceptedExecutor(DS.OID taskID, DS.OID executorID);
    }
}
