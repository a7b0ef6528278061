/*
 * Declares a loader that supplies all users as a dictionary keyed by DS.OID.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users
{
	interface IUsersLoader
	{
		Dictionary<DS.OID, UserInfoEx> GetUsers();
	}
}
