// Hands a cached Department (see ServerSession.cs) to remote callers, as UserMarshaled does for users; disposing it leaves the
// cached department alone.
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement
{
	/// <summary>
	/// Forwards to a wrapped department so that remote callers can reach it through .NET Remoting.
	/// </summary>
	public class DepartmentMarshaled : DisposableMarshalByRefObject, IDepartment
	{
		private IDepartment _Department;
		public DepartmentMarshaled(IDepartment department)
		{
			_Department = department;
		}
		public DS.OID ID { get { return _Department.ID; } }
		public string Name { get { return _Department.Name; } }
		public DS.OID OutboxFolder { get { return _Department.OutboxFolder; } }
		public DS.OID InboxFolder { get { return _Department.InboxFolder; } }
		public DS.OID CitizenRequestsFolder { get { return _Department.CitizenRequestsFolder; } }
		public DS.OID IncomingToDepartment { get { return _Department.IncomingToDepartment; } }
		public DS.OID InboxFolderForRegistrationFolder { get { return _Department.InboxFolderForRegistrationFolder; } }
		public DS.OID[] Users { get { return _Department.Users; } }
	}
}
