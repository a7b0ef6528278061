/*
 * Declares a search that filters a DS.OID-keyed user dictionary by fields and text, returning
 * matching UserInfoEx entries.
 */
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users
{
	interface ISearchUsers
	{
		UserInfoEx[] Search(Dictionary<DS.OID, UserInfoEx> users, SearchFields searchFields, string searchText, DS.OID valueOID, DS.OID restrictUserGroup);
	}
}
