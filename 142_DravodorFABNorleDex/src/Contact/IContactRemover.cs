/*
 * Declares removing contacts from an address book, with department management passed in.
 */
namespace Dravodor.FAB.NorleDex.Contact
{
    interface IContactRemover
    {
        void RemoveContacts(Department.ILocationDepartmentManagement locationDepartmentManagement, DS.OID addressBookID, ContactSimpleData[] contacts);
    }
}
