/*
 * Closes a task within a user session; one overload can force the report date for an acting user,
 * and the examination variant returns a bool.
 */
using Dravodor.JalmeZo.ApplicationServer;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close
{
    interface ITaskPointClose
    {
        bool CloseExaminationTask(ISession userSession, OID taskID, OID taskTypeID, DS.OID actingUserID);
		void Close(ISession userSession, OID taskID);
        void Close(ISession userSession, OID taskID, bool forceReportDate, OID actingUserID);
    }
}
