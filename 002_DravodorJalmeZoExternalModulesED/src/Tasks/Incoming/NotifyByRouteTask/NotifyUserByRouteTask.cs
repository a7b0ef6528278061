/*
 * Notifies a record's sender user through a workflow route on the record's document. SendTask
 * loads the sender and the document through IRecordUserAndDocumentLoader, then acts as that sender
 * in a cloned session. There it builds a RouteForDocuments route with one Examination step that
 * carries the given display name and a term date of now, saves the route and starts it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Cnv = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.TemplateLibrary.Queue;
using Route = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.NotifyByRouteTask
{
    /// <summary>
    /// Задача (ProcessingElement) для отправки уведомления о том, что запись была обновлена
    /// через маршрут для пользователя-отправителя
    /// </summary>
    /// <remarks>
    /// Используется ТОЛЬКО в Последовательном процессоре
    /// </remarks>
    internal class NotifyUserByRouteTask : INotifyUserByRouteTask
    {
        private ISession _Session;
        /// <summary>
        /// Supplies the sender user and the document. It throws if the record, its sender, its
        /// parent document or workflow support is missing, so SendTask makes no checks of its own.
        /// </summary>
        private IRecordUserAndDocumentLoader _RecordUserAndDocumentLoader;
        /// <summary>
        /// Source of the step's term date.
        /// </summary>
        private IDateSupplier _DateSupplier;

        public NotifyUserByRouteTask(
            ISession session,
            IRecordUserAndDocumentLoader recordUserAndDocumentLoader,
            IDateSupplier dateSupplier)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));

            _RecordUserAndDocumentLoader =
                recordUserAndDocumentLoader ?? throw new ArgumentNullException(nameof(recordUserAndDocumentLoader));

            _DateSupplier = dateSupplier ?? throw new ArgumentNullException(nameof(dateSupplier));
        }

        /// <inheritdoc />
        public void SendTask(DS.OID recordID, string recordUpdatedDisplayName)
        {
            // загружаем все необходимые даные
            var recordUserAndDocData = _RecordUserAndDocumentLoader.GetRecord(recordID);
            
            // Both IDs come from the loader, so the impersonated user is the record's sender.
            var userOID = recordUserAndDocData.UserID;
            var documentOID = recordUserAndDocData.DocumentID;

            // отправляем задачу для оповещения пользователя от имени пользователя, для которого необходимо отправить оповещение
            // (у последовательного процессса не определен пользователь задач)

            using (var session = _Session.Clone())
            {
                // BeginActAs is called before the try, so if it throws, EndActAs is not called.
                session.AccessControlManager.RoleManager.BeginActAs(userOID);
                try
                {
                    var obj = session.ObjectDataManager;
                    var tr = session.TransactionManager;

                    // создаем маршрут
                    Route route = new Route(
                        obj,
                        tr,
                        userOID,
                        Cnv.OID.Unspecified,
                        RouteTypes.RouteForDocuments,
                        documentOID);

                    route.AllowAutomaticRemoving = true;

                    // добавляем шаг
                    DS.OID initiatorUserID = userOID;
                    // The step's initiator is the same sender user, and recordUpdatedDisplayName
                    // is passed in as its last argument.
                    RoutePoint routePoint = new RoutePoint(
                        obj,
                        Cnv.OID.Unspecified,
                        documentOID,
                        TaskTypes.Examination,
                        initiatorUserID,
                        recordUpdatedDisplayName);

                    // The term date is the supplier's current time at the moment the step is
                    // built.
                    routePoint.TermDate = _DateSupplier.Now;

                    // AddStep takes an array; this route gets exactly one step holding one point.
                    route.AddStep(new[] {routePoint});

                    // сохраняем маршрут
                    route.CreateRoute(session.ExternalModulesManager);

                    // запускаем маршрут
                    RouteStarter.StartRoute(session, route);
                }
                finally
                {
                    // The impersonation always ends here; any exception propagates to the caller.
                    session.AccessControlManager.RoleManager.EndActAs();
                }
            }
        }
    }
}
