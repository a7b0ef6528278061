/*
 * Runs the recurrent tasks module for one user session. The constructor starts the "Business
 * logic" and "EDMS.RoutingDocuments" modules, runs the schema version update and copies plugins.
 * It then creates the RecurrentController and one TaskNotifier. GetInterface returns a new
 * TaskManager for each ITaskExecutor request, and every TaskManager shares that notifier. For
 * IRecurrentTaskNotification it returns the notifier itself. Dispose releases the controller,
 * which ends its event subscription, and then the notifier.
 */
using System;
using SchemaReminder = Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema.Reminder;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
    public class ServerSession : ServerSessionBase
    {
        private readonly ApplicationServer.ISession _Session;
        private readonly string _ServerInstanceName;
        private RecurrentController _RecurrentController;
        private TaskNotifier _TaskNotifier;

        public ApplicationServer.ISession Session
        {
            get
            {
                return _Session;
            }
        }

        //==========================================================================
        public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS):
            base(internalUserSession, externalModuleLS)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ServerSession"))
            {
                _Session = (ApplicationServer.ISession)internalUserSession;

                SessionHolder sh = new SessionHolder(_Session);

                _ServerInstanceName = internalUserSession.AccessRoot.ServerName;

                // Must come before the RecurrentController is created, because the controller's
                // constructor fetches its events manager from the "Business logic" module.
                ExternalModuleHelper.CreateAndStartExternalModules(
                    _Session,
                    TraceSources.Main.Instance, "Business logic", "EDMS.RoutingDocuments");

                // The schema update runs before the controller subscribes, so deletion callbacks
                // start only after it.
                new VersionUpdater(_Session, new SchemaLoader(_Session, _ServerInstanceName)).StartUpdate();

                _CopyPlugins();

                _RecurrentController = new RecurrentController(_Session);

                _TaskNotifier = new TaskNotifier();
            }
        }


        /// <summary>
        /// Plugin copy failures are logged and not rethrown, so session creation continues.
        /// </summary>
        private void _CopyPlugins()
        {
            try
            {
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception exc)
            {
                TraceSources.Main.Instance.TraceError(exc.ToString());
            }
        }

        /// <summary>
        /// Any interface name other than the two matched here throws NotSupportedException.
        /// </summary>
        public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
        {
            if (interfaceName == typeof(ITaskExecutor).FullName)
                return new TaskManager(userSession.UserId, (ApplicationServer.ISession)userSession, _TaskNotifier);

            if (interfaceName == typeof(IRecurrentTaskNotification).FullName)
                return _TaskNotifier;

            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // The controller is disposed first, which removes it from the events manager
                // before the notifier is released.
                TemplateLibrary.Disposable.TryDisposeAndClear(ref _RecurrentController);

                TemplateLibrary.Disposable.TryDisposeAndClear(ref _TaskNotifier);
            }

            base.Dispose(disposing);
        }
    };
}
