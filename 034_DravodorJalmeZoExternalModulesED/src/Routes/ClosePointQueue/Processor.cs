/*
 * Closes one queued route point by marking it finished through the "Business logic" route manager,
 * acting as the executor stored in the queue item. Exceptions are not caught, so they reach the
 * queue, as the method summary requires.
 */
using System;
using System.Linq;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;

using OID = DS.OID;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue
{
    public class Processor : IQueueObjectProcessor
    {
        private ISession _Session;

        public Processor(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");
        }

        /// <summary>
        /// Throw exception when object should be removed from queue and marked as ended by error.
        /// </summary>
        /// <param name="objectToProcess"></param>
        public void ProcessObject(IQueueObject objectToProcess)
        {
            IPointQueueObject pointQueueObject = (IPointQueueObject)objectToProcess;
            // Acting as the executor begins only on a cloned session, which is disposed at the end
            // of the block, so the shared _Session is never switched to the executor.
            using (ISession session = _Session.Clone())
            {
                session.AccessControlManager.RoleManager.BeginActAs(pointQueueObject.ExecutorID);
                using (IRouteManager rm = (IRouteManager)session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
                {
                    rm.SetPointFinished(pointQueueObject.RouteID, new OID[] { pointQueueObject.PointID });
                }
            }
        }
    }
}
