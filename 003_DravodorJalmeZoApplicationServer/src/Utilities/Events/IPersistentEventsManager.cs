using System.Linq;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Events
{
    /// <summary>
    /// Keeps event subscribers in persistent memory, so a subscriber added here stays registered
    /// across restarts until it is explicitly removed.
    /// </summary>
    public interface IPersistentEventsManager
    {
        /// <summary>
        /// Adds a subscriber to the queue.
        /// The subscriber is saved in persistent memory until it is removed with <see cref="RemoveSubscriber"/>.
        /// </summary>
        void AddSubscriber(IObjectContainerNotifierBase eventSubscriber);

        /// <summary>
        /// Removes a subscriber from the queue.
        /// </summary>
        void RemoveSubscriber(IObjectContainerNotifierBase eventSubscriber);
    }
}
