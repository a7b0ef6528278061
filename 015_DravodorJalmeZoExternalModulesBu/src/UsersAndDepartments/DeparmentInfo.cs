/*
 * Describes a node of a department tree whose IDs, name and category are fixed at construction;
 * the child Departments and Users arrays have public setters and start out null.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
    [Serializable]
	public class DeparmentInfo
	{
		public DeparmentInfo(OID deparmentOID, OID parentDepartmentOID, string name, OID categoryOID)
		{
			this.DeparmentOID = deparmentOID;
			this.ParentDepartmentOID = parentDepartmentOID;
			this.Name = name;
			this.CategoryID = categoryOID;
		}

		public OID DeparmentOID { get; private set; }

		public OID ParentDepartmentOID { get; private set; }

		public DeparmentInfo[] Departments { get; set; }

		public String Name { get; private set; }

		public UserInfo[] Users { get; set; }

		public OID CategoryID { get; private set; }
	}
}
