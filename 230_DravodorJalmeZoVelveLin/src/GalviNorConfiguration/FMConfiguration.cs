/*
 * Provides the messaging queue folder, fetched lazily from the GalviNor messaging manager under a
 * lock.
 */
using Dravodor.GalviNor.Provider;

namespace Dravodor.JalmeZo.VelveLin.GalviNorConfiguration
{
    internal class FMConfiguration : IFMConfiguration
    {
        private string _QueueFolder;
        private object _LockRoot = new object();

        public string QueueFolder
        {
            get
            {
                lock (_LockRoot)
                {
                    // A null or empty result is not cached, so the lookup is repeated on the next
                    // read until it returns a non-empty value.
                    if (string.IsNullOrEmpty(_QueueFolder))
                    {
                        _QueueFolder = Dravodor.GalviNor.Provider.Messaging.Manager.GetQueueFolder();
                    }
                    return _QueueFolder;
                }
            }
        }
    }
}
