/*
 * Server-side session of the module, built each time the external module creates a session. The
 * constructor does all setup in a fixed order: a session holder and an event subscription, the
 * start of the business logic modules, a database schema update, IIS initialization, the web lock
 * manager and its policy controller, and finally plugin copying. GetInterface hands out the
 * licensing, site management, lock manager and task executor objects by interface name. Dispose
 * releases the controller and then the event manager.
 */
using System;
using CollectionBase = System.Collections.Generic.List<Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface>;
using Dravodor.JalmeZo.ApplicationServer.Managment;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ExternalModules.WebXsp.Licensing;
using Dravodor.JalmeZo.ExternalModules.WebXsp.Tasks;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using IISConfigurator = Dravodor.JalmeZo.IISConfigurator;
using IUserSession = FD.IUserSession;

using XSPConfiguration = Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp;
using System.Diagnostics;
using Dravodor.JalmeZo.ExternalModules.WebXsp.IIS;


namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal class ServerSession : Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.ServerSessionBase
	{
		FD.Utilities.SessionHolder _SessionHolder;

		IISController _IISController;
		WebLockManager _WebLockManager;
		Controller _Controller;

		/// <summary>
		/// Subscription name under which the event manager registers for server events.
		/// </summary>
		const string EventSubscriptionName = "WebXsp";
		EventManager _EventsManager;

		public ServerSession(IUserSession internalUserSession, string externalModuleLS)
			: base(internalUserSession, externalModuleLS)
		{
			using (new FD.ExecutionTimeTrace("ServerSession"))
			{
				//
				// Notes:
				// InternalUserSession - session for manager operation; there is no verification for session rights;
				// ExternalModuleLS - connection  address for interface exposed to workstation
				// in order to communicate with instance of external model if is necessary.
				//

				//
				// Setup internal mechanism
				//
				this._SessionHolder = new Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder((FD.ISession)internalUserSession);


				//
				// Create and subscribe to managers events, alerters, monitors, internal mechanism - begin
				//
				this._EventsManager = new EventManager(this._SessionHolder, EventSubscriptionName, TraceSources.Main.Instance);



				//
				// Start modules - begin
				//
				FD.ExternalModules.Implementation.ExternalModuleHelper.CreateAndStartExternalModules(this._SessionHolder.Session, TraceSources.Main.Instance, new string[] { "Business logic" });
				//
				// Start modules - end
				//




				//
				// Update database - version control - begin
				//
				new VersionUpdater(this._SessionHolder.Session, new Versioning.SchemaLoader(this._SessionHolder.Session)).StartUpdate();
				//
				// Update database - version control - end
				//


				//
				// Initialization module functionaliy
				//
				this._IISController = new IISController(internalUserSession);
				// Initialize catches and traces its own failures, so construction goes on even
				// when IIS cannot be set up.
				this._IISController.Initialize();

				// The lock manager must exist before the controller, because the controller
				// forwards policy changes to it.
				this._WebLockManager = new WebLockManager(this._SessionHolder.Session);

				this._Controller = new Controller(this._SessionHolder.Session, _WebLockManager);

				// The controller is subscribed only after it holds its lock manager, so no policy
				// event can reach it half-built.
				this._EventsManager.AddSubscriber(this._Controller);
				//
				// Create and subscribe to managers events, alerters, monitors - end
				//

				this._CopyPlugins();
			}
		}

		/// <summary>
		/// Plugin copy errors are traced and swallowed, so they cannot abort a construction that
		/// has already started modules and updated the schema.
		/// </summary>
		private void _CopyPlugins()
		{
			try
			{
				this._CopyPlugins(typeof(ServerSession));
			}
			catch (Exception e)
			{
				TraceSources.Main.Instance.TraceError(e.ToString());

			}
		}

		#region Implementation of interfaces - begin
		/// <summary>
		/// The name is compared with the full type name of each supported interface. Licensing and
		/// task executor objects are created new on each call, while site management and the lock
		/// manager are the single shared instances. Any other name raises NotSupportedException.
		/// </summary>
		public override MarshalByRefObject GetInterface(IUserSession userSession, string interfaceName)
		{
			FD.ISession session = (FD.ISession)userSession;

			if (interfaceName == typeof(IModuleLicensing).FullName)
			{
				return new ModuleLicensing(this.InternalUserSession);
			}

			if (interfaceName == typeof(IIS.IWebSiteManagement).FullName)
			{
				return this._IISController.WebSitesManagement;
			}
			if (interfaceName == typeof(IWebLockManager).FullName)
				return this._WebLockManager;
			if (interfaceName == typeof(ITaskExecutor).FullName)
				return new TaskManager(userSession, this._IISController);

			throw new NotSupportedException();
		}
		#endregion


		#region Event subscription manager
		/// <summary>
		/// Adds nothing to the base manager; it only binds the session holder, the subscription
		/// name and the trace source.
		/// </summary>
		class EventManager : Dravodor.JalmeZo.ApplicationServer.Utilities.Events.Manager
		{
			public EventManager(FD.Utilities.SessionHolder serverSessionHolder, string subscriptionName, System.Diagnostics.TraceSource traceSource)
				: base(serverSessionHolder, subscriptionName, traceSource)
			{
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._Controller != null)
				{
					// The controller goes first, so it stops taking events before the event
					// manager that feeds it is disposed.
					TemplateLibrary.Disposable.TryDisposeAndClear(ref this._Controller);
				}
				//
				// Liberate objects - stop monitoring - if is necessary
				// 
				if (this._EventsManager != null)
				{
					this._EventsManager.Dispose();
					this._EventsManager = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
