/*
 * Returns a user's favorites for a restricting user group, and clears one user's cached favorites.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
    internal interface IFavoritesCache
    {
        GenericObject[] GetFavorites(OID userID, OID restrictUserGroup);
        void ClearCache(OID userID);
    }
}
