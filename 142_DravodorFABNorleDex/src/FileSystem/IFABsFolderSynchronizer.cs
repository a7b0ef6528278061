/*
 * Declares synchronizing all FAB files or one file, and removing one by path.
 */
namespace Dravodor.FAB.NorleDex.FileSystem
{
    interface IFABsFolderSynchronizer
    {
        bool SynchronizeAll(string[] fabsFilePaths);
        void SynchronizeFAB(string filePath);
        void RemoveFAB(string filePath);
    }
}
