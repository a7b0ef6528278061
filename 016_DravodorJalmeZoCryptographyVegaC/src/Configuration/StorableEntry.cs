using System.IO.IsolatedStorage;

using Dravodor.JalmeZo.Cryptography.Storage;

namespace Dravodor.JalmeZo.Cryptography.VegaCom.Configuration
{
    /// <summary>
    /// Represents storage for configuration data.
    /// </summary>
    /// <typeparam name="T">Type of configuration data.</typeparam>
    internal class StorableEntry<T> : StorableEntryWithDefaultConstructor<T> where T : new()
    {
        public StorableEntry(string fileName)
            : base(fileName)
        {
        }

        /// <summary>
        /// Settings are kept per user and per assembly, so another user or assembly gets its own
        /// separate file.
        /// </summary>
        protected override IsolatedStorageFile CreateIsolatedStorageFile()
        {
            return IsolatedStorageFile.GetUserStoreForAssembly();
        }
    }
}
