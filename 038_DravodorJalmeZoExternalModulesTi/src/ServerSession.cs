/*
 * Builds the per-user server session of the ticket authentication module and hands out its service
 * objects by interface name. Construction sets the thread culture from the solution culture,
 * starts the routing-documents module and runs the schema version update. It then registers a
 * TaskDelivery callback with that module's task manager, which leads to a ticket mail for tasks
 * delivered to a recipient-category executor. GetInterface maps requested names to licensing, the
 * module-wide algorithms provider, ticket creation and scheduled-task execution, and Dispose
 * removes the delivery callback registered in the constructor.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Licensing;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.ServerTasks;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Versioning;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	///<summary>
	/// Represents a specific server side session.
	///</summary>
	internal class ServerSession : Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.ServerSessionBase
	{
		#region Public members

		#region Server session members overrided

		/// <summary>
		/// Return instance of some marshalable object that implements another interface.
		/// This function implemented to support multi inheritans as partial substitute.
		/// </summary>
		/// <param name="userSession">User session object</param>
		/// <param name="interfaceName">Specified interface name</param>
		/// <returns>Instance of marshalable object.</returns>
		public override MarshalByRefObject GetInterface(
			global::FD.IUserSession userSession, string interfaceName)
		{
			// Names are matched exactly and in this order; any other name ends in
			// NotSupportedException, so a new service needs its own branch here.
			if (interfaceName == typeof(IModuleLicensing).FullName)
			{
				return new ModuleLicensing((FD.ISession)InternalUserSession);
			}
			else if (interfaceName == "Server Authentication Algorithms Provider")
			{
				// Returns the provider cached on the owning ExternalModule, so all sessions of the
				// module share one instance, whereas the other branches create a new object per
				// call.
				return _ExternalModule.AuthenticationAlgorithmsProvider;
			}
			else if (interfaceName == typeof(ITicketManager).FullName)
			{
				return new TicketManager((FD.ISession)userSession);
			}
			else if (interfaceName == typeof(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.ITaskExecutor).FullName)
			{
				return new ServerTasks.TaskManager(userSession);
			}

			throw new System.NotSupportedException(interfaceName);
		}

		#endregion // ServerSession overides members

		/// <summary>
		/// Default consructor
		/// </summary>
		/// <param name="internalUserSession">JalmeZo native user session object</param>
		/// <param name="externalModuleLS">Connection string for connection with this object from a client side</param>
		public ServerSession(global::FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule)
			: base(internalUserSession, externalModuleLS)
		{
			FD.ISession jalmeZoSession = (FD.ISession)internalUserSession;

			System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(jalmeZoSession.LocalizationManager.SolutionCultureName);
			System.Threading.Thread.CurrentThread.CurrentCulture = ci;
			System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

			// The routing-documents module is started here because its ITaskInternalManager
			// interface is requested further down in this constructor.
			FD.ExternalModules.Implementation.ExternalModuleHelper.CreateAndStartExternalModules(
				jalmeZoSession, TraceSources.Main.Instance, new string[] { "EDMS.RoutingDocuments" });

			_ExternalModule = externalModule;

			// Brings the module schema up to date through SchemaLoader, which also creates or
			// repairs the guest account that tickets run under.
			VersionUpdater versionUpdater = new VersionUpdater(jalmeZoSession, new Versioning.SchemaLoader(jalmeZoSession));
			versionUpdater.StartUpdate();

			_TaskManager = (ITaskInternalManager)jalmeZoSession.ExternalModulesManager.GetExternalModuleInterface("EDMS.RoutingDocuments", typeof(ITaskInternalManager).ToString());
			_TaskDelivery = new TaskDelivery(jalmeZoSession);
			// Registers TaskDelivery with the routing task manager; the registration lasts until
			// Dispose removes it.
			_TaskManager.AdviseOnDelivery(_TaskDelivery);

			_CopyPlugins();
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Only an explicit dispose with both objects present unadvises; errors from unadvising
			// are ignored so disposal still completes, and clearing the fields makes a second
			// Dispose skip this block.
			if (disposing && _TaskManager != null && _TaskDelivery != null)
			{
				try
				{
					_TaskManager.UnadviseOnDelivery(_TaskDelivery);
				}
				catch (Exception)
				{
				}
				_TaskDelivery = null;
				_TaskManager = null;
			}
		}

		/// <summary>
		/// Wraps the plugin copy so that a failure is only traced and does not abort session
		/// construction.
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
		#endregion // ServerSessionBase class override members
		#region Internal & private members
		/// <summary>
		/// Owning module, needed to reach its shared authentication algorithms provider.
		/// </summary>
		private ExternalModule _ExternalModule = null;
        private ITaskInternalManager _TaskManager = null;
        private TaskDelivery _TaskDelivery = null;
		#endregion // internal & private members
	}
}
