/*
 * Runs the module's server-side session. Construction sets the thread culture from the solution
 * culture and starts the EDMS.RoutingDocuments module, which sends use for notification tasks. It
 * then brings the module's stored schema up to date and copies plugins; a plugin failure is traced
 * and does not stop the start. GetInterface hands out a new ModuleLicensing bound to the session
 * the module was created with, or a DiscussionManager that pairs the module's shared internal
 * manager with the caller's session. Any other interface name throws NotSupportedException.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Versioning;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Licensing;
using System.Globalization;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   class ServerSession: ServerSessionBase
	{
      ExternalModule _ExternalModule;
		public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule)
			: base(internalUserSession, externalModuleLS)
		{
			ISession session = (ISession)internalUserSession;

         CultureInfo culture = CultureInfo.GetCultureInfoByIetfLanguageTag(session.LocalizationManager.SolutionCultureName);
         Thread.CurrentThread.CurrentCulture   = culture;
         Thread.CurrentThread.CurrentUICulture = culture;

         ExternalModuleHelper.CreateAndStartExternalModules(session, TraceSources.Main.Instance, "Business logic", "EDMS.RoutingDocuments");

         // загрузка схемы подмодуля
         _ExternalModule = externalModule;
         VersionUpdater schemaLoader = new VersionUpdater(session, new SchemaLoader(session));
			schemaLoader.StartUpdate();

         _CopyPlugins();

			TraceSources.Main.Instance.TraceInformation("Module started.");
		}

      void _CopyPlugins()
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

		public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
		{
			if (interfaceName == typeof(IModuleLicensing).FullName)
				return new ModuleLicensing((ISession)InternalUserSession);

			// _InternalManager is read on every request, so managers handed out after the module
			// rebuilt it use the newest one.
			if (interfaceName == typeof(IDiscussionManager).FullName)
				return new DiscussionManager(_ExternalModule._InternalManager, (ISession)userSession);

			throw new NotSupportedException(interfaceName);
		}
	}
}
