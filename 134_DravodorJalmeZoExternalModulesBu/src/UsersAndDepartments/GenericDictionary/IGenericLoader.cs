/*
 * Loads all records of a generic dictionary as generic objects.
 */
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.GenericDictionary
{
    internal interface IGenericLoader
    {
        GenericObject[] GetRecords();
    }
}
