/*
 * Declares storing sync data from a FAB file on an address book.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface ISynchronizedDataSaver
    {
        void SaveSynchronizedData(DS.OID addressBookID, Management.FABFile fabFile);
    }
}
