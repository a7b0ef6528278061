/*
 * Declares updating an address book from the contents of a FAB file.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface IAddressBookUpdater
    {
        void Update(AddressBook addressBook, Management.FABFile fabFile);
    }
}
