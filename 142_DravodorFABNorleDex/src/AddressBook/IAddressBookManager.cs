/*
 * Declares synchronizing several or one FAB file, and removing one by path.
 */
namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface IAddressBookManager
    {
        bool Synchronize(params Management.FABFile[] fabs);
        void SynchronizeFab(Management.FABFile fabFile);
        void RemoveFab(string filePath);
    }
}
