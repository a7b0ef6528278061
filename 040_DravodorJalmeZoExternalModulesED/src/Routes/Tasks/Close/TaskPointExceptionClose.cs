/*
 * Marks a task as closed by an exception. It writes the exception text as the executor report,
 * sets the coordination result to NotAgree, and sets the finish date to the current local time.
 * The write runs in a cloned session with object locks ignored, so a lock on the task doesn't
 * block it.
 */
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using DS;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close
{
    /// <summary>
    /// Закрытие задания как просроченного по исключению.
    /// </summary>
    internal class TaskPointExceptionClose
    {
        /// <summary>
        /// The exception string is stored as given, and the finish date comes from the clone's UTC
        /// time converted to local time.
        /// </summary>
        public static void CloseTaskWithException(ISession session, OID taskID, string exception)
        {
            // The clone and the lock-ignore scope are disposed when the block ends, so the
            // caller's session is not affected.
            using (ISession s = session.Clone()) {
                using (s.ObjectDataManager.BeginIgnoreObjectLocks()) {
                    s.ObjectDataManager.SetProperties(taskID,
                            ObjectPropertyBuilder.Create(exception, PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT),//Резолюция
                            ObjectPropertyBuilder.Create(Result.NotAgreeOID, CoordinatePoint.Attributes.CoordinationResult.Tag), //NotAgree
                            ObjectPropertyBuilder.Create(s.UTCTime.ToLocalTime(), RoutePoint.Attributes.FinishDate.Tag)
                                                     );
                }
            }
        }
    }
}
