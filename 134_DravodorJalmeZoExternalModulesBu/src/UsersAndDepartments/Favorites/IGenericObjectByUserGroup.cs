/*
 * Filters an array of generic objects down to those matching a restricting user group.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
    internal interface IGenericObjectByUserGroup
    {
        GenericObject[] FilterByUserGroup(GenericObject[] src, OID restrictUserGroup);
    }
}
