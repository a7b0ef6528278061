using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.EmailSend;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.User;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.NotificationSend;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.WebSite;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.UserNotificationState;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Configuration;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Licensing;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.NotifManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.SystemTasks;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using System;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    /// <summary>
    /// Объект серверной сессии, представляющий модуль уведомлений по электронной почте.
    /// </summary>
    public class ServerSession : ServerSessionBase
    {
        /// <summary>
        /// This is the session the module was created with. It is reused for all work done by the
        /// module.
        /// </summary>
        private readonly ApplicationServer.ISession _Session;
        private readonly string _ServerInstanceName;

        /// <summary>
        /// Название подписки событий модуля
        /// </summary>
        const string EventSubscriptionName = "Email notifications";

        private INotificationInternalManager _NotificationInternalManager;
        private Notification _Notification;
        private IEmailSender _EmailSender;
        private IUserState _UserState;
        #region Subscription to Events

        /// <summary>
        /// This is a private subclass so the base manager can be created with this module's
        /// subscription name.
        /// </summary>
        private class EventManager : ApplicationServer.Utilities.Events.Manager
        {
            public EventManager(ApplicationServer.Utilities.SessionHolder serverSessionHolder, string subscriptionName, TraceSource traceSource)
                : base(serverSessionHolder, subscriptionName, traceSource)
            {
            }
        }
        #endregion
        /// <summary>
        /// Объект управления событиями
        /// </summary>
        private EventManager _EventsManager;

        /// <summary>
        /// Объект сессии JalmeZo, связанный с данной серверной сессией.
        /// </summary>
        public ISession Session
        {
            get { return _Session; }
        }

        /// <summary>
        /// Инициализирует новый объект класса <see cref="ServerSession"/>.
        /// </summary>
        /// <param name="internalUserSession">Внутренняя пользовательская сессия.</param>
        /// <param name="externalModuleLS">Строка с параметрами для подключения к серверу баз данных.</param>
        public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS)
            : base(internalUserSession, externalModuleLS)
        {
            // check at server start
            using (new ExecutionTimeTrace("ServerSession"))
            {
                // This cast assumes the internal session also implements the application-server
                // ISession.
                _Session = (ApplicationServer.ISession)internalUserSession;
                SessionHolder sessionHolder = new SessionHolder(_Session);
                // get server instance name
                _ServerInstanceName = internalUserSession.AccessRoot.ServerName;
                // start all required external modules
                ExternalModuleHelper.CreateAndStartExternalModules(_Session, TraceSources.Main.Instance, new string[]{ 
                                                                                                                      "EDMS.RoutingDocuments", 
                                                                                                                      // если "InternetMail transport" не стартует - письма в очередь все равно добавятся
                                                                                                                      "InternetMail transport"
                                                                                                                     }
                                                                                                                    );
                // subscribe email notifications for events
                _EventsManager = new EventManager(sessionHolder, EventSubscriptionName, TraceSources.Main.Instance);

                // Обновить схему модуля до актуального состояния
                new VersionUpdater(_Session, new SchemaLoader(_Session, _ServerInstanceName)).StartUpdate();

                // The same WebSiteURL instance serves both the user settings and the notification
                // fallback.
                var webSiteURL = new WebSiteURL(_Session);
                _EmailSender = new EmailSender(_Session);
                var notificationSender = new NotificationSender(_Session, _EmailSender);
                var userSettingsLoader = new UserSettingsLoader(_Session.ObjectDataManager, webSiteURL);
                // The shared user state is given to both the notification handler and
                // EmailNotificationManager.
                _UserState = new UserState(_Session.ObjectDataManager, userSettingsLoader);
                _Notification = new Notification(_Session, webSiteURL, notificationSender, _UserState);
                // This depends on "EDMS.RoutingDocuments" having been started above. Without it
                // the cast or the advise call fails.
                _NotificationInternalManager = (INotificationInternalManager)_Session.ExternalModulesManager.GetExternalModuleInterface("EDMS.RoutingDocuments", typeof(INotificationInternalManager).ToString());
                // From here on, delivery events call _Notification.SendNotification. Dispose
                // removes this subscription.
                _NotificationInternalManager.AdviseOnDelivery(_Notification);
                // This runs last, and it logs its own failures instead of throwing.
                _CopyPlugins();
            }
        }

        /// <summary>
        /// Копирует плагины в каталог ExternalModulesData\"DLL namespaces"\Plugins
        /// </summary>
        private void _CopyPlugins()
        {
            // A plugin copy failure must not stop the session from starting, so it is only traced.
            try
            {
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception e)
            {
                TraceSources.Main.Instance.TraceError(e.ToString());
            }
            return;
        }        
        
        /// <summary>
        /// Отдает объект управления событиями
        /// </summary>
        public ApplicationServer.Utilities.Events.IPersistentEventsManager EventsManager
        {
            get { return _EventsManager; }
        }

        #region ServerSessionBase Members

        /// <summary>
        /// Offers the access to the server-side interfaces of the external module.
        /// </summary>
        /// <param name="userSession">User session requesting an interface.</param>
        /// <param name="interfaceName">Interface name.</param>
        /// <returns>A marshal-by-reference object implementing the interface specified.</returns>
        public override System.MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
        {
            // Interfaces are matched by full type name. Any other name throws
            // NotSupportedException.
            if (interfaceName == typeof(IModuleLicensing).FullName)
            {
                return new ModuleLicensing((Dravodor.JalmeZo.ApplicationServer.ISession)base.InternalUserSession);
            }
            else if (interfaceName == typeof(IEmailNotificationManager).FullName)
            {
                // This uses the requesting user's session, while the other interfaces use the
                // module's own session.
                return new EmailNotificationManager((ApplicationServer.ISession)userSession, _EmailSender, _UserState);
            }
            else if (interfaceName == typeof(ITaskExecutor).FullName)
            {
                return new TaskManager((ApplicationServer.ISession)base.InternalUserSession);
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Освобождает все ресурсы, задействованные данным экземпляром класса <see cref="ServerSession"/>.
        /// </summary>
        /// <param name="disposing"><b>True</b>, если освобождаются управляемые и неуправляемые ресурсы;
        /// <b>false</b> - освобождаются только неуправляемые ресурсы..</param>
        protected override void Dispose(bool disposing)
        {
            // Events are unsubscribed first, then delivery advice is removed, so no notifications
            // reach a disposed session.
            if (disposing)
            {
                // release event subscriptions
                if (_EventsManager != null)
                {
                    _EventsManager.Dispose();
                    _EventsManager = null;
                }
                // The fields are set to null so a second Dispose does not unadvise twice.
                if (_NotificationInternalManager != null && _Notification != null)
                {
                    _NotificationInternalManager.UnadviseOnDelivery(_Notification);
                    _Notification = null;
                    _NotificationInternalManager = null;
                }
            }
            // Вызов метода базового класса для освобождения неуправляемых ресурсов.
            base.Dispose(disposing);
        }
        #endregion

    }
}
