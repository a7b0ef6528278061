/*
 * Lazily caches the records from an IGenericLoader. The first GetRecords call fetches them under
 * the lock, later calls return the same array, and ClearCache makes the next call fetch again.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.GenericDictionary
{
    internal class GenericDictionaryCache : IGenericDictionaryCache
    {
        GenericObject[] _Records;
        IGenericLoader _Loader;

        readonly Object _LockRoot = new object();

        public GenericDictionaryCache(IGenericLoader loader)
        {
            if (loader == null)
                throw new ArgumentNullException("loader");

            _Loader = loader;
        }

        public GenericObject[] GetRecords()
        {
            lock (_LockRoot)
            {
                // A null result from the loader is not kept, so the loader is asked again on the
                // next call.
                if (_Records == null)
                {
                    _Records = _Loader.GetRecords();
                }
                return _Records;
            }
        }

        public void ClearCache()
        {
            lock (_LockRoot)
            {
                _Records = null;
            }
        }
    }
}
