/*
 * Declares deleting an address book identified by its OID.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface IAddressBookRemover
    {
        void Remove(DS.OID addressBookID);
    }
}
