/*
 * Returns the cached generic dictionary records and clears that cache.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.GenericDictionary
{
    internal interface IGenericDictionaryCache
    {
        GenericObject[] GetRecords();
        void ClearCache();
    }
}
