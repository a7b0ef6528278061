/*
 * Removes contacts from an address book in three steps. It first detaches them from their location
 * departments through the department manager passed in, then drops their references from the
 * records list of the address-book storage, and then asks the contact manager to delete them from
 * the given address book. The storage ID is fixed at construction, while the address book and the
 * department manager are supplied with each call.
 */
namespace Dravodor.FAB.NorleDex.Contact
{
	using System;
	using System.Linq;
	using DS;
	using Dravodor.FAB.NorleDex.Department;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

	class ContactRemover
    : IContactRemover
  {
    IObjectDataManager _Obj;
    IContactManager _ContactManager;

    DS.OID _AddressBooksStorageID;

    public ContactRemover(IObjectDataManager obj, IContactManager contactManager, DS.OID addressBooksStorageID)
    {
      _Obj = obj ?? throw new System.ArgumentNullException("obj");
      _ContactManager = contactManager ?? throw new System.ArgumentNullException("contactManager");
      if (addressBooksStorageID.IsEmptyOrUnspecified())
      {
        throw new System.ArgumentException("addressBooksStorageID.IsEmptyOrUnspecified", "addressBooksStorageID");
      }

      _AddressBooksStorageID = addressBooksStorageID;
    }

    public void RemoveContacts(ILocationDepartmentManagement locationDepartmentManagement,
			DS.OID addressBookID, ContactSimpleData[] contacts)
		{
			if (addressBookID.IsEmptyOrUnspecified())
			{
				throw new System.ArgumentException("addressBookID.IsEmptyOrUnspecified", nameof(addressBookID));
			}

			// An empty array is rejected with ArgumentNullException as well, so callers must not
			// pass empty batches.
			if (contacts == null || contacts.Length == 0)
      {
        throw new System.ArgumentNullException("contacts");
      }

      if (locationDepartmentManagement == null)
      {
        throw new System.ArgumentNullException("locationDepartmentManagement");
      }

      // Department cleanup runs before the records and contacts are removed, and it needs the full
      // ContactSimpleData with its location strings, not just the OIDs.
      locationDepartmentManagement.RemoveContacts(contacts);

      DS.OID[] existingContactsOIDs = contacts.Select(
        contact => contact.ContactOID)
        .ToArray();

      _RemoveReferenceFromAddressBookStorage(existingContactsOIDs);

      _ContactManager.RemoveContacts(addressBookID, existingContactsOIDs);
    }

    void _RemoveReferenceFromAddressBookStorage(params DS.OID[] contactsOIDs)
    {
      if (contactsOIDs == null || contactsOIDs.Length == 0)
      {
        throw new System.ArgumentNullException("contactsOIDs");
      }
      // One parent (the storage) and one OID list are passed as parallel arrays, so every contact
      // OID is removed from the storage's Records children in a single call.
      _Obj.RemoveChildren2(
        new DS.OID[] { _AddressBooksStorageID },
        GlobalAddressBook.Attributes.Records.Tag,
        new DS.OID[][] { contactsOIDs });
    }
  }
}
