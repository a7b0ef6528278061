/*
 * Sets up a MobileID session: the constructor applies the solution culture, starts the
 * TokenAuthentication module, runs schema version updates, copies plugins and logs startup.
 * GetInterface then serves the licensing object and the module-wide algorithms provider by name.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.MobileID.Versioning;
using Dravodor.JalmeZo.ExternalModules.MobileID.Licensing;
using Dravodor.JalmeZo.ExternalModules.MobileID.TraceSources;
using System.Globalization;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.MobileID
{
	internal class ServerSession : Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.ServerSessionBase
	{
		#region Instance Data

		ExternalModule _ExternalModule = null;

		#endregion

		#region Construction

		public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule)
			: base(internalUserSession, externalModuleLS)
		{
			ISession privilegedSession = (ISession)internalUserSession;

			// The solution culture name is read as an IETF tag, for example "de-CH", and becomes
			// both the formatting and the UI culture of this thread.
			CultureInfo culture = CultureInfo.GetCultureInfoByIetfLanguageTag(privilegedSession.LocalizationManager.SolutionCultureName);
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;

			ExternalModuleHelper.CreateAndStartExternalModules(privilegedSession, Main.Instance, new string[] { "TokenAuthentication" });

			_ExternalModule = externalModule;
			
			VersionUpdater loader = new VersionUpdater(privilegedSession, new SchemaLoader(privilegedSession));
			loader.StartUpdate();
			
			// Runs after the schema update; any failure is only traced, so session creation still
			// completes.
			_CopyPlugins();

			Main.Instance.TraceInformation("Module started.");
		}

		void _CopyPlugins()
		{
			try
			{
				_CopyPlugins(typeof(ServerSession));
			}
			catch (Exception ex)
			{
				Main.Instance.TraceError(ex.ToString());
				return;
			}
		}
		#endregion

		#region External Interface Access

		public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
		{
			// Each request builds a new ModuleLicensing on this session's InternalUserSession, not
			// on the userSession argument.
			if (interfaceName == typeof(IModuleLicensing).FullName)
			{
				return new ModuleLicensing((ISession)InternalUserSession);
			}
			else if (interfaceName == "Server Authentication Algorithms Provider")
                return _ExternalModule.AuthenticationAlgorithmsProvider;

            // Any other name, including null, ends in a NotSupportedException that carries the
            // name.
            throw new NotSupportedException(interfaceName);
		}

		#endregion
	}
}
