/*
 * Filters an in-memory map of users by one chosen field and returns the matches as an array sorted
 * by name. Text searches are case-insensitive substring matches made by lowering both sides, and
 * position and department searches compare OIDs. An empty search value turns the search into "all
 * users". After the field filter, a non-empty group restriction keeps only users whose Groups set
 * contains that group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users
{
	class SearchUsers : ISearchUsers
	{
		#region Constructors
		public SearchUsers()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// For AllFields, ByName and ByDescription, searchText that is null or whitespace selects
		/// every user; for ByPosition and ByDepartment, an empty or unspecified valueOID does. A
		/// SearchFields value outside these five cases leaves the list empty, so the result is
		/// empty.
		/// </summary>
		public UserInfoEx[] Search(Dictionary<DS.OID, UserInfoEx> users,
			SearchFields searchFields, string searchText, DS.OID valueOID, DS.OID restrictUserGroup)
		{
			List<UserInfoEx> results = new List<UserInfoEx>();
			if (users.Count == 0)
				return results.ToArray();

			bool addAll = false;
			switch (searchFields)
			{
				case SearchFields.AllFields:
					{
						if (String.IsNullOrWhiteSpace(searchText))
							addAll = true;
						else
						{
							// The else-if chain adds each user at most once. For example, a user
							// whose name and department both match is added only by the name test.
							// Position and department names are tested only when the matching OID
							// is set.
							foreach (KeyValuePair<DS.OID, UserInfoEx> user in users)
							{
								UserInfoEx userInf = user.Value;
								if (userInf.Name.ToLower().Contains(searchText.ToLower()) ||
									userInf.Description.ToLower().Contains(searchText.ToLower()))
									results.Add(userInf);
								else if (!userInf.PositionOID.IsEmptyOrUnspecified() &&
									userInf.PositionName.ToLower().Contains(searchText.ToLower()))
									results.Add(userInf);
								else if (!userInf.UserDepartmentOID.IsEmptyOrUnspecified() &&
									userInf.UserDepartmentName.ToLower().Contains(searchText.ToLower()))
									results.Add(userInf);
							}
							results = results.OrderBy(usr => usr.Name).ToList();
						}
						break;
					}
				case SearchFields.ByName:
					{
						if (String.IsNullOrWhiteSpace(searchText))
							addAll = true;
						else
						{
							results = users.Where(usr => usr.Value.Name.ToLower().Contains(searchText.ToLower())).
								OrderBy(usr => usr.Value.Name).Select(usr => usr.Value).ToList();
						}
						break;
					}
				case SearchFields.ByDescription:
					{
						if (String.IsNullOrWhiteSpace(searchText))
							addAll = true;
						else
						{
							results =
								users.Where(usr => usr.Value.Description.ToLower().Contains(searchText.ToLower())).
								OrderBy(usr => usr.Value.Name).Select(usr => usr.Value).ToList();
						}
						break;
					}
				case SearchFields.ByPosition:
					{
						if (valueOID.IsEmptyOrUnspecified())
							addAll = true;
						else
						{
							results = users.Where(usr => usr.Value.PositionOID.IsEquals(valueOID)).
								OrderBy(usr => usr.Value.Name).Select(usr => usr.Value).ToList();
						}
						break;
					}
				case SearchFields.ByDepartment:
					{
						if (valueOID.IsEmptyOrUnspecified())
							addAll = true;
						else
						{
							results = users.Where(usr => usr.Value.UserDepartmentOID.IsEquals(valueOID)).
								OrderBy(usr => usr.Value.Name).Select(usr => usr.Value).ToList();
						}
						break;
					}
			}

			// The addAll list is rebuilt from the full map, so it is sorted by name just like the
			// filtered branches.
			if (addAll)
				results = users.OrderBy(usr => usr.Value.Name).Select(usr => usr.Value).ToList();

			// This filter runs after every branch, including addAll, so a group restriction also
			// narrows an unfiltered "all users" result.
			if (!restrictUserGroup.IsEmptyOrUnspecified())
				results = results.Where(usr => usr.Groups.ContainsKey(restrictUserGroup)).ToList();

			return results.ToArray();
		}
		#endregion
	}
}
