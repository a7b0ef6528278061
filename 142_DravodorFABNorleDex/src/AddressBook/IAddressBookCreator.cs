/*
 * Declares building an address book from a FAB file.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface IAddressBookCreator
    {
        AddressBook Create(Management.FABFile fabFile);
    }
}
