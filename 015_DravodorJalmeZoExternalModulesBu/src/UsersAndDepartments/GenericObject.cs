/*
 * Holds the ID, category ID and name of an arbitrary object; all three are set once in the
 * constructor and can't be changed from outside the class.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
	[Serializable]
	public class GenericObject
	{
		public GenericObject(OID id, OID categoryID, string name)
		{
			ID = id;
			CategoryID = categoryID;
			Name = name;
		}

		public OID ID { get; private set; }
		public OID CategoryID { get; private set; }
		public string Name { get; private set; }
	}
}
