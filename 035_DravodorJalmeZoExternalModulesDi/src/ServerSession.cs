/*
 * Represents the module's link to one application server. The constructor switches the thread
 * culture to the solution's culture, records the server's UID and name, registers with the
 * ExternalModule, installs the schema and copies plugins. GetInterface hands out objects by
 * interface name. Login opens a new user session on the same access root using the JalmeZo
 * algorithm. Dispose unregisters the session and marks it disposed, after which ServerUID and
 * ServerName throw ObjectDisposedException.
 */
using System;
using System.Globalization;
using System.Threading;
using FDR = Dravodor.JalmeZo.ApplicationServer.Resources;
using FDI = Dravodor.JalmeZo.ApplicationServer.Implementation;
using FDMI = Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using FDA = Dravodor.JalmeZo.ApplicationServer;
using FDC = Dravodor.JalmeZo.ApplicationServer.Connection;
using REM = System.Runtime.Remoting;
using LDAPC = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Client;
using FDL = Dravodor.JalmeZo.ApplicationServer.Licensing;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal class ServerSession : FDMI.ServerSessionBase
	{
		private DS.DCEUUID _ServerUID;
		private string _ServerName;
		private ExternalModule _ExternalModule;
		private System.Globalization.CultureInfo _SolutionCultureInfo;
		private bool _Disposed;


		/// <summary>
		/// Names must match ExternalModule.SupportedInterfaceNames, and any other name throws
		/// NotSupportedException. The provider is the module's shared instance, while the directory
		/// manager and licensing objects are new on every call.
		/// </summary>
		public override MarshalByRefObject GetInterface(global::FD.IUserSession userSession, string interfaceName)
		{
			if (interfaceName == "Server Authentication Algorithms Provider")
				return _ExternalModule.AuthenticationAlgorithmsProvider;

			if (interfaceName == typeof(Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.IActiveDirectoryManager).FullName)
				return new LDAP.Client.ActiveDirectoryManager();

			if (interfaceName == typeof(Dravodor.JalmeZo.ApplicationServer.Licensing.IModuleLicensing).FullName)
				return new Licensing.ModuleLicensing((FD.ISession)InternalUserSession);

			throw new NotSupportedException(interfaceName);
		}

		public DS.DCEUUID ServerUID
		{
			get
			{
				_EnsureNotDisposed();
				return _ServerUID;
			}
		}

		public string ServerName
		{
			get
			{
				_EnsureNotDisposed();
				return _ServerName;
			}
		}

		public global::FD.IUserSession Login(string login, string password)
		{
			// Builds a connection string of the form
			// "AuthenticationAlgorithm=JalmeZo;Login=…;Password=…". Login and password are escaped,
			// so a ';' or '=' inside them cannot change how the string is split.
			return FDC.Connector.Connect(
				string.Format("{0}=JalmeZo;{1}={2};{3}={4}",
				"AuthenticationAlgorithm"
				, "Login"
				, FDC.ConnectionString.EscapeSymbols.Normalize(login)
				, "Password"
				, FDC.ConnectionString.EscapeSymbols.Normalize(password))
				, InternalUserSession.AccessRoot);
		}

		public ServerSession(global::FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule)
			: base(internalUserSession, externalModuleLS)
		{
			FD.ISession session = (FD.ISession)internalUserSession;
			System.Globalization.CultureInfo cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(session.LocalizationManager.SolutionCultureName);
			Thread.CurrentThread.CurrentCulture = cultureInfo;
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
			_ExternalModule = externalModule;
			global::FD.IAccessRoot accessRoot = internalUserSession.AccessRoot;
			_ServerUID = accessRoot.ServerUID;
			_ServerName = accessRoot.ServerName;
			// Registration happens before the schema install, so the module can find this session
			// by UID while Install runs.
			_ExternalModule.AddServerSession(_ServerUID, this);

			// Check schema
			SchemaValidator.Install(session);

			TraceSource.Instance.TraceVerbose(Resource.ServerSessionCreated);

			// Stored only after the schema install succeeded. Dispose treats a non-null value as
			// the signal to restore the culture and to trace the shutdown.
			_SolutionCultureInfo = cultureInfo;

			_CopyPlugins();
		}

		/// <summary>
		/// Plugin copy failures are traced and swallowed so they do not abort session creation.
		/// </summary>
		private void _CopyPlugins()
		{
			try
			{
				_CopyPlugins(typeof(ServerSession));
			}
			catch (Exception ex)
			{
				TraceSource.Instance.TraceError(ex.ToString());
			}
		}

		private void _EnsureNotDisposed()
		{
			if (_Disposed)
				throw new ObjectDisposedException(this.ToString());
		}

		/// <summary>
		/// The culture is restored only on explicit disposal. Unregistering and setting the flag
		/// happen on every call. Because the culture field is cleared, a second Dispose neither
		/// resets the culture nor traces again, and removing the UID again does nothing.
		/// </summary>
		protected override void Dispose(bool disposed)
		{
			if (disposed && _SolutionCultureInfo != null)
			{
				Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
				Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;
			}

			_ExternalModule.RemoveServerSession(_ServerUID);
			_Disposed = true;

			if (_SolutionCultureInfo != null)
			{
				_SolutionCultureInfo = null;
				TraceSource.Instance.TraceVerbose(Resource.ServerSessionKilled);
			}

			base.Dispose(disposed);
		}
	}
}
