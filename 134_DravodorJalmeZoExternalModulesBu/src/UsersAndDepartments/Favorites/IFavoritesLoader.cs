/*
 * Loads the favorites of one user as generic objects.
 */
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
    internal interface IFavoritesLoader
    {
        GenericObject[] GetUserFavorites(OID userID);
    }
}
