// Hands a cached User (see ServerSession.cs) to remote callers, as RoutePointManagementMarshaled does for route points.
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement
{
	/// <summary>
	/// Forwards to a wrapped user so that remote callers can reach it through .NET Remoting.
	/// </summary>
	public class UserMarshaled : DisposableMarshalByRefObject, IUser
	{
		private IUser _User;
		public UserMarshaled(IUser user)
		{
			_User = user;
		}
		public DS.OID ID { get { return _User.ID; } }
		public DS.OID Department { get { return _User.Department; } }
		public DS.OID Projects { get { return _User.Projects; } }
		public UserInfo GetInfo(UserInfoFields fields) { return _User.GetInfo(fields); }
		public string Name { get { return _User.Name; } }
		public DS.OID TaskInbox { get { return _User.TaskInbox; } }
		public DS.OID TaskInboxFinished { get { return _User.TaskInboxFinished; } }
		public DS.OID TaskOutBox { get { return _User.TaskOutBox; } }
		public DS.OID TaskOutBoxFinished { get { return _User.TaskOutBoxFinished; } }
		public DS.OID RedirectTasksToUser { get { return _User.RedirectTasksToUser; } }
		public bool RedirectTasksActive { get { return _User.RedirectTasksActive; } }
	}
}
