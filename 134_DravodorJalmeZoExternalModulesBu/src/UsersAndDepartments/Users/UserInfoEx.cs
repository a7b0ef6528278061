/*
 * Extends UserInfo with the set of group OIDs the user belongs to, which SearchUsers uses to
 * filter by group.
 */
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users
{
	class UserInfoEx : UserInfo
	{
		#region Constructors
		public UserInfoEx(DS.OID userOID,
			DS.OID userDepartmentOID,
			string name,
			DS.OID positionOID,
			string description,
			string positionName,
			string userDepartmentName,
			DS.OID categoryID,
			bool userOnline) :
			base(	userOID,
					userDepartmentOID,
					name,
					positionOID,
					description,
					positionName,
					userDepartmentName,
					categoryID,
					userOnline)
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// UsersLoader fills this after construction, and it stays empty when the user manager
		/// reports no groups.
		/// </summary>
		public Utils::OIDSet Groups { get; set; }
		#endregion
	}
}
