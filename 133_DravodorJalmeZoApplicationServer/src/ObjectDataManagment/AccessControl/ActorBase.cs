/*
 * Holds the shared context that derived access-control classes act in: the user's database
 * connection, the session identifiers, and the managers for ACLs, actors, roles and events. The
 * constructor checks the required collaborators, takes the role manager from the actor manager and
 * the user OID from the connection, and stores the rest as given. Deriving from MarshalByRefObject
 * lets instances be used by reference across application-domain boundaries.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	class ActorBase : MarshalByRefObject
	{
		#region - Variables -

		protected Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _ManagerActors;
		protected IManager _ManagerACL;
		protected IAccessControlManagerInternal _AccessManagerInternal;
		protected Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.IManager _RoleManager;
		protected ISender _EventsQueueManager;
		protected Dravodor.JalmeZo.ApplicationServer.Events.Manager _EventsManager;

		protected OID _USID;
		protected ObjectDataManagment.DatabaseProviderGlue.IUserConnection _UserConnection;
		protected OID _UserID;
		protected JalmeZo.ApplicationServer.ISession _UserSession;

		#endregion

		/// <summary>
		/// The connection, ACL manager, actor manager and internal access manager must be non-null.
		/// The usid, userSession, eventsQueueManager and eventsManager values are stored without
		/// checks and may be null.
		/// </summary>
		public ActorBase(ObjectDataManagment.DatabaseProviderGlue.IUserConnection session, OID usid, JalmeZo.ApplicationServer.ISession userSession, IManager managerACL, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager managerActors, IAccessControlManagerInternal accessManagerInternal, ISender eventsQueueManager, Dravodor.JalmeZo.ApplicationServer.Events.Manager eventsManager)
		{
			_UserConnection = session ??
				throw new ArgumentNullException("session");
			_ManagerACL = managerACL ??
				throw new ArgumentNullException("managerACL");
			_ManagerActors = managerActors ??
				throw new ArgumentNullException("managerActors");
			_AccessManagerInternal = accessManagerInternal ??
				throw new ArgumentNullException("accessManagerInternal");
			// The role manager is not passed in but read from the actor manager, so an actor
			// manager without one is rejected here.
			this._RoleManager = managerActors.RoleManager;
			if (this._RoleManager == null)
			{
				throw new InvalidOperationException("managerActors.RoleManager==null");
			}
			_USID = usid;
			_UserSession = userSession;
			_UserID = _UserConnection.UserOID;
			this._EventsQueueManager = eventsQueueManager;
			this._EventsManager = eventsManager;
		}
	}
}
