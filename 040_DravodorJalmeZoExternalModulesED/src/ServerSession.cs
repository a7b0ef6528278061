/*
 * Per-session server object for the routing module. The constructor keeps the session, starts the
 * business-logic external modules, builds a Configuration holding the shared task and notification
 * components for this server instance, and copies plugins. GetInterface then hands out components
 * by the requested interface's full type name. It either creates new objects around the caller's
 * session or returns the shared ones from Configuration. Disposing the session disposes the
 * Configuration before the base class.
 */
using System;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	public class ServerSession : ServerSessionBase
	{
		#region Поля

		private readonly ISession _Session;
		private readonly string _ServerInstanceName;

		private Configuration.Configuration _Configuration;

		public ISession Session { get { return _Session; } }

		#endregion

		#region Конструктор

		public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS)
			: base(internalUserSession, externalModuleLS)
		{
			using (new ExecutionTimeTrace("ServerSession"))
			{

				_Session = (ISession)internalUserSession;

				// The created SessionHolder is not kept here; whatever it does happens in its
				// constructor.
				new SessionHolder((ISession)internalUserSession);

				_ServerInstanceName = internalUserSession.AccessRoot.ServerName;
				var internalSession = (ISession)internalUserSession;

				// Runs before Configuration is built, so the business-logic modules are started by
				// the time the configuration is created.
				ExternalModuleHelper.CreateAndStartExternalModules(internalSession, TraceSources.Main.Instance, "Business logic");

				// Built with the server name read from the access root above.
				_Configuration = new Configuration.Configuration(internalSession, _ServerInstanceName);

				_CopyPlugins();
			}
		}

		#endregion

		#region Скрытые члены

		/// <summary>
		/// Plugin copy failures are only traced, so the session still finishes construction.
		/// </summary>
		private void _CopyPlugins()
		{
			try
			{
				_CopyPlugins(typeof(ServerSession));
			}
			catch (Exception ex)
			{
				TraceSources.Main.Instance.TraceError(ex.ToString());
			}
		}

		#endregion

		#region Переопределенные члены

		/// <summary>
		/// Matching is by exact full type name. Either route point interface name gets the same
		/// kind of marshaled wrapper, and any unlisted name throws NotSupportedException.
		/// </summary>
		public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
		{
			if (interfaceName == typeof(EDMS.Interfaces.IRoutePointManagement).FullName
					|| interfaceName == typeof(EDMS.Interfaces.IRoutePointManagement2).FullName)
			{
				var internalSession = (ISession)userSession;

				// A new RoutePointManagement is built on each call and given both the caller's
				// session and this object's own session.
				var routePointManagementMarshaled = new EDMS.Components.DocumentsManagement.Routes.RoutePointManagementMarshaled(
						(EDMS.Interfaces.IRoutePointManagement)new Routes.Tasks.RoutePointManagement(internalSession, _Session,
								_Configuration._TaskDeliveryInternal, _Configuration._UsersInboxFolders));
				return routePointManagementMarshaled;
			}

			// Shared instance from Configuration, returned to every caller.
			if (interfaceName == typeof(ITaskNotification).FullName) return _Configuration._TaskNotifier;

			if (interfaceName == typeof(ITaskNotificationManager).FullName)
			{
				var internalSession = (ISession)userSession;
				return new Routes.Notifications.TaskNotificationManager(internalSession, _Session,
						_Configuration._TaskInternalManager, _Configuration._NotificationCreator);
			}

			if (interfaceName == typeof(ITaskExecutor).FullName)
			{
				// A new TaskManager on each request, assembled from configuration-held
				// restrictions, senders and subscribers.
				return new RoutingDocuments.Tasks.TaskManager(userSession,
						_Configuration._SettingsLoaderForTaskNotifications, _Configuration._ApproachRestricts,
						_Configuration._OverdueRestricts,
						_Configuration._NotificationsSender, _Configuration._SelfRoutingSubscriber);
			}

			if (interfaceName == typeof(ITaskInternalManager).FullName) return _Configuration._TaskInternalManager;
			if (interfaceName == typeof(INotificationInternalManager).FullName)
			{
				return _Configuration._NotificationInternalManager;
			}

			if (interfaceName == typeof(IApprovalAddOthersManager).FullName)
			{
				var internalSession = (ISession)userSession;

				// Each request gets its own set of these helpers.
				var approvalPointCreator = new Routes.ApprovalAddOthers.ApprovalPointCreator();
				var stagePointsAdd = new Routes.ApprovalAddOthers.StagePointsAdd();
				var stagesResolver = new Routes.ApprovalAddOthers.StagesResolver();

				return new Routes.ApprovalAddOthers.ApprovalAddOthersManager(internalSession,
						approvalPointCreator, stagePointsAdd, stagesResolver);
			}

			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Disposable.TryDisposeAndClear(ref _Configuration);
			}
			
			base.Dispose(disposing);
		}

		#endregion
	}
}
