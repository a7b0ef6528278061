/*
 * Answers department lookups and user searches from a shared cache of departments and active
 * users. The departments are returned as held in the cache. SearchUsers matches case-insensitive
 * substrings or OIDs in the cached order and does not sort or filter by group.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using DS;
using Dravodor.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
	public class UsersAndDepartmentsManager : DisposableMarshalByRefObject, IUsersAndDepartmentsManager
	{
		#region Constructors

		public UsersAndDepartmentsManager(IUsersAndDepartmentsCache usersAndDepartmentsCache)
		{
			_UsersAndDepartmentsCache = usersAndDepartmentsCache;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Returns null for the department dictionary folder itself, since that folder is not a
		/// department.
		/// </summary>
		public DeparmentInfo GetDepartmentInfo(DS.OID departmentOID)
		{
			if (departmentOID.IsEquals(Schema.DepartmentDictionary.Folder.OID))
				return null;

			// First throws when nothing matches, and the catch turns that failure, and any other
			// one, into null.
			try
			{
				return _UsersAndDepartmentsCache.GetAllDepartments().Where(inf => inf.DeparmentOID.IsEquals(departmentOID))
					.First();
			}
			catch
			{
				return null;
			}
		}

		public DeparmentInfo[] GetAllDepartmentsInfo()
		{
			return _UsersAndDepartmentsCache.GetAllDepartments();
		}

		/// <summary>
		/// An empty or null searchText returns every active user, but a whitespace-only text is
		/// searched for as written. An empty valueOID returns every user for the position and
		/// department searches.
		/// </summary>
		public UserInfo[] SearchUsers(SearchFields searchFields, string searchText, DS.OID valueOID)
		{
			UserInfo[] allUsers = _UsersAndDepartmentsCache.GetAllActiveUsers();

			switch (searchFields)
			{
				case SearchFields.NameOrDescription:
					{
						if (String.IsNullOrEmpty(searchText))
							return allUsers;
						List<UserInfo> results = new List<UserInfo>();
						// Each user is added at most once, by the first test that matches.
						// Position and department names are tested only when their OID is set.
						for (var i = 0; i < allUsers.Length; i++)
						{
							if (allUsers[i].Name.ToLower().Contains(searchText.ToLower()))
								results.Add(allUsers[i]);
							else if (allUsers[i].Description.ToLower().Contains(searchText.ToLower()))
								results.Add(allUsers[i]);
							else if (!allUsers[i].PositionOID.IsEmptyOrUnspecified() && allUsers[i].PositionName.ToLower().Contains(searchText.ToLower()))
								results.Add(allUsers[i]);
							else if (!allUsers[i].UserDepartmentOID.IsEmptyOrUnspecified() && allUsers[i].UserDepartmentName.ToLower().Contains(searchText.ToLower()))
								results.Add(allUsers[i]);
						}
						return results.ToArray();
					}
				case SearchFields.Name:
					{
						if (String.IsNullOrEmpty(searchText))
							return allUsers;
						List<UserInfo> results = new List<UserInfo>();
						for (var i = 0; i < allUsers.Length; i++)
						{
							if (allUsers[i].Name.ToLower().Contains(searchText.ToLower()))
								results.Add(allUsers[i]);
						}
						return results.ToArray();
					}
				case SearchFields.Descritption:
					{
						if (String.IsNullOrEmpty(searchText))
							return allUsers;
						List<UserInfo> results = new List<UserInfo>();
						for (var i = 0; i < allUsers.Length; i++)
						{
							if (allUsers[i].Description.ToLower().Contains(searchText.ToLower()))
								results.Add(allUsers[i]);
						}
						return results.ToArray();
					}
				case SearchFields.Position:
					{
						if (valueOID.IsEmptyOrUnspecified())
							return allUsers;
						return allUsers.Where(userInf => userInf.PositionOID.IsEquals(valueOID)).ToArray();
					}
				case SearchFields.Department:
					{
						if (valueOID.IsEmptyOrUnspecified())
							return allUsers;
						return allUsers.Where(userInf => userInf.UserDepartmentOID.IsEquals(valueOID)).ToArray();
					}
				// Any unlisted SearchFields value returns all users unfiltered.
				default:
					return allUsers;
			}
		}
		#endregion

		#region Private variables
		IUsersAndDepartmentsCache _UsersAndDepartmentsCache;
		#endregion
	}
}
