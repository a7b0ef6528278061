/*
 * Narrows a list of objects to the employees found in a given user group. It asks
 * IUsersAndDepartmentsCache2.GetUsers about one employee at a time. With no group, or with a null
 * or empty list, the input is returned unchanged.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Cache;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
	internal class GenericObjectByUserGroup : IGenericObjectByUserGroup
	{
		private IUsersAndDepartmentsCache2 _UsersAndDepartmentsCache2;

		public GenericObjectByUserGroup(IUsersAndDepartmentsCache2 usersAndDepartmentsCache2)
		{
			_UsersAndDepartmentsCache2 = usersAndDepartmentsCache2 ?? throw new ArgumentNullException("usersAndDepartmentsCache2");
		}

		public GenericObject[] FilterByUserGroup(GenericObject[] src, DS.OID restrictUserGroup)
		{
			if (DS.OIDExtensions.IsEmptyOrUnspecified(restrictUserGroup))
			{
				return src;
			}
			if (src == null || src.Length == 0)
			{
				return src;
			}
			List<GenericObject> list = new List<GenericObject>();
			GenericObject[] array = src;
			foreach (GenericObject genericObject in array)
			{
				// When a group is given, null entries and objects outside the employee category
				// are dropped.
				if (genericObject == null || !DS.OIDExtensions.IsEquals(genericObject.CategoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID))
				{
					continue;
				}
				// An employee is kept only when the lookup restricted to the group returns a
				// non-null first user.
				UserInfo[] users = _UsersAndDepartmentsCache2.GetUsers(new DS.OID[1] { genericObject.ID }, restrictUserGroup);
				if (users == null || users.Length == 0)
				{
					continue;
				}
				UserInfo userInfo = users[0];
				if (userInfo != null)
				{
					list.Add(genericObject);
				}
			}
			// When nothing matches, the result is null, not an empty array.
			if (list.Count > 0)
			{
				return list.ToArray();
			}
			return null;
		}
	}
}
