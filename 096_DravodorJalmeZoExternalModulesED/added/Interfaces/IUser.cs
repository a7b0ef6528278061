// No part defined it; written from its callers (112 Approval/ApprovalBaseForm, 123 WebApi RoutesManager, 135 UserFactory and ElectronicDocument),
// which get it from the "EDMS" module for the current user, and from its implementation 034 UserManagement/User;
// the task folders, name and task redirection are read by 040 (routing module) through 034's UsersCache.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
	/// <summary>
	/// The current user in the EDMS module.
	/// </summary>
	public interface IUser : IDisposable
	{
		/// <summary>The user object.</summary>
		DS.OID ID { get; }

		/// <summary>The user's department.</summary>
		DS.OID Department { get; }

		/// <summary>The user's projects folder (135 ElectronicDocument files an incoming project there).</summary>
		DS.OID Projects { get; }

		/// <summary>The user's data: only the fields asked for are filled (and named in UserInfo.Fields).</summary>
		UserInfo GetInfo(UserInfoFields fields);

		/// <summary>Display name of the user.</summary>
		string Name { get; }

		/// <summary>The user's task folders: inbox, finished inbox, outbox, finished outbox.</summary>
		DS.OID TaskInbox { get; }
		DS.OID TaskInboxFinished { get; }
		DS.OID TaskOutBox { get; }
		DS.OID TaskOutBoxFinished { get; }

		/// <summary>The user the tasks are redirected to, and whether the redirection is on.</summary>
		DS.OID RedirectTasksToUser { get; }
		bool RedirectTasksActive { get; }
	}
}
