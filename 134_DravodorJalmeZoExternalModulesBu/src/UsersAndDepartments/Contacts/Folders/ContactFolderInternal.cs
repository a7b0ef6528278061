/*
 * Holds one contact folder's ID, parent ID, name and category, all set once by the constructor.
 * ToString shows the name followed by the ID's string form in parentheses.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders
{
	internal class ContactFolderInternal
	{
		public DS.OID ID
		{
			get;
			private set;
		}

		public DS.OID ParentFolderID
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public DS.OID CategoryID
		{
			get;
			private set;
		}

		public ContactFolderInternal(DS.OID folderID, DS.OID parentFolderID, string name, DS.OID categoryOID)
		{
			ID = folderID;
			ParentFolderID = parentFolderID;
			Name = name;
			CategoryID = categoryOID;
		}

		public override string ToString()
		{
			return Name + " (" + DS.OIDExtensions.ToStringRepresentation(ID) + ")";
		}
	}
}
