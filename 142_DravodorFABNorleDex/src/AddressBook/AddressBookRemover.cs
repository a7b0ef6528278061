/*
 * Deletes an address book together with its contacts. The contacts are loaded first and handed to
 * the contact remover along with the department management, and only then is the address book
 * object itself deleted.
 */
using DS;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    class AddressBookRemover : IAddressBookRemover
    {
        private ObjectDataManagment.IObjectDataManager _Obj;
        private Contact.IContactManager _ContactManager;
        private Contact.IContactRemover _ContactRemover;
        private Department.ILocationDepartmentManagement _LocationDepartmentManagement;

        public AddressBookRemover(ObjectDataManagment.IObjectDataManager obj, Contact.IContactManager contactManager, Contact.IContactRemover contactRemover, Department.ILocationDepartmentManagement locationDepartmentManagement)
        {
            _Obj = obj ?? throw new System.ArgumentNullException("obj");
            _ContactManager = contactManager ?? throw new System.ArgumentNullException("contactManager");
            _ContactRemover = contactRemover ?? throw new System.ArgumentNullException("contactRemover");
            _LocationDepartmentManagement = locationDepartmentManagement ?? throw new System.ArgumentNullException("locationDepartmentManagement");
        }
        public void Remove(DS.OID addressBookID)
        {
            // An empty or unspecified OID is rejected before anything is loaded or deleted.
            if (addressBookID.IsEmptyOrUnspecified())
            {
                throw new System.ArgumentException("addressBookID.IsEmptyOrUnspecified", "addressBookID");
            }
            var contactsSimpleData = _ContactManager.LoadAllContactSimpleData(addressBookID);
            // An address book with no contacts skips the remover and goes straight to deletion.
            if (contactsSimpleData.Length != 0)
            {
                                _ContactRemover.RemoveContacts(_LocationDepartmentManagement, addressBookID, contactsSimpleData);
                            }
            // The object is deleted last, after its contacts, so if removing the contacts throws,
            // the address book stays in place.
            _Obj.DeleteObjects(new[] { addressBookID });
        }

    }

}
