/*
 * Loads every active employee-category user under the actors dictionary into a map keyed by OID,
 * ready for searching. One restriction query gets the user OIDs, and one batch property read gets
 * six attributes per user. Each row is turned into a UserInfoEx carrying position and department
 * display names, an online flag and the user's group set. Display names are kept in a per-call
 * cache, so each position or department is looked up once.
 */
using System;
using System.Collections.Generic;

using AC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using AD = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using ODMSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using HipRestriction = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users
{
	class UsersLoader : IUsersLoader
	{
		#region Constructors
		public UsersLoader(ODM.IObjectDataManager obj, AC.IUserManagment userMngr)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
			_UserMngr = userMngr ?? throw new ArgumentNullException("userMngr");
		}
		#endregion

		#region IUsersLoader methods
		public Dictionary<DS.OID, UserInfoEx> GetUsers()
		{
			//users, which's state is active
			HipRestriction.TableRestrictionHelper r1 = new HipRestriction.TableRestrictionHelper(
					DS.resProperty.ConstVal,
					new HipRestriction.IRestrictionHelper[] 
					{
						new HipRestriction.PropertyRestrictionHelper(Schema.Employee.Attributes.State.Tag, 
							Schema.EmployeeState.States.Active.OID,
							DS.relopEQ.ConstVal)
					});
			//users, whose category is employee user
			HipRestriction.TableRestrictionHelper r2 = new HipRestriction.TableRestrictionHelper(
					DS.resProperty.ConstVal,
					new HipRestriction.IRestrictionHelper[] 
					{
						new HipRestriction.PropertyRestrictionHelper(ODMSchema.PropertyTags.ObjectCategoryOID,
							Schema.Employee.Category.OID,
							DS.relopEQ.ConstVal)
					});

			//complex restriction
			HipRestriction.TableRestrictionHelper restr =
				new HipRestriction.TableRestrictionHelper(DS.resAND.ConstVal,
					new HipRestriction.IRestrictionHelper[] { r1, r2 });

			//Getting all employees whose state is Active and type is Employee
			DS.OID[] allMySubordinates = _Obj.GetChildren(new DS.OID[] 
				{ 
					AD.Objects.ActorsDictionaryOID 
				},
				new DS.TPropertyTag[] { AD.PropertyTags.UserContainer },
				restr);

			// Uses the OID equality comparer so that keys match by OID value.
			Dictionary<DS.OID, UserInfoEx> allUsers = new Dictionary<DS.OID, UserInfoEx>(
				Converters.OID.EqualityComparer.Instance);

			if (allMySubordinates == null || allMySubordinates.Length == 0)
				return allUsers;

			//Getting info about users (position, department, etc)

			DS.ObjectProperty[][] properties = _Obj.GetProperties(allMySubordinates, new DS.TPropertyTag[] 
					{ 
						Schema.Department.Attributes.Department.Tag,
						Schema.Employee.Attributes.Position.Tag,
						ODMSchema.PropertyTags.DisplayName,
						ODMSchema.ObjectWithDescription.Attributes.Description.Tag,
						ODMSchema.PropertyTags.ObjectCategoryOID,
						AD.PropertyTags.LoginTime
					});

			Dictionary<DS.OID, string> cache = new Dictionary<DS.OID, string>(
				Converters.OID.EqualityComparer.Instance);

			for (int i = 0; i < allMySubordinates.Length; ++i)
			{
				// properties is indexed in step with allMySubordinates, and a null row skips that
				// user.
				DS.ObjectProperty[] prs = properties[ i ];
				if (prs == null)
					continue;
				DS.OID id = allMySubordinates[ i ];

				// A user is skipped unless slot 4 holds the category tag. Every other slot falls
				// back to Unspecified, String.Empty or false when its tag does not match.
				if (!prs[ 4 ].PropertyTag.IsEquals(ODMSchema.PropertyTags.ObjectCategoryOID))
					continue;
				DS.OID category = prs[ 4 ].Value.GetoidVal();

				DS.OID departmentOID = Converters.OID.Unspecified;
				if (prs[ 0 ].PropertyTag.IsEquals(Schema.Department.Attributes.Department.Tag))
					departmentOID = prs[ 0 ].Value.GetoidVal();

				DS.OID positionOID = Converters.OID.Unspecified;
				if (prs[ 1 ].PropertyTag.IsEquals(Schema.Employee.Attributes.Position.Tag))
					positionOID = prs[ 1 ].Value.GetoidVal();

				string displayName = String.Empty;
				if (prs[ 2 ].PropertyTag.IsEquals(ODMSchema.PropertyTags.DisplayName))
					displayName = prs[ 2 ].Value.GetstrVal();

				string descr = String.Empty;
				if (prs[ 3 ].PropertyTag.IsEquals(ODMSchema.ObjectWithDescription.Attributes.Description.Tag))
					descr = prs[ 3 ].Value.GetstrVal();

				string positionName = String.Empty;
				if (!positionOID.IsEmptyOrUnspecified())
					positionName = _GetName(cache, positionOID);

				string userDepartmentName = String.Empty;
				if (!departmentOID.IsEmptyOrUnspecified())
					userDepartmentName = _GetName(cache, departmentOID);

				//determining whether user is online
				bool userOnline = false;
				// Only the presence of the login-time property is checked, not its value.
				if (prs[ 5 ].PropertyTag.IsEquals(AD.PropertyTags.LoginTime))
					userOnline = true;

				var group = _GetUserGroups(id);

				var userInfo = new UserInfoEx(id, departmentOID, displayName, positionOID, descr,
					positionName, userDepartmentName, category, userOnline);
				userInfo.Groups = group;
				// Assigning by indexer means a repeated OID replaces the earlier entry instead of
				// throwing.
				allUsers[ id ] = userInfo;
			}
			return allUsers;
		}

		/// <summary>
		/// Returns the display name for id, asking the object data manager only on a cache miss.
		/// With three users in one department, the department name is fetched once and reused
		/// twice.
		/// </summary>
		string _GetName(Dictionary<DS.OID, string> cache, DS.OID id)
		{
			string name;
			if (!cache.TryGetValue(id, out name))
			{
				name = _Obj.GetObjectDisplayName(id);
				cache[ id ] = name;
			}
			return name;
		}

		/// <summary>
		/// A null group array from the user manager gives an empty set, never null.
		/// </summary>
		Utils::OIDSet _GetUserGroups(DS.OID userID)
		{
			Utils::OIDSet retVal = new Utils::OIDSet();
			DS.OID[] groups = _UserMngr.GetUserGroups(userID);
			if (groups != null)
				retVal.AddRange(groups);

			return retVal;
		}
		#endregion

		#region Private variables
		ODM.IObjectDataManager _Obj;
		AC.IUserManagment _UserMngr;
		#endregion
	}
}
