/*
 * Holds one queued request to close a route point: the point, its route, the executor and the
 * document, all fixed at construction. The processor and the error notifier read these IDs back
 * through IPointQueueObject.
 */
using System;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue
{
    /// <summary>
    /// Объект очереди на закрытие точки контроля
    /// </summary>
    public class PointQueueObject : BaseQueueRecord, IPointQueueObject
    {
        public PointQueueObject(OID pointID, OID routeID, OID executorID, OID documentID
            )
        {
            // Each ID is checked in turn, and the first empty or unspecified one throws
            // ArgumentException, so no record is created with a missing ID.
            PointID = !pointID.IsEmptyOrUnspecified() ? pointID : throw new ArgumentException("pointID", "pointID");
            RouteID = !routeID.IsEmptyOrUnspecified() ? routeID : throw new ArgumentException("routeID", "routeID");
            ExecutorID = !executorID.IsEmptyOrUnspecified() ? executorID : throw new ArgumentException("executorID", "executorID");
            DocumentID = !documentID.IsEmptyOrUnspecified() ? documentID : throw new ArgumentException("documentID", "documentID");
        }

        #region IPointQueueObject
        /// <summary>
        /// Private setters keep the record unchanged after construction.
        /// </summary>
        public OID PointID
        {
            get;
            private set;
        }
        public OID ExecutorID
        {
            get;
            private set;
        }
        public OID DocumentID
        {
            get;
            private set;
        }
        public OID RouteID
        {
            get;
            private set;
        }
        #endregion IPointQueueObject
    }
}
