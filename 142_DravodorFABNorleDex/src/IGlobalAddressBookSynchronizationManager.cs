/*
 * A public contract that adds initialization and full synchronization to the object container
 * notifier it extends.
 */
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.FAB.NorleDex
{
    public interface IGlobalAddressBookSynchronizationManager : IObjectContainerNotifierEx
    {
        void Initialize();
        void SynchronizeAll();
    }
}
