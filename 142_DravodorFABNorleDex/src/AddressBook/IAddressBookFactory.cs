/*
 * Declares loading an address book by OID, optionally with a hash and size.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface IAddressBookFactory
    {
        AddressBook Load(DS.OID addressBookID);
        AddressBook Load(DS.OID addressBookID, string hashCode, long size);
    }
}
