/*
 * Specializes the generic storable entry so that its file lives in isolated storage scoped to the
 * current user and this assembly.
 */
using System.IO.IsolatedStorage;
using Dravodor.JalmeZo.Cryptography.Storage;

namespace Dravodor.JalmeZo.Cryptography.Microsoft.Configuration
{
    class StorableEntry<T> : StorableEntryWithDefaultConstructor<T> where T : new()
    {
        public StorableEntry(string fileName) : base(fileName)
        {
        }

        protected override IsolatedStorageFile CreateIsolatedStorageFile()
        {
            return IsolatedStorageFile.GetUserStoreForAssembly();
        }
    }
}
