/*
 * Hosts the directory integration module. Constructing it starts an LDAP server that calls back
 * into this object for each new connection. The base class calls CreateServerSession, which checks
 * the license before building a ServerSession. Each session registers itself by server UID in a
 * lock-guarded table of weak references, so a session the garbage collector has reclaimed is
 * dropped the next time the table is read. Disposal stops the LDAP server before the base cleanup
 * runs.
 */
using System;
using System.Collections.Generic;
using FDB = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using FDI = Dravodor.JalmeZo.ApplicationServer.Implementation;
using FDM = Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using FDMI = Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using LDAPS = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server;
using FDLC = Dravodor.JalmeZo.ApplicationServer.Connection;
using FDLCLS = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Client;
using FDL = Dravodor.JalmeZo.ApplicationServer.Licensing;
using FT = Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	public class ExternalModule : FDMI.ExternalModuleBase, LDAPS.IConnectionFactory, FDM.ISupportedInterfaceNamesProvider
	{
		private Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server.Server _LDAPServer;
		private AuthenticationAlgorithmsProvider _AuthenticationAlgorithmsProvider;
		/// <summary>
		/// Maps server UID to session through weak references, so this table never keeps a session
		/// alive. Every access locks the dictionary itself.
		/// </summary>
		private Dictionary<DS.DCEUUID, WeakReference> _ServerSessions;
		internal AuthenticationAlgorithmsProvider AuthenticationAlgorithmsProvider
		{ get { return _AuthenticationAlgorithmsProvider; } }

		public ExternalModule()
			: base(TraceSource.Instance, "JalmeZo/DirectoryIntegration")
		{
			_ServerSessions = new Dictionary<DS.DCEUUID, WeakReference>();
			_AuthenticationAlgorithmsProvider = new AuthenticationAlgorithmsProvider();
			_LDAPServer = new LDAPS.Server();
			// Set before Start so the server already has this module as its connection factory
			// when it begins running.
			_LDAPServer.ConnectionFactory = this;
			_LDAPServer.Start();

			TraceSource.Instance.TraceInformation(Resource.DirectoryIntegrationStarted);
		}

		protected override void Dispose(bool disposing)
		{
			// The LDAP server is released before the base cleanup and before the stop message is
			// traced.
			FT.Disposable.TryDisposeAndClear(ref _LDAPServer);
			base.Dispose(disposing);

			TraceSource.Instance.TraceInformation(Resource.DirectoryIntegrationStopped);
		}

		protected override FDMI.ServerSessionBase CreateServerSession(
			global::FD.IUserSession internalSession
			, string locationString)
		{
			// The license check runs before any session object exists. If it fails, it throws and
			// nothing is created or registered.
			LicenseValidator.Validate(internalSession as FD.ISession);
			return new ServerSession(internalSession, locationString, this);
		}

		public LDAPS.IConnection CreateConnection()
		{
			return new LDAP.Server.Connection(this);
		}

		internal void AddServerSession(DS.DCEUUID serverUID, ServerSession serverSession)
		{
			// Dictionary.Add throws ArgumentException if the UID is already present, for example
			// when a second session registers for the same server.
			lock (_ServerSessions)
				_ServerSessions.Add(serverUID, new WeakReference(serverSession));
		}

		internal void RemoveServerSession(DS.DCEUUID serverUID)
		{
			lock (_ServerSessions)
				_ServerSessions.Remove(serverUID);
		}

		/// <summary>
		/// Returns a snapshot array of live sessions and prunes entries whose targets were
		/// collected. For example, with A alive and B collected, it returns [A] and removes B.
		/// </summary>
		internal ServerSession[] GetServerSessions()
		{
			lock (_ServerSessions)
			{
				List<ServerSession> result = new List<ServerSession>(_ServerSessions.Count);
				List<DS.DCEUUID> removedUIDs = new List<DS.DCEUUID>();

				foreach (KeyValuePair<DS.DCEUUID, WeakReference> kvp in _ServerSessions)
				{
					ServerSession serverSession = (ServerSession)kvp.Value.Target;
					if (serverSession == null)
						removedUIDs.Add(kvp.Key);
					else
						result.Add(serverSession);
				}

				// Removal waits until after the loop, because changing a Dictionary while
				// enumerating it throws InvalidOperationException.
				for (int index = 0; index < removedUIDs.Count; index++)
					_ServerSessions.Remove(removedUIDs[index]);

				return result.ToArray();
			}
		}

		/// <summary>
		/// Returns null both for an unknown UID and for a collected session. In the second case the
		/// stale entry is also removed.
		/// </summary>
		internal ServerSession GetServerSession(DS.DCEUUID serverUID)
		{
			lock (_ServerSessions)
			{
				WeakReference wr;
				if (!_ServerSessions.TryGetValue(serverUID, out wr))
					return null;

				ServerSession serverSession = (ServerSession)wr.Target;
				if (serverSession == null)
					_ServerSessions.Remove(serverUID);

				return serverSession;
			}
		}

		#region ISupportedInterfaceNamesProvider implementation
		/// <summary>
		/// These strings are the names that ServerSession.GetInterface compares against, so the two
		/// lists must stay in step.
		/// </summary>
		public string[] SupportedInterfaceNames
		{
			get
			{
				return new string[]
				{
					"Server Authentication Algorithms Provider",
					typeof(Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.IActiveDirectoryManager).FullName,
					typeof(FDL.IModuleLicensing).FullName
				};
			}
		}
		#endregion
	}
}
