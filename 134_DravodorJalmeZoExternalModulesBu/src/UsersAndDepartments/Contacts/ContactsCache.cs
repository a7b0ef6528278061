/*
 * Passes each GetContacts call straight to the injected IContactLoader, so every call loads the
 * folder's contacts again.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts
{
	internal class ContactsCache : IContactsCache
	{
		private IContactLoader _ContactLoader;

		public ContactsCache(IContactLoader contactLoader)
		{
			_ContactLoader = contactLoader ?? throw new ArgumentNullException("contactLoader");
		}

		public Contact[] GetContacts(DS.OID folderID)
		{
			return _ContactLoader.Load(folderID);
		}
	}
}
