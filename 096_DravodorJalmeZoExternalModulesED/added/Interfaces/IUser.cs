// No part defined it; written from its callers (112 Approval/ApprovalBaseForm, 123 WebApi RoutesManager, 135 UserFactory),
// which get it from the "EDMS" module for the current user, and from its implementation 034 UserManagement/User.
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

		/// <summary>The user's data: only the fields asked for are filled (and named in UserInfo.Fields).</summary>
		UserInfo GetInfo(UserInfoFields fields);
	}
}
