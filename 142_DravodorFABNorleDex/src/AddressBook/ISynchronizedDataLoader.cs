/*
 * Declares reading an address book's stored hash and size through out parameters.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface ISynchronizedDataLoader
    {
        void LoadSynchronizedData(DS.OID addressBookID, out string hashCode, out long size);
    }
}
