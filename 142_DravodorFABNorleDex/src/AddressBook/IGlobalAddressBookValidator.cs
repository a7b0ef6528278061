/*
 * Declares a check that the global address book exists.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface IGlobalAddressBookValidator
    {
        void ValidateGlobalAddressBook();
    }
}
